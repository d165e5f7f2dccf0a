/*
 * Holds a consumer choice as a string and restricts it to a list of resource keys supplied by the
 * caller. The converter built from the same list provides the choices. ValidateValue accepts input
 * only when it matches the localized text of one of the keys, ignoring case and surrounding
 * spaces.
 */
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic
{
    internal class ConsumersAdapter : DefaultAdapter 
    {
        /// <summary>
        /// Last value set; the setter also forwards it to the base adapter.
        /// </summary>
        private string m_PropertyValue;
        private ConsumersTypeConverter m_ConsumerTypes;
        private List<string> m_ConsumerList;

        /// <summary>
        /// The caller's list is kept by reference, so validation sees later changes to it.
        /// </summary>
        public ConsumersAdapter(List<string> listToShow)
        {
            m_ConsumerList = listToShow;
            if (m_ConsumerTypes == null)
            { 
                m_ConsumerTypes = new ConsumersTypeConverter(m_ConsumerList);
            }
        }

        public override object PropertyValue  
        {
            get
            {
                return m_PropertyValue;
            }

            set
            {
                // A non-string value throws InvalidCastException here; null is stored as null.
                m_PropertyValue = (string)value;
                base.PropertyValue = m_PropertyValue;
            }
        }

        public override TypeConverter TypeConverter
        {
            get
            {
                if (m_ConsumerTypes == null)
                {
                    m_ConsumerTypes = new ConsumersTypeConverter(m_ConsumerList);
                }

                return m_ConsumerTypes;
            }
        }

        /// <summary>
        /// Input and each key's resource text are both lowercased with en-US and trimmed before
        /// comparing, so " Pump " matches a resource text of "pump". Null input passes without
        /// touching errorInfo. An empty list makes every non-null input fail as Fatal.
        /// </summary>
        public override bool ValidateValue(object inputValue, System.ComponentModel.ITypeDescriptorContext typeContext, CultureInfo cultureInfo, IErrorInfo errorInfo)
        {
            if (inputValue != null)
            {
                foreach (string consumer in m_ConsumerList)
                {
                    ResourceManager resourceManager = new ResourceManager(typeof(Welrator.Hmi.WinCCIDB.Common.Resources));
                    if (inputValue.ToString().ToLower(CultureInfo.CreateSpecificCulture("en-US")).Trim() == resourceManager.GetString(consumer).ToLower(CultureInfo.CreateSpecificCulture("en-US")).Trim())
                    {
                        errorInfo.ErrorState = ErrorState.Ok;
                        return true;
                    }
                }
                
                errorInfo.ErrorState = ErrorState.Fatal;
                // The error text is resolved from the resources in the en-US culture.
                errorInfo.ErrorDescription = new MultiLanguageString("Message_ConsumerComboBox_SelectionErrorResX", "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources").ToString(CultureInfo.CreateSpecificCulture("en-US"));
                return false;
            }

            return true;
        }
    }
}
