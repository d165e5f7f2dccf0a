/*
 * Starter that supplies the Connections view, created lazily and cached in ViewUserControl.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// The class for starter of Connections view.
    /// </summary>
    public class ConnectionsStarter : ViewStarterBase
    {
        public override System.Windows.Forms.Control Control
        {
            get
            {
                if (ViewUserControl == null)
                {
                    // The core object, working context, view frame and two fixed values of 700 are
                    // passed unchanged.
                    ViewUserControl = new Connections(this.BaseCoreObject, this.WorkingContext, this.ViewFrame, 700, 700);
                }
                return ViewUserControl; 
            }
        }
    }
}
