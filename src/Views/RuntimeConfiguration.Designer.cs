using System;
using System.ComponentModel;
using System.Drawing;

using Siemens.Automation.UI.Controls;
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    partial class RuntimeConfiguration
    {
        #region Member

        /// <summary>
        /// component container
        /// </summary>
        private IContainer components;

        /// <summary>
        /// StartUpOption Group box.
        /// </summary>
        private GroupBox StartupOptionGroupBox;

        /// <summary>
        /// Wait for seconds Label
        /// </summary>
        private Label WaitForSecondsLabel;

        /// <summary>
        /// Seconds Numberic Up Down
        /// </summary>
        private NumericUpDown SecondsNumericUpDown;

        /// <summary>
        /// Configuration text box
        /// </summary>
        private TextBox ConfigurationFileTextBox;

        /// <summary>
        /// Configuration file select Label
        /// </summary>
        private Label SelectConfigurationLabel;

        /// <summary>
        /// Automatic connect checkbox
        /// </summary>
        private CheckBox AutomaticConnectcheckBox;

        /// <summary>
        /// Automatic activate trace checkbox
        /// </summary>
        private CheckBox AutoActivateTraceCheckBox;
        #endregion

        #region Methods

        /// <summary>
        /// Dispose method to clean up resources
        /// </summary>
        /// <param name="disposing">If true, the object is currently being disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            this.StartupOptionGroupBox = new GroupBox();
            this.AutoActivateTraceCheckBox = new CheckBox();
            this.WaitForSecondsLabel = new Label();
            this.SecondsNumericUpDown = new NumericUpDown();
            this.ConfigurationFileTextBox = new TextBox();
            this.SelectConfigurationLabel = new Label();
            this.AutomaticConnectcheckBox = new CheckBox();
            this.StartupOptionGroupBox.SuspendLayout();
            ((ISupportInitialize)(this.SecondsNumericUpDown)).BeginInit();
            ((ISupportInitialize)(this.ConfigurationFileTextBox)).BeginInit();
            this.SuspendLayout();
           
            // StartupOptionGroupBox
            // 
            this.StartupOptionGroupBox.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.StartupOptionGroupBox.Controls.Add(this.AutoActivateTraceCheckBox);
            this.StartupOptionGroupBox.Controls.Add(this.WaitForSecondsLabel);
            this.StartupOptionGroupBox.Controls.Add(this.SecondsNumericUpDown);
            this.StartupOptionGroupBox.Controls.Add(this.ConfigurationFileTextBox);
            this.StartupOptionGroupBox.Controls.Add(this.SelectConfigurationLabel);
            this.StartupOptionGroupBox.Enabled = false;
            this.StartupOptionGroupBox.GroupBoxStyle = GroupBoxStyles.Collapsible;
            this.StartupOptionGroupBox.Location = new System.Drawing.Point(12, 42);
            this.StartupOptionGroupBox.Name = "StartupOptionGroupBox";
            this.StartupOptionGroupBox.Size = new System.Drawing.Size(744, 120);
            this.StartupOptionGroupBox.TabIndex = 0;
            this.StartupOptionGroupBox.TabStop = false;
            this.StartupOptionGroupBox.Text = "StartupOptionGroupBoxResX";

            // 
            // AutoActivateTraceCheckBox
            // 
            this.AutoActivateTraceCheckBox.AreaRectangle = new System.Drawing.Rectangle(0, 0, 445, 18);
            this.AutoActivateTraceCheckBox.LabelLines = LabelLine.Two;
            this.AutoActivateTraceCheckBox.Location = new System.Drawing.Point(306, 66);
            this.AutoActivateTraceCheckBox.Name = "AutoActivateTraceCheckBox";
            this.AutoActivateTraceCheckBox.ReadOnly = false;
            this.AutoActivateTraceCheckBox.Size = new System.Drawing.Size(426, 18);               
            this.AutoActivateTraceCheckBox.TabIndex = 3;
            this.AutoActivateTraceCheckBox.Text = "COM_AutoActivateTraceResX";
            this.AutoActivateTraceCheckBox.UseVisualStyleBackColor = true;
            this.AutoActivateTraceCheckBox.CheckedChanged += new EventHandler(Status_Changed);

            // 
            // WaitForSecondsLabel
            // 
            this.WaitForSecondsLabel.LabelLines = LabelLine.Two;
            this.WaitForSecondsLabel.Location = new System.Drawing.Point(12, 90);
            this.WaitForSecondsLabel.Name = "WaitForSecondsLabel";
            this.WaitForSecondsLabel.SchemaType = SchemaType.Straight;
            this.WaitForSecondsLabel.Size = new System.Drawing.Size(288, 18);
            this.WaitForSecondsLabel.Style = LabelStyle.LinkLabel;
            this.WaitForSecondsLabel.TabIndex = 4;
            this.WaitForSecondsLabel.Text = "WaitBeforeConnectResX";
            this.WaitForSecondsLabel.TextAlign = ContentAlignment.MiddleRight;

            // 
            // SecondsNumericUpDown
            // 
            this.SecondsNumericUpDown.DisplayContextMenu = true;
            this.SecondsNumericUpDown.Location = new System.Drawing.Point(306, 90);
            this.SecondsNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.SecondsNumericUpDown.MaxLength = 32767;
            this.SecondsNumericUpDown.Modified = false;
            this.SecondsNumericUpDown.Name = "SecondsNumericUpDown";
            this.SecondsNumericUpDown.PromptText = null;
            this.SecondsNumericUpDown.ShouldValidateValue = true;
            this.SecondsNumericUpDown.ShowPromptText = false;
            this.SecondsNumericUpDown.ShowUnitText = false;
            this.SecondsNumericUpDown.Size = new System.Drawing.Size(66, 18);
            this.SecondsNumericUpDown.TabIndex = 4;
            this.SecondsNumericUpDown.UnitText = null;
            this.SecondsNumericUpDown.TextChanged += new EventHandler(Status_Changed);

            // 
            // ConfigurationFileTextBox
            // 
            this.ConfigurationFileTextBox.Location = new System.Drawing.Point(306, 42);
            this.ConfigurationFileTextBox.Name = "ConfigurationFileTextBox";
            this.ConfigurationFileTextBox.ShouldValidateValue = true;
            this.ConfigurationFileTextBox.Size = new System.Drawing.Size(426, 18);
            this.ConfigurationFileTextBox.TabIndex = 2;
            this.ConfigurationFileTextBox.Text = "";
            this.ConfigurationFileTextBox.DropDown += new TextBoxDropDownEventHandler(ConfigurationFileTextBox_DropDown);
            this.ConfigurationFileTextBox.TextChanged += new EventHandler(Status_Changed);

            // 
            // SelectConfigurationLabel
            // 
            this.SelectConfigurationLabel.LabelLines = LabelLine.Two;
            this.SelectConfigurationLabel.Location = new System.Drawing.Point(12, 42);
            this.SelectConfigurationLabel.Name = "SelectConfigurationLabel";
            this.SelectConfigurationLabel.SchemaType = SchemaType.Straight;
            this.SelectConfigurationLabel.Size = new System.Drawing.Size(288, 18);
            this.SelectConfigurationLabel.Style = LabelStyle.LinkLabel;
            this.SelectConfigurationLabel.TabIndex = 0;
            this.SelectConfigurationLabel.Text = "OpenExistingFileResX";
            this.SelectConfigurationLabel.TextAlign = ContentAlignment.MiddleRight;

            // 
            // Automatic connect checkbox
            // 
            this.AutomaticConnectcheckBox.AreaRectangle = new System.Drawing.Rectangle(0, 0, 763, 21);
            this.AutomaticConnectcheckBox.LabelLines = LabelLine.Two;
            this.AutomaticConnectcheckBox.Location = new System.Drawing.Point(12, 12);
            this.AutomaticConnectcheckBox.Name = "AutomaticConnectcheckBox";
            this.AutomaticConnectcheckBox.ReadOnly = false;
            this.AutomaticConnectcheckBox.Size = new System.Drawing.Size(744, 21);
            this.AutomaticConnectcheckBox.TabIndex = 1;
            this.AutomaticConnectcheckBox.Text = "RC_ConnectActivateLinkResX";
            this.AutomaticConnectcheckBox.UseVisualStyleBackColor = true;
            this.AutomaticConnectcheckBox.CheckedChanged += new EventHandler(AutomaticConnectcheckBox_CheckedChanged);
           
            // 
            // RuntimeConfiguration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.Controls.Add(this.AutomaticConnectcheckBox);
            this.Controls.Add(this.StartupOptionGroupBox);
            this.Name = "RuntimeConfiguration";
            this.Size = new System.Drawing.Size(768, 178);
            this.StartupOptionGroupBox.ResumeLayout(false);
            ((ISupportInitialize)(this.SecondsNumericUpDown)).EndInit();
            ((ISupportInitialize)(this.ConfigurationFileTextBox)).EndInit();
            this.ResumeLayout(false);
          
 
        }

        #endregion
    }
}
