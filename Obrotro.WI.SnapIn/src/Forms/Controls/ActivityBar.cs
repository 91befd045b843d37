using System.Windows.Forms;

namespace Obrotro.WI.SnapIn.Forms.Controls
{
    /// <summary>
    /// A bar that shows that work is going on, for tasks whose length is not known.
    /// </summary>
    public class ActivityBar : ProgressBar
    {
        public ActivityBar()
        {
            Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// Stops the activity and shows the bar full.
        /// </summary>
        public void Complete()
        {
            Style = ProgressBarStyle.Continuous;
            Value = Maximum;
        }
    }
}
