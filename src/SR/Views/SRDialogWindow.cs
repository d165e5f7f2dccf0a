/*
 * Builds a confirmation window that states how many source items would be mapped and the
 * destination's name, and reports the answer through CancelButtonPress, which turns false only
 * when the OK button is clicked.
 */
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;

namespace Siemens.Welrator.Hmi.WinCCIDB.SR.Views
{
    /// <summary>
    /// Asks before a source is mapped onto the first byte of a Send/Receive connection
    /// </summary>
    public class SRDialogWindow : DialogWindow
    {
        public SRDialogWindow(IBrowsable[] sourceBrowsables, ICoreObject destination)
        {
            // A null destination, or one without an ICoreAttributes set, leaves the name blank in
            // the prompt; a null source array is shown as 0 items.
            ICoreAttributes destinationName = destination == null ? null : destination.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes;
            Text = "Send/Receive";
            ClientSize = new Size(360, 110);
            StartPosition = FormStartPosition.CenterParent;
            ShowAcknowledgeArea = true;
            Controls.Add(new System.Windows.Forms.Label
            {
                Location = new Point(12, 12),
                Size = new Size(336, 50),
                Text = string.Format("Map {0} source item(s) onto the first byte of '{1}'?", sourceBrowsables == null ? 0 : sourceBrowsables.Length, destinationName == null ? string.Empty : destinationName.Name)
            });
            OkButton.Click += (s, e) => { CancelButtonPress = false; DialogResult = DialogResult.OK; Close(); };
            RejectButton.Click += (s, e) => { CancelButtonPress = true; DialogResult = DialogResult.Cancel; Close(); };
            // Starts true, so closing the window from the title bar counts as not confirmed; Enter
            // and Escape click OK and reject through the two lines below.
            CancelButtonPress = true;
            AcceptButton = OkButton;
            CancelButton = RejectButton;
        }

        /// <summary>
        /// True when the user did not confirm
        /// </summary>
        public bool CancelButtonPress { get; private set; }
    }
}
