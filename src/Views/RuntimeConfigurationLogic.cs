/*
 * Shows a modal dialog that edits the runtime service's startup settings, and only when the
 * runtime Windows service named in the code reports Running. CreateRuntimeConfiguration builds the
 * dialog around a RuntimeConfiguration control and hands that control OkButtonState as its
 * callback, so edits in the control enable or disable OK. On OK,
 * RuntimeConfigurationLogicforOkButton reads the control's values and writes them into an XML file
 * under the common application data folder. It saves that file and then passes the same values to
 * the native SetServiceData. Both the dialog and the control are kept in fields that the button
 * handlers and Dispose share.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;
using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    public class RuntimeConfigurationLogic : IDisposable
    {
        /// <summary>
        /// The UC DailogWindow
        /// </summary>
        private DialogWindow m_RuntimeConfigurationDialog;

        /// <summary>
        /// The runtime configuration window
        /// </summary>
        private RuntimeConfiguration m_RuntimeConfigurationControl;

        /// <summary>
        /// This method creates UI for Runtime Configuration
        /// </summary>
        public void CreateRuntimeConfiguration()
        {
            try
            {
                ServiceControllerStatus status;
                // The controller is disposed right after the status is read, so it is not held
                // open while the dialog runs.
                using (ServiceController myService = new ServiceController("IndustrialDataBridge Runtime"))
                {
                    status = myService.Status;
                }
                if (status == ServiceControllerStatus.Running)
                {
                    m_RuntimeConfigurationDialog = new DialogWindow();
                    m_RuntimeConfigurationDialog.Text = Resources.MenuBar_RuntimeMenu_RuntimeConfigurationResX;
                    m_RuntimeConfigurationControl = new RuntimeConfiguration();
                    m_RuntimeConfigurationDialog.Controls.Add(m_RuntimeConfigurationControl);
                    m_RuntimeConfigurationDialog.ShowAcknowledgeArea = true;
                    m_RuntimeConfigurationDialog.StartPosition = FormStartPosition.CenterParent;
                    // The dialog is as wide as the control and 75 pixels taller than it, for
                    // example 768×178 becomes 768×253, which leaves room for the acknowledge area
                    // below the hosted control.
                    m_RuntimeConfigurationDialog.Size = new System.Drawing.Size(m_RuntimeConfigurationControl.Size.Width, m_RuntimeConfigurationControl.Size.Height
                                + 75);
                    m_RuntimeConfigurationDialog.OkButton.Click += new System.EventHandler(OkButton_Click);
                    m_RuntimeConfigurationDialog.RejectButton.Click += new System.EventHandler(RejectButton_Click);
                    // Until the callback enables OK, pressing Enter triggers Cancel.
                    m_RuntimeConfigurationDialog.AcceptButton = m_RuntimeConfigurationDialog.RejectButton;
                    m_RuntimeConfigurationDialog.OkButton.Enabled = false;
                    // The callback is set only after the control's constructor has run, so state
                    // changes raised while it loads find no callback. OK stays disabled until the
                    // user edits something.
                    m_RuntimeConfigurationControl.OkButtonStateChangeInvoke = new RuntimeConfiguration.OkButtonStateChangeCallBack(OkButtonState);
                    m_RuntimeConfigurationDialog.SizeGripStyle = SizeGripStyle.Hide;
                    // This call blocks until one of the button handlers closes the dialog.
                    m_RuntimeConfigurationDialog.ShowDialog();
                }
                else
                {
                    Siemens.Automation.UI.Controls.MessageBox.Show(Resources.MM_RuntimeServiceMsg_ResX,
                                               string.Empty, Resources.COM_WarningResX,
                                               Siemens.Automation.UI.Controls.MessageBoxButtons.OK, Siemens.Automation.UI.Controls.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // A service name that cannot be found or accessed raises one of these exception
                // types, and the method then returns without showing anything. Any other failure
                // is wrapped in an IdbcsException.
                if (ex is ArgumentException || ex is InvalidOperationException || ex is System.ComponentModel.Win32Exception || ex is System.ComponentModel.InvalidEnumArgumentException)
                {
                    return;
                }
                throw new IdbcsException(this.ToString(), ex);
            }

        }

        /// <summary>
        /// reject button dailog window
        /// </summary>
        /// <param name="sender">object that invokes this method</param>
        /// <param name="e">event arguments</param>
        private void RejectButton_Click(object sender, EventArgs e)
        {
            m_RuntimeConfigurationDialog.Close();
        }

        /// <summary>
        /// OK button dailog window
        /// </summary>
        /// <param name="sender">object that invokes this method</param>
        /// <param name="e">event arguments</param>
        private void OkButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure in the write step arrives here as an IdbcsException, and the dialog
                // closes either way, so the user gets no error message.
                RuntimeConfigurationLogicforOkButton();
                m_RuntimeConfigurationDialog.Close();
            }
            catch (IdbcsException)
            {
                m_RuntimeConfigurationDialog.Close();
            }

        }

        /// <summary>
        /// Logic behind OK Button of runtime configuration
        /// Updates the service data with user configured parameters 
        /// </summary>
        private void RuntimeConfigurationLogicforOkButton()
        {
            try
            {
                //open the configuration file and write the configured values into it 

                String filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\Siemens\\IndustrialDataBridge\\idbrtservice.cfg";

                // If the service configuration file does not exist, nothing is written and the
                // native service data is not changed.
                if (!File.Exists(filePath))
                {
                    return;
                }

                XmlDocument rtConfigDoc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched during Load.
                rtConfigDoc.XmlResolver = null;
                rtConfigDoc.Load(filePath);

                // The search includes child controls because the text box sits inside the group
                // box. If no control has that name, the [0] index throws, and the catch below
                // turns that into an IdbcsException.
                String configFileName = ((Siemens.Automation.UI.Controls.TextBox)(this.m_RuntimeConfigurationControl.Controls.Find(m_RuntimeConfigurationControl.ConfigFileTextBoxName, true)[0])).Text;

                // An empty or missing chosen file closes the dialog without updating either the
                // XML or the native service data.
                if (string.IsNullOrEmpty(configFileName) || !File.Exists(configFileName))
                {
                    m_RuntimeConfigurationDialog.Close();
                    return;
                }

                // If any of these element names is missing from the root, SelectSingleNode returns
                // null. Setting InnerText then throws, and the catch below rethrows it as an
                // IdbcsException.
                XmlNode autoStartFile = rtConfigDoc.DocumentElement.SelectSingleNode("AutoStartFile");
                autoStartFile.InnerText = configFileName;
             
                XmlNode autoConnectTime = rtConfigDoc.DocumentElement.SelectSingleNode("AutoStartZeit");
                // The value is formatted in en-US so it can be parsed back below with the same
                // culture. For example, 30 becomes "30" in AutoStartZeit and the integer 30 in the
                // native call.
                string time = ((Siemens.Automation.UI.Controls.NumericUpDown)(this.m_RuntimeConfigurationControl.Controls.Find("SecondsNumericUpDown", true)[0])).Value.ToString(CultureInfo.CreateSpecificCulture("en-US"));
                autoConnectTime.InnerText = time;

                XmlNode autoStart = rtConfigDoc.DocumentElement.SelectSingleNode("AutoStart");
                Boolean isAutoConnect = false;
                if (!this.m_RuntimeConfigurationControl.IsAutoConnectSelected)
                {
                    isAutoConnect = false;
                    // The XML stores the flags as "0" or "1", while the native call gets the
                    // matching booleans.
                    autoStart.InnerText = "0";
                }
                else
                {
                    isAutoConnect = true;
                    autoStart.InnerText = "1";
                }
            
                XmlNode autoActivateStart = rtConfigDoc.DocumentElement.SelectSingleNode("AutoStartTrace");
                bool isAutoTrace = false;
                if (!this.m_RuntimeConfigurationControl.IsAutoTraceSelected)
                {
                    isAutoTrace = false;
                    autoActivateStart.InnerText = "0";
                }
                else
                {
                    isAutoTrace = true;
                    autoActivateStart.InnerText = "1";
                }
                
                // The XML is saved before the native call, so if SetServiceData throws, the file
                // already holds the new values.
                rtConfigDoc.Save(filePath);
                Utilities.IDBRTServiceDataWrapper.NativeMethods.SetServiceData(isAutoConnect, isAutoTrace, Convert.ToInt32(time, CultureInfo.CreateSpecificCulture("en-US")), new BStrWrapper(configFileName));
            }
            catch
            {
                // Every failure in this method, whatever its type, reaches the caller as a plain
                // IdbcsException without the original exception attached.
                throw new IdbcsException();
            }
 
        }

        /// <summary>
        /// Implements the OK bottom state callback method
        /// </summary>
        /// <param name="enable">if true will make ok button enabled</param>
        private void OkButtonState(Boolean enable)
        {
            // The field is null after Dispose, so a late callback then does nothing.
            if (m_RuntimeConfigurationDialog != null)
            {
                if (enable)
                {
                    m_RuntimeConfigurationDialog.OkButton.Enabled = true;
                    // Making OK the accept button lets Enter confirm once the control's criteria
                    // are met. The else branch sends Enter back to Cancel.
                    m_RuntimeConfigurationDialog.AcceptButton = m_RuntimeConfigurationDialog.OkButton;
                }
                else
                {
                    m_RuntimeConfigurationDialog.AcceptButton = m_RuntimeConfigurationDialog.RejectButton;
                    m_RuntimeConfigurationDialog.OkButton.Enabled = false;
                }
            }
        }

        #region Dispose
        /// <summary>
        /// Dispose interface
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }


        /// <summary>
        /// Dispose method to clean up resources
        /// </summary>
        /// <param name="disposing">If true, the object is currently being disposed</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_RuntimeConfigurationDialog != null)
                {
                    // Dispose releases only the dialog and clears the field, so a second Dispose
                    // call skips this step.
                    m_RuntimeConfigurationDialog.Dispose();
                    m_RuntimeConfigurationDialog = null;
                }
            }
        }

        #endregion
    }
}
