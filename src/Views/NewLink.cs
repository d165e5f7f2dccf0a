/*
 * Provides a control where a user names a new link and picks a provider kind and a consumer kind,
 * and reports through a callback whether the entry is complete. Static tables map resource keys to
 * lists of type full names and to icons. The combo boxes get those keys through adapters, and a
 * selection is mapped back to its key by comparing its text with each key's resource string. The
 * constructor builds the controls, binds them to property adapters and pre-fills a link name that
 * is not yet in use. Any change to the name text or to either selection runs the completeness
 * check again, which passes true or false to the callback.
 */
namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
    using Siemens.Automation.Basics;
    using Siemens.Automation.Basics.DataBinding;
    using Siemens.Automation.UI.Controls;
    using Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
    using Siemens.Welrator.Hmi.WinCCIDB.Common;
    using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;
    using UserControl = Siemens.Automation.UI.Controls.UserControl;
    using Label = Siemens.Automation.UI.Controls.Label;
    using ComboBox = Siemens.Automation.UI.Controls.ComboBox;
    using TextBox = Siemens.Automation.UI.Controls.TextBox;
    using ErrorProvider = Siemens.Automation.UI.Controls.ErrorProvider;

    /// <summary>
    /// Callers read Link, Provider and Consumer to get the trimmed name and the type-name lists for
    /// the chosen kinds.
    /// </summary>
    public class NewLink : UserControl
    {
        #region Private Members

        /// <summary>
        /// Adapter bound to the name text box by CreateNewLinkFacades; the Link property trims its
        /// value.
        /// </summary>
        private StringPropertyAdapter m_Link;
        /// <summary>
        /// Adapter for the consumer combo box, built from the consumer table keys; its
        /// PropertyValue is the current selection.
        /// </summary>
        private ConsumersAdapter m_Consumer;
        /// <summary>
        /// Adapter for the provider combo box, built from the provider table keys; its
        /// PropertyValue is the current selection.
        /// </summary>
        private ProvidersAdapter m_Provider;
        /// <summary>
        /// Passed to the link-name adapter and to the search for an unused link name.
        /// </summary>
        private IWorkingContext m_WorkingContext;
        /// <summary>
        /// Receives the result of CheckOkButtonCriteria; while it is null, no state change is
        /// reported.
        /// </summary>
        private OkButtonStateChangeCallBack m_OkButtonStateChangeInvoke;
        /// <summary>
        /// Shared by all instances and filled once by the static constructor; its keys must match
        /// those of the provider icon table.
        /// </summary>
        private static Dictionary<string, List<string>> s_ProviderList;
        private static Dictionary<string, Icon> s_ProviderIconList;
        private static Dictionary<string, Icon> s_ConsumerIconList;
        /// <summary>
        /// Shared by all instances; its keys must match those of the consumer icon table.
        /// </summary>
        private static Dictionary<string, List<string>> s_ConsumerList;
        private IContainer components;
        private Label ConsumerLabel;
        private ComboBox ConsumerComboBox;
        private ComboBox ProviderComboBox;
        private Label ProviderLabel;
        private Label LinkNameLabel;
        private TextBox LinkNameTextBox;

        #endregion Private Members

        #region Constructors
        static NewLink()
        {
            // Each provider key maps to three type full names in a fixed order: provider data,
            // provider connection data, then settings data.
            s_ProviderList = new Dictionary<string, List<string>>()
                {
                    {"NewLink_ComboBoxItem_DatabaseResX", new List<string>() { typeof(DatabaseProviderData).FullName, typeof(DatabaseProviderConnectionData).FullName, typeof(DatabaseSettingsData).FullName } },
                    {"COM_DyDatabaseResX", new List<string>() { typeof(DyDatabaseProviderData).FullName, typeof(DyDatabaseProviderConnectionData).FullName, typeof(DyDatabaseSettingsData).FullName } },
                    {"COM_OPCDataAccessResX", new List<string>() { typeof(OPCDAProviderData).FullName, typeof(OPCDAProviderConnectionData).FullName, typeof(OPCDASettingsData).FullName } },
                    {"NewLink_ComboBoxItem_OPCXMLResX", new List<string>() { typeof(OPCXMLProviderData).FullName, typeof(OPCXMLProviderConnectionData).FullName, typeof(OPCXMLSettingsData).FullName } },
                    {"NewLink_ComboBoxItem_SendReceiveResX", new List<string>() { typeof(SendReceiveProviderData).FullName, typeof(SendReceiveProviderConnectionData).FullName, typeof(SendReceiveSettingsData).FullName } },
                    {"NewLink_ComboBoxItem_WinCCUserArchiveResX", new List<string>() { typeof(WinCCUAProviderData).FullName, typeof(WinCCUAProviderConnectionData).FullName, typeof(WinCCUASettingsData).FullName } },
                    {"NewLink_ComboBoxItem_WinCCOLEDBResX", new List<string>() { typeof(WinCCOLEDBProviderData).FullName, typeof(WinCCOLEDBProviderConnectionData).FullName, typeof(WinCCOLEDBSettingsData).FullName } },
                    {"NewLink_ComboBoxItem_OPCUAResX", new List<string>() { typeof(OPCUAProviderData).FullName, typeof(OPCUAProviderConnectionData).FullName, typeof(OPCUASettingsData).FullName } }
                };

            // Uses the same eight keys as the provider table, so every provider key also has an
            // icon.
            s_ProviderIconList = new Dictionary<string, Icon>()
                {
                    {"NewLink_ComboBoxItem_DatabaseResX", Resources.ICO_DB},
                    {"COM_DyDatabaseResX", Resources.ICO_DyDB},
                    {"COM_OPCDataAccessResX", Resources.ICO_OPC_DA},
                    {"NewLink_ComboBoxItem_OPCXMLResX", Resources.ICO_OPC_XML},
                    {"NewLink_ComboBoxItem_SendReceiveResX", Resources.ICO_SR},
                    {"NewLink_ComboBoxItem_WinCCUserArchiveResX", Resources.ICO_WinCC_UA},
                    {"NewLink_ComboBoxItem_WinCCOLEDBResX", Resources.ICO_WinCC_OLEDB},
                    {"NewLink_ComboBoxItem_OPCUAResX", Resources.ICO_OPC_UA}
                };

            // Uses the same eleven keys as the consumer table. The consumer side has four keys the
            // provider side lacks, and it lacks the WinCCOLEDB key.
            s_ConsumerIconList = new Dictionary<string, Icon>()
                {
                    {"NewLink_ComboBoxItem_DatabaseResX", Resources.ICO_DB},
                    {"COM_DyDatabaseResX", Resources.ICO_DyDB},
                    {"COM_OPCDataAccessResX", Resources.ICO_OPC_DA},
                    {"NewLink_ComboBoxItem_OPCXMLResX", Resources.ICO_OPC_XML},
                    {"NewLink_ComboBoxItem_SendReceiveResX", Resources.ICO_SR},
                    {"NewLink_ComboBoxItem_WinCCUserArchiveResX", Resources.ICO_WinCC_UA},
                    {"COM_CSVTxtResX", Resources.ICO_TextFile},
                    {"NewLink_ComboBoxItem_ExcelResX", Resources.ICO_Excel},
                    {"COM_IDBOPCServerResX", Resources.ICO_OPCServer},
                    {"ComFreeTextEditorResx", Resources.ICO_FreeTextEditor},
                    {"NewLink_ComboBoxItem_OPCUAResX", Resources.ICO_OPC_UA}
                };

            // Each consumer key maps to two type full names: consumer data, then consumer
            // connection data.
            s_ConsumerList = new Dictionary<string, List<string>>()
                {
                    {"NewLink_ComboBoxItem_DatabaseResX", new List<string>() { typeof(DatabaseConsumerData).FullName, typeof(DatabaseConsumerConnectionData).FullName } },
                    {"COM_DyDatabaseResX", new List<string>() { typeof(DyDatabaseConsumerData).FullName, typeof(DyDatabaseConsumerConnectionData).FullName } },
                    {"COM_OPCDataAccessResX", new List<string>() { typeof(OPCDAConsumerData).FullName, typeof(OPCDAConsumerConnectionData).FullName } },
                    {"NewLink_ComboBoxItem_OPCXMLResX", new List<string>() { typeof(OPCXMLConsumerData).FullName, typeof(OPCXMLConsumerConnectionData).FullName } },
                    {"NewLink_ComboBoxItem_SendReceiveResX", new List<string>() { typeof(SendReceiveConsumerData).FullName, typeof(SendReceiveConsumerConnectionData).FullName } },
                    {"NewLink_ComboBoxItem_WinCCUserArchiveResX", new List<string>() { typeof(WinCCUAConsumerData).FullName, typeof(WinccUAConsumerConnectionData).FullName } },
                    {"COM_CSVTxtResX", new List<string>() { typeof(CSVConsumerData).FullName, typeof(CSVConsumerConnectionData).FullName } },
                    {"NewLink_ComboBoxItem_ExcelResX", new List<string>() { typeof(ExcelConsumerData).FullName, typeof(ExcelConsumerConnectionData).FullName } },                    
                    {"COM_IDBOPCServerResX", new List<string>() { typeof(IDBOPCServerConsumerData).FullName, typeof(IDBOPCServerConsumerConnectionData).FullName } },
                    {"ComFreeTextEditorResx", new List<string>() { typeof(FreeTextEditorConsumerData).FullName, typeof(FreeTextEditorConsumerConnectionData).FullName } },
                    {"NewLink_ComboBoxItem_OPCUAResX", new List<string>() { typeof(OPCUAConsumerData).FullName, typeof(OPCUAConsumerConnectionData).FullName } }
                };
        }

        internal static Dictionary<string, List<string>> ConsumerList
        {
            // Returns the shared dictionary itself, so any change a caller makes to it is seen by
            // every instance.
            get { return NewLink.s_ConsumerList; }
        }

        internal static Dictionary<string, List<string>> ProviderList
        {
            get { return NewLink.s_ProviderList; }
        }

        internal static Dictionary<string, Icon> ProviderIconList
        {
            get { return NewLink.s_ProviderIconList; }
        }

        internal static Dictionary<string, Icon> ConsumerIconList
        {
            get { return NewLink.s_ConsumerIconList; }
        }
        /// <summary>
        /// Gets or sets the CallBack method applied on OK button state change event
        /// </summary>
        public OkButtonStateChangeCallBack OkButtonStateChangeInvoke
        {
            get { return m_OkButtonStateChangeInvoke; }
            set { m_OkButtonStateChangeInvoke = value; }
        }
        #endregion Constructors

        #region Internal Properties

        internal string Link
        {
            get 
            {
                // A null value gives an empty string rather than a null one.
                if (m_Link.PropertyValue == null)
                {
                    return string.Empty;
                }

                // Surrounding whitespace is removed, so " Alpha " is returned as "Alpha".
                return m_Link.PropertyValue.ToString().Trim(); 
            }
        }

        internal List<string> Consumer
        {
            get
            {
                // Maps the selected display text back to its table key. A null or unmatched
                // selection gives an empty key, which is not in the table, so an empty list is
                // returned instead of an exception.
                var consumerKey = RetrieveObjectList(ConsumerList.Keys.ToList(), m_Consumer.PropertyValue);
                return ConsumerList.Keys.Contains(consumerKey) ? ConsumerList[consumerKey] : new List<string>();
            }
        }

        internal List<string> Provider
        {
            get
            {
                // Same lookup as Consumer, but against the provider table, whose lists hold three
                // names instead of two.
                var providerKey = RetrieveObjectList(ProviderList.Keys.ToList(), m_Provider.PropertyValue);
                return ProviderList.Keys.Contains(providerKey) ? ProviderList[providerKey] : new List<string>();
            }
        }
        #endregion Internal Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NewLink"/> class.
        /// </summary>
        /// <param name="workingContext"></param>
        public NewLink(IWorkingContext workingContext)
        {
            // The controls must exist before CreateNewLinkFacades wraps them, and the working
            // context must be stored first because the link-name adapter is built from it.
            InitializeComponent();
            this.m_WorkingContext = workingContext;

            //Set focus to LinkNameTextBox textbox
            LinkNameTextBox.Focus();

            //Initialize the link description control and its properties.
            CreateNewLinkFacades();

            // Pre-fills the first free numbered name. The OK callback is still unset here, so any
            // check this change triggers sends nothing.
            m_Link.PropertyValue = GetLinkName(workingContext);

            // Gives the labels multi-language texts in place of the plain texts set during
            // initialization.
            UpdateUI();
        }

        #endregion Constructors

        #region Private Methods
        /// <summary>
        /// Enable and Disable the ok button depends on the link criteria.
        /// </summary>
        private void CheckOkButtonCriteria()
        {
            // With no callback assigned the check does nothing, so changes made before a caller
            // sets OkButtonStateChangeInvoke are not reported.
            if (m_OkButtonStateChangeInvoke != null)
            {
                // Enabled only when the trimmed name is non-empty and both adapters have a
                // non-null selection whose text is non-empty. For example, a name of three spaces
                // disables the button even when both selections are made.
                if (!string.IsNullOrEmpty(LinkNameTextBox.Text.Trim()) && m_Consumer != null && m_Consumer.PropertyValue != null && !string.IsNullOrEmpty(m_Consumer.PropertyValue.ToString()) && m_Provider != null && m_Provider.PropertyValue != null && !string.IsNullOrEmpty(m_Provider.PropertyValue.ToString()))
                {
                    // Ok buttom should be enabled
                    m_OkButtonStateChangeInvoke(true);
                }
                else
                {
                    // Ok bottom should be disabled
                    m_OkButtonStateChangeInvoke(false);
                }
            }
        }

        /// <summary>
        /// To update the UI controls based on the source and destination selection
        /// </summary>
        private void UpdateUI()
        {
            // The consumer and provider keys match the placeholder texts set in
            // InitializeComponent; the link name label instead starts as the literal text "Link
            // Name:".
            this.ConsumerLabel.MultiLanguageText = new MultiLanguageString("COM_ConsumerResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.ProviderLabel.MultiLanguageText = new MultiLanguageString("COM_ProviderColonResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
            this.LinkNameLabel.MultiLanguageText = new MultiLanguageString("NewLink_LinkNameLabelResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources");
        }

        /// <summary>
        /// To retrieve the selected object's key item.
        /// </summary>
        /// <param name="keyItems"></param>
        /// <param name="selectedItem"></param>
        /// <returns></returns>
        private string RetrieveObjectList(List<string> keyItems, object selectedItem)
        {
            // A null selection maps to no key.
            if (selectedItem == null)
            {
                return string.Empty;
            }

            // Keys are tried in list order and the first match wins, so two keys with the same
            // resource text would always resolve to the earlier one.
            foreach (string key in keyItems)
            {
                var resourceManager = new ResourceManager(typeof(Resources));
                // Both sides are lowercased with en-US rules and trimmed, so a selection "
                // database" matches a resource text "Database". The comparison uses the text
                // stored under the key in Resources, not the key itself.
                if (selectedItem.ToString().ToLower(CultureInfo.CreateSpecificCulture("en-US")).Trim() == resourceManager.GetString(key).ToLower(CultureInfo.CreateSpecificCulture("en-US")).Trim())
                {
                    return key;
                }
            }

            // No key matched, so the calling property falls back to an empty list.
            return string.Empty;
        }

        private void CreateNewLinkFacades()
        {
            // Convert.ToString on a string returns the same text, so each adapter receives the raw
            // resource keys in table order.
            var source = new List<string>();
            foreach (var key in s_ProviderList.Keys)
            {
                source.Add(Convert.ToString(key, CultureInfo.CreateSpecificCulture("en-US")));
            }
            this.m_Provider = new ProvidersAdapter(source);

            source = new List<string>();
            foreach (var key in s_ConsumerList.Keys)
            {
                source.Add(Convert.ToString(key, CultureInfo.CreateSpecificCulture("en-US")));
            }
            this.m_Consumer = new ConsumersAdapter(source);

            // The link-name adapter is built with the working context, which is why the
            // constructor stores it first.
            this.m_Link = new StringPropertyAdapter(this.m_WorkingContext);

            var LinkNameTextBoxFacade = new TextBoxFacade(this.LinkNameTextBox);
            var providerComboBoxFacade = new ComboBoxFacade(this.ProviderComboBox);
            var consumerComboBoxFacade = new ComboBoxFacade(this.ConsumerComboBox);
            
            // Assigning each adapter to its facade binds that control to the adapter's value.
            LinkNameTextBoxFacade.Adapter = m_Link;
            providerComboBoxFacade.Adapter = m_Provider;
            consumerComboBoxFacade.Adapter = m_Consumer;

            // Both selection adapters share one handler because either change needs the same OK
            // check; the name box is covered by its own TextChanged handler.
            this.m_Provider.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(this.ProviderConsumer_PropertyChanged);
            this.m_Consumer.PropertyChanged += new EventHandler<PropertyAdapterUpdateEventArgs>(this.ProviderConsumer_PropertyChanged);
            // One error provider instance is registered for all three input controls.
            var errorProvider = new ErrorProvider();
            ErrorProvider.RegisterErrorProvider(this.ProviderComboBox, errorProvider);
            ErrorProvider.RegisterErrorProvider(this.ConsumerComboBox, errorProvider);
            ErrorProvider.RegisterErrorProvider(this.LinkNameTextBox, errorProvider);
        }

        /// <summary>
        /// To handle the updation of Property adapters value after changing the provider and consumer's value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProviderConsumer_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            //Check OK button criteria
            this.CheckOkButtonCriteria();
        }

        /// <summary>
        /// Handles text change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkNameTextBox_TextChanged(object sender, EventArgs e)
        {
            this.CheckOkButtonCriteria();
        }

        /// <summary>
        /// Retrieve the link name.
        /// </summary>
        /// <param name="workingContext"></param>
        /// <returns></returns>
        internal static string GetLinkName(IWorkingContext workingContext)
        {
            // Without a context there is nothing to check names against, so no default name is
            // proposed.
            if (workingContext == null)
            {
                return string.Empty;
            }

            // Counts up from 1 with no upper bound and returns the first candidate that
            // DuplicateLinkCheck reports as unused. For example, if the names ending in 1 and 2
            // are taken, the one ending in 3 is returned.
            for (int count = 1; ; count++)
            {
                // Each pass starts a fresh builder from the base resource text, then appends the
                // counter formatted with en-US rules.
                StringBuilder linkName = new StringBuilder(Resources.COM_LinkResX);
                linkName.Append(count.ToString(CultureInfo.CreateSpecificCulture("en-US")));
                
                if (!ApplicationHelper.DuplicateLinkCheck(workingContext, linkName.ToString()))
                {
                    return linkName.ToString();
                }
            }
        }
        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// To clean up any resources used
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Handlers are removed only on explicit disposal; the null checks cover a construction
            // that failed before the adapters were built.
            if (disposing)
            {
                if (this.m_Provider != null)
                {
                    // Removing with a new delegate instance works because delegates compare equal
                    // by target and method.
                    this.m_Provider.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(this.ProviderConsumer_PropertyChanged);
                }
                if (this.m_Consumer != null)
                {
                    this.m_Consumer.PropertyChanged -= new EventHandler<PropertyAdapterUpdateEventArgs>(this.ProviderConsumer_PropertyChanged);
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class is disposed in both the disposing and the finalizing case.
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Component Designer generated code

        /// <summary>
        /// Creates the six child controls and lays them out in three rows, each with a
        /// right-aligned label to the left of a 402-wide input. Tab order runs name box, provider,
        /// consumer. The name box accepts at most 128 characters, and its TextChanged event is
        /// wired to the OK check here. Both combo boxes read their separator lists from this
        /// control's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NewLink));
            this.ConsumerLabel = new Label();
            this.ConsumerComboBox = new ComboBox();
            this.ProviderComboBox = new ComboBox();
            this.ProviderLabel = new Label();
            this.LinkNameLabel = new Label();
            this.LinkNameTextBox = new TextBox();
            ((ISupportInitialize)(this.LinkNameTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ConsumerLabel
            // 
            this.ConsumerLabel.LabelLines = LabelLine.Single;
            this.ConsumerLabel.Location = new Point(12, 62);
            this.ConsumerLabel.Name = "ConsumerLabel";
            this.ConsumerLabel.SchemaType = SchemaType.Default;
            this.ConsumerLabel.Size = new Size(156, 18);
            this.ConsumerLabel.Style = LabelStyle.Default;
            this.ConsumerLabel.TabIndex = 15;
            this.ConsumerLabel.Text = "COM_ConsumerResX";
            this.ConsumerLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ConsumerComboBox
            // 
            this.ConsumerComboBox.ComoBoxDropDownListWidth = ComboBoxDropDownListWidth.Auto;
            this.ConsumerComboBox.DisplayContextMenu = true;
            this.ConsumerComboBox.FormattingEnabled = true;
            this.ConsumerComboBox.ImageList = null;
            this.ConsumerComboBox.ItemHeight = 12;
            this.ConsumerComboBox.Location = new Point(174, 62);
            this.ConsumerComboBox.MaxDropDownItems = 12;
            this.ConsumerComboBox.MouseHover = false;
            this.ConsumerComboBox.MultiLanguageText = null;
            this.ConsumerComboBox.Name = "ConsumerComboBox";
            this.ConsumerComboBox.PromptText = null;
            this.ConsumerComboBox.SeparatorsList = ((List<int>)(resources.GetObject("ConsumerComboBox.SeparatorsList")));
            this.ConsumerComboBox.ShowPromptText = false;
            this.ConsumerComboBox.ShowUnitText = false;
            this.ConsumerComboBox.Size = new Size(402, 18);
            this.ConsumerComboBox.TabIndex = 2;
            this.ConsumerComboBox.UnitText = null;
            // 
            // ProviderComboBox
            // 
            this.ProviderComboBox.ComoBoxDropDownListWidth = ComboBoxDropDownListWidth.Auto;
            this.ProviderComboBox.DisplayContextMenu = true;
            this.ProviderComboBox.FormattingEnabled = true;
            this.ProviderComboBox.ImageList = null;
            this.ProviderComboBox.ItemHeight = 12;
            this.ProviderComboBox.Location = new Point(174, 36);
            this.ProviderComboBox.MaxDropDownItems = 12;
            this.ProviderComboBox.MouseHover = false;
            this.ProviderComboBox.MultiLanguageText = null;
            this.ProviderComboBox.Name = "ProviderComboBox";
            this.ProviderComboBox.PromptText = null;
            this.ProviderComboBox.SeparatorsList = ((List<int>)(resources.GetObject("ProviderComboBox.SeparatorsList")));
            this.ProviderComboBox.ShowPromptText = false;
            this.ProviderComboBox.ShowUnitText = false;
            this.ProviderComboBox.Size = new Size(402, 18);
            this.ProviderComboBox.TabIndex = 1;
            this.ProviderComboBox.UnitText = null;
            // 
            // ProviderLabel
            // 
            this.ProviderLabel.LabelLines = LabelLine.Single;
            this.ProviderLabel.Location = new Point(12, 36);
            this.ProviderLabel.Name = "ProviderLabel";
            this.ProviderLabel.SchemaType = SchemaType.Default;
            this.ProviderLabel.Size = new Size(156, 18);
            this.ProviderLabel.Style = LabelStyle.Default;
            this.ProviderLabel.TabIndex = 14;
            this.ProviderLabel.Text = "COM_ProviderColonResX";
            this.ProviderLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LinkNameLabel
            // 
            this.LinkNameLabel.Font = new Font("Siemens TIA Portal Basic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.LinkNameLabel.LabelLines = LabelLine.Single;
            this.LinkNameLabel.Location = new Point(12, 12);
            this.LinkNameLabel.Name = "LinkNameLabel";
            this.LinkNameLabel.SchemaType = SchemaType.Default;
            this.LinkNameLabel.Size = new Size(156, 18);
            this.LinkNameLabel.Style = LabelStyle.Default;
            this.LinkNameLabel.TabIndex = 10;
            this.LinkNameLabel.Text = "Link Name:";
            this.LinkNameLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // LinkNameTextBox
            // 
            this.LinkNameTextBox.Location = new Point(174, 12);
            this.LinkNameTextBox.MaxLength = 128;
            this.LinkNameTextBox.Name = "LinkNameTextBox";
            this.LinkNameTextBox.ShouldValidateValue = true;
            this.LinkNameTextBox.Size = new Size(402, 18);
            this.LinkNameTextBox.TabIndex = 0;
            this.LinkNameTextBox.Text = "";
            this.LinkNameTextBox.TextChanged += new EventHandler(this.LinkNameTextBox_TextChanged);
            // 
            // NewLink
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(204, 204, 204);
            this.Controls.Add(this.LinkNameTextBox);
            this.Controls.Add(this.ConsumerLabel);
            this.Controls.Add(this.ConsumerComboBox);
            this.Controls.Add(this.ProviderComboBox);
            this.Controls.Add(this.ProviderLabel);
            this.Controls.Add(this.LinkNameLabel);
            this.Name = "NewLink";
            this.Size = new Size(591, 92);
            ((ISupportInitialize)(this.LinkNameTextBox)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

        /// <summary>
        /// Callback delegate
        /// </summary>
        /// <param name="enableOk">boolean is used to check the ok button enabled or not</param>
        public delegate void OkButtonStateChangeCallBack(bool enableOk);
    }
}
