/*
 * Exposes the custom-name option as text and relays changes of that option and of the default-name
 * flag as its own change event. The value is read as the option's string and written back by
 * parsing it into CustomNameTypes. The converter offers the three pattern names. Enable follows
 * the default-name flag directly, so the option can be edited only while the name is generated.
 */
using Siemens.Automation.Basics.DataBinding;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using System;
using System.ComponentModel;
using System.Linq;

namespace Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic
{
    internal class CustomNameAdapter : DefaultAdapter
    {
        private IPropertyAdapter m_CustomNameOptions;
        private IPropertyAdapter m_DefaultNameAdap;
        /// <summary>
        /// Private delegate behind the public PropertyChanged event, raised by
        /// DefaultNameAdap_PropertyChanged.
        /// </summary>
        private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        public CustomNameAdapter(IPropertyAdapter customNameOptions , IPropertyAdapter defaultNameAdap)
        {
            m_CustomNameOptions = customNameOptions;
            m_DefaultNameAdap = defaultNameAdap;
        }

        /// <summary>
        /// Leaves m_DefaultNameAdap null, so Enable returns true and only option changes are
        /// relayed.
        /// </summary>
        public CustomNameAdapter(IPropertyAdapter customNamesAdap)
        {
            m_CustomNameOptions = customNamesAdap;
        }
        /// <summary>
        /// Removing before adding the relay handler keeps at most one subscription per source,
        /// however many listeners are added. Remove detaches the sources only once the last
        /// listener is gone.
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                if (m_PropertyChanged == null ||
                    m_PropertyChanged.GetInvocationList() == null ||
                    !m_PropertyChanged.GetInvocationList().Contains(value))
                {
                    this.m_PropertyChanged += value;
                }

                if (this.m_DefaultNameAdap != null)
                {
                    this.m_DefaultNameAdap.PropertyChanged -= this.DefaultNameAdap_PropertyChanged;
                    this.m_DefaultNameAdap.PropertyChanged += this.DefaultNameAdap_PropertyChanged;
                }

                if (this.m_CustomNameOptions != null)
                {
                    this.m_CustomNameOptions.PropertyChanged -= this.DefaultNameAdap_PropertyChanged;
                    this.m_CustomNameOptions.PropertyChanged += this.DefaultNameAdap_PropertyChanged;
                }
            }

            remove
            {
                if (m_PropertyChanged != null)
                {
                    this.m_PropertyChanged -= value;
                }

                if (m_PropertyChanged == null && m_CustomNameOptions != null)
                {
                    this.m_CustomNameOptions.PropertyChanged -= this.DefaultNameAdap_PropertyChanged;
                }

                if (m_PropertyChanged == null && this.m_DefaultNameAdap != null)
                {
                    this.m_DefaultNameAdap.PropertyChanged -= this.DefaultNameAdap_PropertyChanged;
                }
            }
        }

        public override object PropertyValue
        {
            get
            {
                if (this.m_CustomNameOptions != null)
                {
                    // Returns the option as text, for example "ProviderToConsumer", which matches
                    // one of the converter's names.
                    return this.m_CustomNameOptions.PropertyValue.ToString();
                }
                return String.Empty;
            }

            set
            {
                if (value != null && m_CustomNameOptions != null)
                {
                    // Enum.Parse accepts a CustomNameTypes name or a number; any other text throws
                    // ArgumentException.
                    this.m_CustomNameOptions.PropertyValue = Enum.Parse(typeof(CustomNameTypes), value.ToString());
                }
            }
        }

        /// <summary>
        /// True when the default-name flag is true, which is the reverse of
        /// ConnectionNameAdapter.Enable. A missing flag adapter, or a value that cannot be
        /// converted to a boolean, also gives true.
        /// </summary>
        public override bool Enable
        {
            get
            {
                try
                {
                    if (this.m_DefaultNameAdap != null)
                    {
                        return Convert.ToBoolean(m_DefaultNameAdap.PropertyValue, CommonConstants.FormatProviderCultureInfo);
                    }
                    else
                    {
                        return true;
                    }
                }
                catch (FormatException)
                {
                    return true;
                }
                catch (InvalidCastException)
                {
                    return true;
                }
            }
        }

        public override TypeConverter TypeConverter
        {
            get
            {
                return new OptionsTypeConverter(new string[] { CustomNameTypes.Provider.ToString(), CustomNameTypes.Consumer.ToString(), CustomNameTypes.ProviderToConsumer.ToString() });
            }
        }

        /// <summary>
        /// Both sources come here; the incoming args are not passed on, and fresh args are raised
        /// instead.
        /// </summary>
        private void DefaultNameAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            this.m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }
    }
}
