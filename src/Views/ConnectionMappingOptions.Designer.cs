using System;
using Siemens.Automation.Basics.DataBinding;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    partial class ConnectionMappingOptions
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (this.m_ViewAdapter != null)
            {
                this.m_ViewAdapter.Dispose();
            }
            if (this.m_CustomNamesAdap != null)
            {
                this.m_CustomNamesAdap.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(this.CustomNamesAdap_PropertyChanged);
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            ConnectionMappingSettingsGroupBox = new Siemens.Automation.UI.Controls.GroupBox();
            NameEqualToTargetSourceRadioButton = new Siemens.Automation.UI.Controls.RadioButton();
            NameEqualToTargetRadioButton = new Siemens.Automation.UI.Controls.RadioButton();
            NameEqualToSourceRadioButton = new Siemens.Automation.UI.Controls.RadioButton();
            ConnectionMappingSettingsGroupBox.SuspendLayout();
            SuspendLayout();
            // 
            // ConnectionMappingSettingsGroupBox
            // 
            ConnectionMappingSettingsGroupBox.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ConnectionMappingSettingsGroupBox.Controls.Add(NameEqualToTargetSourceRadioButton);
            ConnectionMappingSettingsGroupBox.Controls.Add(NameEqualToTargetRadioButton);
            ConnectionMappingSettingsGroupBox.Controls.Add(NameEqualToSourceRadioButton);
            ConnectionMappingSettingsGroupBox.GroupBoxStyle = Automation.UI.Controls.GroupBoxStyles.Skin2;
            ConnectionMappingSettingsGroupBox.Location = new System.Drawing.Point(12, 12);
            ConnectionMappingSettingsGroupBox.Name = "ConnectionMappingSettingsGroupBox";
            ConnectionMappingSettingsGroupBox.Size = new System.Drawing.Size(624, 108);
            ConnectionMappingSettingsGroupBox.TabIndex = 19;
            ConnectionMappingSettingsGroupBox.TabStop = false;
            ConnectionMappingSettingsGroupBox.Text = "ConnectionMappingSettingsGroupBoxResX";
            // 
            // NameEqualToTargetSourceRadioButton
            // 
            NameEqualToTargetSourceRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 422, 21);
            NameEqualToTargetSourceRadioButton.Enabled = false;
            NameEqualToTargetSourceRadioButton.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Double;
            NameEqualToTargetSourceRadioButton.Location = new System.Drawing.Point(23, 80);
            NameEqualToTargetSourceRadioButton.Name = "NameEqualToTargetSourceRadioButton";
            NameEqualToTargetSourceRadioButton.Size = new System.Drawing.Size(403, 21);
            NameEqualToTargetSourceRadioButton.TabIndex = 20;
            NameEqualToTargetSourceRadioButton.Text = "NameEqualToTargetSourceRadioButtonResX";
            NameEqualToTargetSourceRadioButton.UseVisualStyleBackColor = true;
            // 
            // NameEqualToTargetRadioButton
            // 
            NameEqualToTargetRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 422, 21);
            NameEqualToTargetRadioButton.Enabled = false;
            NameEqualToTargetRadioButton.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Double;
            NameEqualToTargetRadioButton.Location = new System.Drawing.Point(23, 56);
            NameEqualToTargetRadioButton.Name = "NameEqualToTargetRadioButton";
            NameEqualToTargetRadioButton.Size = new System.Drawing.Size(403, 21);
            NameEqualToTargetRadioButton.TabIndex = 19;
            NameEqualToTargetRadioButton.Text = "NameEqualToTargetRadioButtonResX";
            NameEqualToTargetRadioButton.UseVisualStyleBackColor = true;
            // 
            // NameEqualToSourceRadioButton
            // 
            NameEqualToSourceRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 422, 21);
            NameEqualToSourceRadioButton.Checked = true;
            NameEqualToSourceRadioButton.Enabled = false;
            NameEqualToSourceRadioButton.LabelLines = Siemens.Automation.UI.Controls.LabelLine.Double;
            NameEqualToSourceRadioButton.Location = new System.Drawing.Point(23, 32);
            NameEqualToSourceRadioButton.Name = "NameEqualToSourceRadioButton";
            NameEqualToSourceRadioButton.Size = new System.Drawing.Size(403, 21);
            NameEqualToSourceRadioButton.TabIndex = 18;
            NameEqualToSourceRadioButton.TabStop = true;
            NameEqualToSourceRadioButton.Text = "NameEqualToSourceRadioButtonResX";
            NameEqualToSourceRadioButton.UseVisualStyleBackColor = true;
            // 
            // ConnectionMappingOptions
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoScroll = true;
            BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            Controls.Add(ConnectionMappingSettingsGroupBox);
            Name = "ConnectionMappingOptions";
            Size = new System.Drawing.Size(651, 129);
            ConnectionMappingSettingsGroupBox.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private Automation.UI.Controls.GroupBox ConnectionMappingSettingsGroupBox;
        private Automation.UI.Controls.RadioButton NameEqualToTargetSourceRadioButton;
        private Automation.UI.Controls.RadioButton NameEqualToTargetRadioButton;
        private Automation.UI.Controls.RadioButton NameEqualToSourceRadioButton;
    }
}
