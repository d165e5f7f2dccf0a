/*
 * Shows a connection-name text box, an enable-default check box and three default-name radio
 * buttons, binds them to the mapping object's business model, and places a Connections view
 * underneath. The constructor runs the designer setup, registers an error provider, binds and adds
 * the Connections view only when a core object is given, then loads localized texts. Binding sets
 * property paths in the controls' Tag values and hands this control and the property container to
 * a ViewAdapter. Edits in the text box are written back to the ConnectionName adapter and refresh
 * the host toolbar, and Dispose releases the ViewAdapter.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.UI.Controls;
using Siemens.Automation.UI.Controls.Grid;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.FrameApplication.ViewManager;

using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    /// <summary>
    /// ToolWindowsMappingOptions is the mappings options assistance and 
    /// connection name user control.
    /// </summary>
    public class ToolWindowMappingOptions : UserControl
    {
        /// <summary>
        /// ViewAdapter object.
        /// </summary>
        private ViewAdapter m_ViewAdapter;

        /// <summary>
        /// Connection view which will be placed at the bottom of this view.
        /// </summary>
        private Connections m_ConnectionsView;

        /// <summary>
        /// Properties from the business model.
        /// </summary>
        private IPropertyAdapter m_ConnectionName;

        /// <summary>
        /// Properties from the business model.
        /// </summary>
        private IPropertyAdapter m_ConnectionEdit;

        //host m_HostViewFrame
        IViewFrame m_HostViewFrame;

        /// <summary>
        /// Designer components container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The host frame is kept in a field so the TextChanged handler can refresh the toolbar
        /// whenever the connection name is edited.
        /// </summary>
        public ToolWindowMappingOptions(ICoreObject coreObject, IWorkingContext workingContext, IViewFrame hostViewFrame)
        {
            m_HostViewFrame = hostViewFrame;

            InitializeComponent();

            // This must come after InitializeComponent, because the text box does not exist until
            // that method creates it.
            ErrorProvider.RegisterErrorProvider(this.ConnectionNameTextBox, new ErrorProvider());

            // With a null core object nothing is bound and no Connections view is added. Both
            // adapter fields stay null, so typing in the text box only refreshes the toolbar.
            if (coreObject != null)
            {
                DataBindMappingOptions(coreObject);                

                // The Connections view is placed at x = 0, directly below the mapping group box.
                // With the designer values Y = 118 + 120 = 238.
                m_ConnectionsView = new Connections(coreObject, workingContext, hostViewFrame, 0, 0);
                this.Controls.Add(m_ConnectionsView);
                this.m_ConnectionsView.Location = new Point(0, this.MappingOptionsGroupBox.Location.Y + this.MappingOptionsGroupBox.Size.Height);
            }

            // The designer writes resource keys as placeholder texts, and UpdateUI replaces them
            // with localized strings.
            UpdateUI();
        }

        /// <summary>
        /// Adapt ToolWindowMappingOptions business model field to this view
        /// </summary>
        private void DataBindMappingOptions(ICoreObject coreObject)
        {
            // If no container is found, nothing is bound and both adapters stay null.
            IPropertyContainer pContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
            
            if (pContainer != null)
            {
                // The Tag values are property paths, and they are all assigned before
                // CreateFacades is given this control. Each radio-button tag joins one shared path
                // with an enum member name using "##", for example
                // "...Settings.TempCustomNameOptions##NameEqualToSource".
                this.EnableDefaultNameCheckBox.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.EnableDefault";
                this.NameEqualToSourceRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions" + "##" + CustomNameTypes.NameEqualToSource.ToString();
                this.NameEqualToTargetRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions" + "##" + CustomNameTypes.NameEqualToTarget.ToString();
                this.NameEqualToTargetSourceRadioButton.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions" + "##" + CustomNameTypes.NameEqualToTargetSource.ToString();
                this.ConnectionNameTextBox.Tag = "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName";

                // just store the reference to the property adapter                
                m_ConnectionName = pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName"];
                // ConnectionInEdit is only read as a non-null condition in the TextChanged
                // handler. Its value is never used here.
                m_ConnectionEdit = pContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"];

                // (re-)create the ViewAdapter
                if (m_ViewAdapter != null) m_ViewAdapter.Dispose();
                // Any earlier adapter is disposed before it is replaced, so a repeated call leaves
                // only one ViewAdapter alive.
                m_ViewAdapter = new ViewAdapter();

                // setup the adapters for this view
                m_ViewAdapter.CreateFacades(this, pContainer);
            }
        }

        /// <summary>
        /// Update UI text with multi-language settings
        /// </summary>
        private void UpdateUI()
        {
            //Mapping Option
            EnableDefaultNameCheckBox.MultiLanguageText = new MultiLanguageString("EnableDefaultNameCheckBoxResX",
                "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");

            ConnectionNameLabel.MultiLanguageText = new MultiLanguageString("COM_ConnectionNameResX",
                "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");

            NameEqualToSourceRadioButton.MultiLanguageText = new MultiLanguageString("NameEqualToSourceRadioButtonResX",
                "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");

            NameEqualToTargetRadioButton.MultiLanguageText = new MultiLanguageString("NameEqualToTargetRadioButtonResX",
                "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");

            NameEqualToTargetSourceRadioButton.MultiLanguageText = new MultiLanguageString("NameEqualToTargetSourceRadioButtonResX",
                "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");

            MappingOptionsGroupBox.MultiLanguageText = new MultiLanguageString("MM_DefaultNameOptionsResX",
                "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");


            ConnectionMappingSettingsGroupBox.MultiLanguageText = new MultiLanguageString("ConnectionMappingSettingsGroupBoxResX",
                "Siemens.Welrator.Hmi.WinCCIDB.Common", @"Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
        }

        /// <summary>
        /// Handle the TextChanged event of ConnectionNameTextBox
        /// </summary>
        private void ConnectionNameTextBox_TextChanged(object sender, EventArgs e)
        {
            // The text is copied into the model only when both adapters were resolved and the name
            // property is writable. Otherwise the typed value stays in the text box alone.
            if ((m_ConnectionName != null) &&
                (m_ConnectionEdit != null) && 
                !m_ConnectionName.ReadOnly)
            {
                m_ConnectionName.PropertyValue = this.ConnectionNameTextBox.Text;
            }

            // The toolbar is refreshed on every text change, whether or not the value was written
            // to the model.
            if (m_HostViewFrame != null)
            {
                ViewBlock vBlock = new ViewBlock(m_HostViewFrame);
                vBlock.UpdateToolbar();              
            }
        }

        #region Cleanup ToolWindowsMappingOptions Resources
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned resources are released only on an explicit dispose. The Connections view is a
            // child control, so it goes through the base control disposal.
            if (disposing)  
            { 
                if (components != null) components.Dispose();
                if (m_ViewAdapter != null) m_ViewAdapter.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Initialize ToolWindowsMappingOptions UI component.
        /// </summary>
        private void InitializeComponent()
        {
            ConnectionMappingSettingsGroupBox = new GroupBox();
            ConnectionNameTextBox = new TextBox();
            ConnectionNameLabel = new Label();
            EnableDefaultNameCheckBox = new CheckBox();
            MappingOptionsGroupBox = new GroupBox();
            NameEqualToTargetSourceRadioButton = new RadioButton();
            NameEqualToTargetRadioButton = new RadioButton();
            NameEqualToSourceRadioButton = new RadioButton();
            ConnectionMappingSettingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ConnectionNameTextBox).BeginInit();
            MappingOptionsGroupBox.SuspendLayout();
            SuspendLayout();
            //
            // ConnectionMappingSettingsGroupBox
            //
            ConnectionMappingSettingsGroupBox.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            ConnectionMappingSettingsGroupBox.Controls.Add(ConnectionNameTextBox);
            ConnectionMappingSettingsGroupBox.Controls.Add(ConnectionNameLabel);
            ConnectionMappingSettingsGroupBox.Controls.Add(EnableDefaultNameCheckBox);
            ConnectionMappingSettingsGroupBox.GroupBoxStyle = GroupBoxStyles.LeftAligned;
            ConnectionMappingSettingsGroupBox.Location = new System.Drawing.Point(12, 12);
            ConnectionMappingSettingsGroupBox.Name = "ConnectionMappingSettingsGroupBox";
            ConnectionMappingSettingsGroupBox.Size = new System.Drawing.Size(360, 94);
            ConnectionMappingSettingsGroupBox.TabIndex = 20;
            ConnectionMappingSettingsGroupBox.TabStop = false;
            ConnectionMappingSettingsGroupBox.Text = "ConnectionMappingSettingsGroupBoxResX";
            //
            // ConnectionNameTextBox
            //
            ConnectionNameTextBox.Location = new System.Drawing.Point(162, 42);
            ConnectionNameTextBox.MaxLength = 128;
            ConnectionNameTextBox.Name = "ConnectionNameTextBox";
            ConnectionNameTextBox.ShouldValidateValue = true;
            ConnectionNameTextBox.Size = new System.Drawing.Size(186, 18);
            ConnectionNameTextBox.TabIndex = 21;
            ConnectionNameTextBox.Text = "";
            ConnectionNameTextBox.TextChanged += new EventHandler(ConnectionNameTextBox_TextChanged);
            //
            // ConnectionNameLabel
            //
            ConnectionNameLabel.LabelLines = LabelLine.Double;
            ConnectionNameLabel.Location = new System.Drawing.Point(12, 42);
            ConnectionNameLabel.Name = "ConnectionNameLabel";
            ConnectionNameLabel.SchemaType = SchemaType.NormalLabel;
            ConnectionNameLabel.Size = new System.Drawing.Size(144, 18);
            ConnectionNameLabel.Style = LabelStyle.Transparent;
            ConnectionNameLabel.TabIndex = 18;
            ConnectionNameLabel.Text = "COM_ConnectionNameResX";
            ConnectionNameLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // EnableDefaultNameCheckBox
            //
            EnableDefaultNameCheckBox.AreaRectangle = new System.Drawing.Rectangle(0, 0, 205, 21);
            EnableDefaultNameCheckBox.LabelLines = LabelLine.Double;
            EnableDefaultNameCheckBox.Location = new System.Drawing.Point(162, 66);
            EnableDefaultNameCheckBox.Name = "EnableDefaultNameCheckBox";
            EnableDefaultNameCheckBox.ReadOnly = false;
            EnableDefaultNameCheckBox.Size = new System.Drawing.Size(186, 21);
            EnableDefaultNameCheckBox.TabIndex = 21;
            EnableDefaultNameCheckBox.Text = "EnableDefaultNameCheckBoxResX";
            EnableDefaultNameCheckBox.UseVisualStyleBackColor = true;
            //
            // MappingOptionsGroupBox
            //
            MappingOptionsGroupBox.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            MappingOptionsGroupBox.Controls.Add(NameEqualToTargetSourceRadioButton);
            MappingOptionsGroupBox.Controls.Add(NameEqualToTargetRadioButton);
            MappingOptionsGroupBox.Controls.Add(NameEqualToSourceRadioButton);
            MappingOptionsGroupBox.GroupBoxStyle = GroupBoxStyles.LeftAligned;
            MappingOptionsGroupBox.Location = new System.Drawing.Point(12, 118);
            MappingOptionsGroupBox.Name = "MappingOptionsGroupBox";
            MappingOptionsGroupBox.Size = new System.Drawing.Size(360, 120);
            MappingOptionsGroupBox.TabIndex = 22;
            MappingOptionsGroupBox.TabStop = false;
            MappingOptionsGroupBox.Text = "MM_DefaultNameOptionsResX";
            //
            // NameEqualToTargetSourceRadioButton
            //
            NameEqualToTargetSourceRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 379, 21);
            NameEqualToTargetSourceRadioButton.Enabled = false;
            NameEqualToTargetSourceRadioButton.LabelLines = LabelLine.Double;
            NameEqualToTargetSourceRadioButton.Location = new System.Drawing.Point(12, 90);
            NameEqualToTargetSourceRadioButton.Name = "NameEqualToTargetSourceRadioButton";
            NameEqualToTargetSourceRadioButton.Size = new System.Drawing.Size(360, 21);
            NameEqualToTargetSourceRadioButton.TabIndex = 24;
            NameEqualToTargetSourceRadioButton.Text = "NameEqualToTargetSourceRadioButtonResX";
            NameEqualToTargetSourceRadioButton.UseVisualStyleBackColor = true;
            //
            // NameEqualToTargetRadioButton
            //
            NameEqualToTargetRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 379, 21);
            NameEqualToTargetRadioButton.Enabled = false;
            NameEqualToTargetRadioButton.LabelLines = LabelLine.Double;
            NameEqualToTargetRadioButton.Location = new System.Drawing.Point(12, 66);
            NameEqualToTargetRadioButton.Name = "NameEqualToTargetRadioButton";
            NameEqualToTargetRadioButton.Size = new System.Drawing.Size(360, 21);
            NameEqualToTargetRadioButton.TabIndex = 23;
            NameEqualToTargetRadioButton.Text = "NameEqualToTargetRadioButtonResX";
            NameEqualToTargetRadioButton.UseVisualStyleBackColor = true;
            //
            // NameEqualToSourceRadioButton
            //
            NameEqualToSourceRadioButton.AreaRectangle = new System.Drawing.Rectangle(0, 0, 379, 21);
            NameEqualToSourceRadioButton.Checked = true;
            NameEqualToSourceRadioButton.Enabled = false;
            NameEqualToSourceRadioButton.LabelLines = LabelLine.Double;
            NameEqualToSourceRadioButton.Location = new System.Drawing.Point(12, 42);
            NameEqualToSourceRadioButton.Name = "NameEqualToSourceRadioButton";
            NameEqualToSourceRadioButton.Size = new System.Drawing.Size(360, 21);
            NameEqualToSourceRadioButton.TabIndex = 22;
            NameEqualToSourceRadioButton.TabStop = true;
            NameEqualToSourceRadioButton.Text = "NameEqualToSourceRadioButtonResX";
            NameEqualToSourceRadioButton.UseVisualStyleBackColor = true;
            //
            // ToolWindowMappingOptions
            //
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            AutoScroll = true;
            BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            Controls.Add(MappingOptionsGroupBox);
            Controls.Add(ConnectionMappingSettingsGroupBox);
            Name = "ToolWindowMappingOptions";
            Size = new System.Drawing.Size(383, 724);
            ConnectionMappingSettingsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ConnectionNameTextBox).EndInit();
            MappingOptionsGroupBox.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// ConnectionMappingSettingsGroupBox controls setting GroupBox.
        /// </summary>
        private GroupBox ConnectionMappingSettingsGroupBox;

        /// <summary>
        /// WinCC Flexible connection name text box.
        /// </summary>        
        private TextBox ConnectionNameTextBox;

        /// <summary>
        /// Connection Name label.
        /// </summary>
        private Label ConnectionNameLabel;

        /// <summary>
        /// Enable default connection mapping option.
        /// </summary>
        private CheckBox EnableDefaultNameCheckBox;

        /// <summary>
        /// Mapping options setting group box.
        /// </summary>
        private GroupBox MappingOptionsGroupBox;

        /// <summary>
        /// Default connection name option "Name Equal To Target Source".
        /// </summary>
        private RadioButton NameEqualToTargetSourceRadioButton;

        /// <summary>
        /// Default connection name option "Name Equal To Target".
        /// </summary>
        private RadioButton NameEqualToTargetRadioButton;

        /// <summary>
        /// Default connection name option "Name Equal To Source".
        /// </summary>
        private RadioButton NameEqualToSourceRadioButton;
    }
}
