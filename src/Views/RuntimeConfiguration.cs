using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    public partial class RuntimeConfiguration : Siemens.Automation.UI.Controls.UserControl
    {
        #region Members

        /// <summary>
        /// Delegate to set whether the OK butoon will be enabled or disabled
        /// </summary>
        /// <param name="enableOk">if true will cause OK button to be enabled</param>
        public delegate void OkButtonStateChangeCallBack(Boolean enableOk);

        /// <summary>
        /// callback methd to set the whether the OK button is enabled or disabled
        /// </summary>
        private OkButtonStateChangeCallBack m_OkButtonStateChangeInvoke = null;
        #endregion

        /// <summary>
        /// returns the okbutton state change call back method
        /// </summary>
        public OkButtonStateChangeCallBack OkButtonStateChangeInvoke
        {
            get
            {
                return m_OkButtonStateChangeInvoke;
            }
            set
            {
                m_OkButtonStateChangeInvoke = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the Automatic Connect checkbox is selected on the ui
        /// </summary>
        public Boolean IsAutoConnectSelected
        {
            get
            {
                return AutomaticConnectcheckBox.Checked;
            }
            set
            {
                AutomaticConnectcheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the Auto activate trace checkbox is selected on the ui
        /// </summary>
        public Boolean IsAutoTraceSelected
        {
            get
            {
                return AutoActivateTraceCheckBox.Checked;
            }
            set
            {
                AutoActivateTraceCheckBox.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the configuration file text box
        /// </summary>
        public string ConfigFileTextBoxName
        {
            get
            {
                // This is the control's Name, not the file path shown in it. The path is
                // ConfigurationFileTextBox.Text.
                return this.ConfigurationFileTextBox.Name;
            }
            set
            {
                this.ConfigurationFileTextBox.Name = value;
            }
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public RuntimeConfiguration()
        {
            InitializeComponent();
            // These defaults stay in effect when the native call fails. The BStrWrapper makes
            // interop marshal the file argument as a BSTR.
            bool autoConnect = false;
            bool autoTrace = false;
            Int32 time = 0;
            object configurationFile = new BStrWrapper(String.Empty);
            try
            {
                Utilities.IDBRTServiceDataWrapper.NativeMethods.GetServiceData(ref autoConnect, ref autoTrace, ref time, ref configurationFile);
                this.AutomaticConnectcheckBox.Checked = autoConnect;
                this.AutoActivateTraceCheckBox.Checked = autoTrace;
                this.ConfigurationFileTextBox.Text = configurationFile.ToString();
                this.ConfigurationFileTextBox.TypeEditorStyle = TextBoxEditorStyle.DropDown;
                if (string.IsNullOrEmpty(time.ToString(CultureInfo.CreateSpecificCulture("en-US"))))
                {
                    this.SecondsNumericUpDown.Value = 0;
                }
                else
                {
                    // The stored wait time is capped at 1000; for example, 1500 is shown as 1000.
                    if (time > 1000)
                    {
                        this.SecondsNumericUpDown.Value = 1000;
                    }
                    else
                    {
                        this.SecondsNumericUpDown.Value = time;
                    }
                }
            }
            catch (DllNotFoundException)
            {
                // Only a missing native library is handled. Automatic connect is then unavailable
                // and the other controls keep their initial state. Any other exception leaves the
                // constructor.
                this.AutomaticConnectcheckBox.Enabled = false;
            }
            // The texts are applied whether or not the service data could be read.
            UpdateUI();
        }

        /// <summary>
        /// Invoked when the Automatic Connect checkbox is checked/unchecked.
        /// If check, the Startup option groupbox will be enabled
        /// If not checked, it will be disabled.
        /// </summary>
        /// <param name="sender">object that invokes this method</param>
        /// <param name="e">Event arguments</param>
        private void AutomaticConnectcheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (AutomaticConnectcheckBox.Checked)
            {
                // The startup options only matter with automatic connect, so their enabled state
                // follows the checkbox.
                this.StartupOptionGroupBox.Enabled = true;
            }
            else
            {
                this.StartupOptionGroupBox.Enabled = false;
            }
            // Toggling automatic connect changes whether a file path is required.
            CheckOkButtonCriteria();
        }

        /// <summary>
        /// Invoked when the config file text box drop down button is clicked, to invoke the open file dialog
        /// </summary>
        /// <param name="sender">object that invokes this method</param>
        /// <param name="e">event arguments</param>
        private void ConfigurationFileTextBox_DropDown(object sender, DropDownDialogEventArgs e)
        {
            OpenFileDialog dlgFileOpen = new OpenFileDialog();
            dlgFileOpen.Filter = "XML Files|*.xml";
        
            // Cancelling keeps the current path.
            if (dlgFileOpen.ShowDialog() == DialogResult.OK)
            {
                this.ConfigurationFileTextBox.Text = dlgFileOpen.FileName;
            }
            
        }

        /// <summary>
        /// Used to update the UI
        /// </summary>
        private void UpdateUI()
        {
            this.AutomaticConnectcheckBox.MultiLanguageText = new MultiLanguageString("RC_ConnectActivateLinkResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.StartupOptionGroupBox.MultiLanguageText = new MultiLanguageString("StartupOptionGroupBoxResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.SelectConfigurationLabel.MultiLanguageText = new MultiLanguageString("OpenExistingFileResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.WaitForSecondsLabel.MultiLanguageText = new MultiLanguageString("WaitBeforeConnectResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.AutoActivateTraceCheckBox.MultiLanguageText = new MultiLanguageString("COM_AutoActivateTraceResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
        }

        /// <summary>
        /// Triggered on each property change of the UI controls.
        /// Validation of the check critera for enabling the Ok button is invoked.
        /// </summary>
        /// <param name="sender">object that invokes this method</param>
        /// <param name="e">event arguments</param>
        private void Status_Changed(object sender, EventArgs e)
        {
            this.CheckOkButtonCriteria();
        }

        /// <summary>
        /// Method for enabling and disabling the Ok button on validation of all the Check criteria
        /// </summary>
        private void CheckOkButtonCriteria()
        {
            // Without a callback, no state is reported.
            if (m_OkButtonStateChangeInvoke != null)
            {
                // OK is allowed unless automatic connect is on and no configuration file is given.
                // A path made only of spaces counts as given.
                if ((this.IsAutoConnectSelected && !string.IsNullOrEmpty(this.ConfigurationFileTextBox.Text)) || (!this.IsAutoConnectSelected))
                {
                    m_OkButtonStateChangeInvoke.Invoke(true);
                    return;
                } 

                m_OkButtonStateChangeInvoke.Invoke(false);

            }
        }
    }
}
