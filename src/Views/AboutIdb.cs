using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// Dialog class about WinCCIDB
    /// </summary>
    public partial class AboutIdb : DialogWindow
    {
        #region constructor

        /// <summary>
        /// Constructor for the AboutIdb
        /// </summary>
        public AboutIdb()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            // Dialog Window settings
            this.ShowAcknowledgeArea = true;        // include area at the bottom edge
            this.RejectButton.Visible = true;       // show Reject surrogate for Ok
            this.OkButton.Visible = false;          // hide Ok
            // The visible Reject button stands in for the hidden Ok button, so its click closes
            // the dialog; Dispose detaches this handler, and Enter also triggers it through
            // AcceptButton below.
            this.RejectButton.Click += new EventHandler( this.OkButton_Click );

            //Window look settings
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.WindowState = FormWindowState.Normal;
            this.StartPosition = FormStartPosition.CenterParent;

            // Initialize key events
            this.AcceptButton = this.RejectButton;
            this.RejectButton.Text = this.OkButton.Text;

            // Must run after InitializeComponent, because the designer leaves resource key names
            // as label and window texts and UpdateUI replaces them with the resource strings.
            UpdateUI();
        }

        #endregion constructor

        #region UI event handling

        /// <summary>
        /// Handles the OK button event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs">EventArgs</see> that contains the event data.</param>
        void OkButton_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        /// <summary>
        /// Raises the Load event and refreshes the button text.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnLoad( EventArgs e )
        {
            // At this point, controls are loaded and hence it's safe to refresh them here
            base.OnLoad( e );

            // Repeated after base.OnLoad so the Reject button carries the Ok button's text as it
            // stands after loading, not only as it was at construction.
            this.RejectButton.Text = this.OkButton.Text;
        }

        #endregion UI event handling

        #region private methods

        /// <summary>
        /// Handles the OPCLinkLabel_Click event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="System.EventArgs">EventArgs</see> that contains the event data.</param>
        private void OPCLinkLabel_Click( object sender, EventArgs e )
        {
            try
            {
                Process.Start( this.OPCLinkLabel.Text );
            }
            catch ( Exception exc )
            {
                // Only these three failures to open the link become a warning box; any other
                // exception is rethrown.
                if ( exc is FileNotFoundException ||
                     exc is ObjectDisposedException ||
                     exc is System.ComponentModel.Win32Exception )
                {
                    Siemens.Automation.UI.Controls.MessageBox.Show( exc.Message, string.Empty, Resources.COM_WarningResX, Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Warning );
                }
                else
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
            }
        }

        /// <summary>
        /// Update controls in UI
        /// </summary>
        void UpdateUI()
        {
            this.VersionInfoHeaderLabel.MultiLanguageText = Resources.COM_VersionInfoLabelResX;
            this.IdbConfigInfoLabel.MultiLanguageText = Resources.COM_IDBConfigHeaderResX;
            this.VersionInfoLabel.MultiLanguageText = Resources.COM_VersionLabelResX;

            Text = Resources.AboutWinCCIDBResX;
        }

        #endregion private methods

        #region IDisposable support

        /// <summary>
        /// Overrides Dispose(bool) method to cleanup resources related to current UI
        /// </summary>
        /// <param name="disposing">If true, indicates a call from Dispose() method; otherwise, indicates a call from a finalizer. </param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                // Detaches the handler attached in the constructor.
                if ( this.RejectButton != null ) 
                    this.RejectButton.Click -= new EventHandler( this.OkButton_Click );
                // The designer field is only disposed when it was created.
                if ( components != null )
                    components.Dispose();
            }

            base.Dispose( disposing );
        }
        #endregion IDisposable support
    }
}
