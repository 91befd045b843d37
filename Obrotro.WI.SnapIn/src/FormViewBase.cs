/*
 * Wraps an MMC form view and caches the hosting snap-in, cast to MainSnapIn, at construction for
 * access through LocalSnapIn.
 */
using Microsoft.ManagementConsole;

namespace Obrotro.WI.SnapIn
{
    sealed class FormViewBase : Microsoft.ManagementConsole.FormView
    {
        private MainSnapIn _snapIn;

        public FormViewBase()
        {
            _snapIn = (MainSnapIn)SnapIn;
        }

        public MainSnapIn LocalSnapIn { get { return _snapIn; } }
    }
}
