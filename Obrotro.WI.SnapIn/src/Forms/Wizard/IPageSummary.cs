using Obrotro.WI.ConfigModel;
using Obrotro.WI.SnapIn.Forms.Controls;

namespace Obrotro.WI.SnapIn.Forms.Wizard
{
    /// <summary>
    /// A wizard page that contributes to the summary and to the configuration.
    /// </summary>
    public interface IPageSummary
    {
        /// <summary>
        /// Adds the summary of this page.
        /// </summary>
        /// <param name="box">
        /// The summary box to add to.
        /// </param>
        void AddPageSummary(SummaryBox box);

        /// <summary>
        /// Writes the settings of this page to the configuration.
        /// </summary>
        /// <param name="config">
        /// The configuration to update.
        /// </param>
        void UpdateConfiguration(Configuration config);
    }
}
