/*
 * Starter that hands its host the ConnectionMappingOptions view, built once from the base core
 * object.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// Starter class for the ConnectionMappingOptions view.
    /// </summary>
    public class ConnectionMappingOptionsStarter : ViewStarterBase
    {
        #region Methods

        public override System.Windows.Forms.Control Control
        {
            get
            {
                // The view is created on the first read only; later reads return the same cached
                // instance.
                if (ViewUserControl == null)
                {
                    ViewUserControl = new ConnectionMappingOptions(this.BaseCoreObject);
                }
                return ViewUserControl;
            }
        }

        #endregion
    }
}
