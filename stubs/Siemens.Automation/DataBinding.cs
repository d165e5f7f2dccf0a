// Stand-in for the host framework (Siemens.Automation.Basics.DataBinding): property adapters and containers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Siemens.Automation.Basics.DataBinding
{
    public class PropertyAdapterUpdateEventArgs : EventArgs
    {
        public PropertyAdapterUpdateEventArgs(bool valueChanged, bool stateChanged)
        {
            ValueChanged = valueChanged;
            StateChanged = stateChanged;
        }

        public bool ValueChanged { get; private set; }
        public bool StateChanged { get; private set; }
    }

    public interface IPropertyAdapter
    {
        object PropertyValue { get; set; }
        bool ReadOnly { get; }
        event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged;
    }

    public interface IPropertyContainer
    {
        IPropertyAdapter this[string name] { get; }
        IEnumerable<string> Properties { get; }
    }

    /// <summary>Business logic that takes over one property of a container (the adapter's PropertyName).</summary>
    public interface IPropertyContainerForwarder
    {
        string PropertyName { get; }
        IPropertyAdapter Forward(IPropertyAdapter baseAdapter);
    }

    /// <summary>Business logic that adds properties to a container.</summary>
    public interface IPropertyContainerExtender
    {
        IList<string> Properties { get; }
        IPropertyAdapter this[string name] { get; }
    }

    public interface IPropertyValidateValue
    {
        bool ValidateValue(object inputValue, ITypeDescriptorContext typeContext, CultureInfo cultureInfo, IErrorInfo errorInfo);
    }

    public enum ErrorState { Ok, Success = Ok, Warning, Error, Fatal }

    public interface IErrorInfo
    {
        ErrorState ErrorState { get; set; }
        string ErrorDescription { get; set; }
    }

    public class ErrorInfo : IErrorInfo
    {
        public ErrorState ErrorState { get; set; }
        public string ErrorDescription { get; set; }
    }

    /// <summary>
    /// Base of the adapters: keeps a value of its own.
    /// </summary>
    public class DefaultAdapter : IPropertyAdapter, IPropertyValidateValue
    {
        private object m_Value;
        private EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        public DefaultAdapter() { }

        public virtual string PropertyName { get; set; }

        public virtual event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add { m_PropertyChanged += value; }
            remove { m_PropertyChanged -= value; }
        }

        public virtual object PropertyValue
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                if (m_PropertyChanged != null)
                    m_PropertyChanged(this, new PropertyAdapterUpdateEventArgs(true, false));
            }
        }

        public virtual bool Enable { get { return true; } }

        public virtual bool ReadOnly { get { return false; } }

        public virtual TypeConverter TypeConverter { get { return null; } }

        public virtual object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }

        public virtual bool ValidateValue(object inputValue, ITypeDescriptorContext typeContext, CultureInfo cultureInfo, IErrorInfo errorInfo)
        {
            if (errorInfo != null)
                errorInfo.ErrorState = ErrorState.Ok;
            return true;
        }
    }

    /// <summary>Reads and writes one property of an object through reflection.</summary>
    public class ReflectionAdapter : DefaultAdapter
    {
        private readonly object m_Target;
        private readonly System.Reflection.PropertyInfo m_Property;
        private readonly bool m_ReadOnly;

        public ReflectionAdapter(object target, System.Reflection.PropertyInfo property, string name, bool readOnly)
        {
            m_Target = target;
            m_Property = property;
            m_ReadOnly = readOnly || !property.CanWrite;
            PropertyName = name;
        }

        public override object PropertyValue
        {
            get { return m_Property.GetValue(m_Target, null); }
            set
            {
                if (m_ReadOnly)
                    return;
                Type type = m_Property.PropertyType;
                if (value != null && !type.IsInstanceOfType(value))
                    value = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                m_Property.SetValue(m_Target, value, null);
            }
        }

        public override bool ReadOnly { get { return m_ReadOnly; } }

        public override TypeConverter TypeConverter { get { return TypeDescriptor.GetConverter(m_Property.PropertyType); } }

        /// <summary>Raised by the owner when the value changed by any way.</summary>
        public void RaiseChanged()
        {
            OnChanged(new PropertyAdapterUpdateEventArgs(true, false));
        }

        private EventHandler<PropertyAdapterUpdateEventArgs> m_Changed;

        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add { m_Changed += value; }
            remove { m_Changed -= value; }
        }

        private void OnChanged(PropertyAdapterUpdateEventArgs e)
        {
            if (m_Changed != null)
                m_Changed(this, e);
        }
    }
}
