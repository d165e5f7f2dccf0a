using System;
using System.Collections.Generic;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.FrameApplication;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic
{
    /// <summary>
    /// This class returns the property adapter for the string property
    /// </summary>
    internal class StringPropertyAdapter : DefaultAdapter
    {
        #region DataMembers
        /// <summary>
        /// Holds the link name as entered. The setter casts directly, so assigning a non-string
        /// value throws InvalidCastException; null is accepted.
        /// </summary>
        private string m_PropertyValue;

        //Used to check the link name against the existing links
        private IWorkingContext m_WorkingContext;
        #endregion

        #region  Constructor
        /// <summary>
        /// This is the constructor for String adapter
        /// </summary>
        /// <param name="m_WorkingContext">The WorkingContext for this adapter</param>
        public StringPropertyAdapter(IWorkingContext m_WorkingContext)
            : base()
        {
            this.m_WorkingContext = m_WorkingContext;
        }
        #endregion

        #region Overriden Properties
        /// <summary>
        /// Raised when the value of the property changes
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged;

        /// <summary>
        /// Gets or sets value of the string adapter
        /// </summary>
        public override Object PropertyValue
        {
            get
            {
                return m_PropertyValue;
            }
            // Every assignment raises PropertyChanged, even when the value is unchanged.
            set
            {
                m_PropertyValue = (String)value;
                if (PropertyChanged != null)
                    PropertyChanged.Invoke(this, new PropertyAdapterUpdateEventArgs(true, false));
            }
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// This method will be called by controls to validate the value
        /// </summary>
        /// <param name="inputValue">Input Value to validate</param>
        /// <param name="typeContext">TypeContext</param>
        /// <param name="cultureInfo">CultureInfo</param>
        /// <param name="errorInfo">Error Information</param>
        /// <returns>Returns whether the property validate event is success or failure</returns>
        public override bool ValidateValue(object inputValue, ITypeDescriptorContext typeContext, CultureInfo cultureInfo, IErrorInfo errorInfo)
        {
            // The empty check trims first, so a whitespace-only name counts as empty. It also runs
            // first, so the duplicate check never receives null or blank text. The duplicate check
            // gets the untrimmed input.
            if (inputValue == null || String.IsNullOrEmpty(inputValue.ToString().Trim()))
            {
                errorInfo.ErrorState = ErrorState.Error;
                errorInfo.ErrorDescription = new MultiLanguageString("Message_LinkNameEmptyResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources").ToString();
                return false;
            }
            if (ApplicationHelper.DuplicateLinkCheck(m_WorkingContext, inputValue.ToString()))
            {
                errorInfo.ErrorState = ErrorState.Error;
                errorInfo.ErrorDescription = new MultiLanguageString("Message_LinkNameErrorResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources").ToString();
                return false;
            }
            // Reaching this point means the name is non-blank and not found among the existing
            // links.
            errorInfo.ErrorState = ErrorState.Success;
            return true;
        }
        #endregion
    }
    #region Type Converters
    /// <summary>
    /// Consumers type converter
    /// </summary>
    internal class ConsumersTypeConverter : TypeConverter
    {
        #region DataMembers
        /// <summary>
        /// Holds resource keys, not display text. GetStandardValues turns each key into text from
        /// the Common resources at call time, so the list follows the current UI culture.
        /// </summary>
        List<string> m_ConsumerResources;
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ConsumerList">List of consumer Resource paths.</param>
        public ConsumersTypeConverter(List<string> ConsumerList)
        {
            m_ConsumerResources = ConsumerList;
        }

        /// <summary>
        /// Returns whether Standard values are supported
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns Standard values only which are supported by converter.
        /// </summary>
        /// <param name="context">Type description context</param>
        /// <returns>Standard valid values.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive: only the listed entries can be chosen, and free text is not accepted.
            return true;
        }

        /// <summary>
        /// Provides standard values
        /// </summary>
        /// <param name="context">Type description context</param>
        /// <returns>Standard valid values.</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<String> consumerList = new List<string>();
            foreach (string s in m_ConsumerResources)
            {
                // The output keeps the key order. A key missing from the resources yields a null
                // entry.
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Siemens.Welrator.Hmi.WinCCIDB.Common.Resources));
                consumerList.Add(rm.GetString(s));
            }
            TypeConverter.StandardValuesCollection converter = new StandardValuesCollection(consumerList);
            return converter;
        }
    };
    /// <summary>
    /// Providers type converter
    /// </summary>
    internal class ProvidersTypeConverter : TypeConverter
    {
        #region DataMembers
        /// <summary>
        /// Resource keys, resolved the same way as in ConsumersTypeConverter.
        /// </summary>
        List<string> m_ProviderResources;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ProviderList">List of providers</param>
        public ProvidersTypeConverter(List<string> ProviderList)
        {
            m_ProviderResources = ProviderList;
        }

        /// <summary>
        /// Returns whether Standard values are supported
        /// </summary>
        /// <param name="context">Type description context</param>
        /// <returns></returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Returns Standard values only which are supported by converter.
        /// </summary>
        /// <param name="context">Type description context</param>
        /// <returns>Standard valid values.</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Provides standard values
        /// </summary>
        /// <param name="context">Type description context</param>
        /// <returns>Standard valid values.</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            List<String> providerList = new List<string>();
            foreach (string s in m_ProviderResources)
            {
                System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(Siemens.Welrator.Hmi.WinCCIDB.Common.Resources));
                // The output keeps the key order. A key missing from the resources yields a null
                // entry.
                providerList.Add(rm.GetString(s));
            }
            TypeConverter.StandardValuesCollection converter = new StandardValuesCollection(providerList);
            return converter;
        }
    };
    #endregion
}
