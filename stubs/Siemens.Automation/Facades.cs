// Stand-in for the host framework's data binding of controls (Siemens.Automation.UI.Controls facades and view adapter).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics.DataBinding;

namespace Siemens.Automation.UI.Controls
{
    /// <summary>Binds one control to one property adapter, both ways.</summary>
    public abstract class Facade : IDisposable
    {
        private IPropertyAdapter m_Adapter;
        private bool m_Updating;

        protected Facade(Control control) { Control = control; }

        public Control Control { get; private set; }

        public IPropertyAdapter Adapter
        {
            get { return m_Adapter; }
            set
            {
                if (m_Adapter != null)
                    m_Adapter.PropertyChanged -= Adapter_PropertyChanged;
                m_Adapter = value;
                if (m_Adapter != null)
                {
                    m_Adapter.PropertyChanged += Adapter_PropertyChanged;
                    Refresh();
                }
            }
        }

        private void Adapter_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e) { Refresh(); }

        /// <summary>Shows the adapter's value and state on the control.</summary>
        protected void Refresh()
        {
            if (m_Updating || m_Adapter == null)
                return;
            m_Updating = true;
            try
            {
                DefaultAdapter adapter = m_Adapter as DefaultAdapter;
                Control.Enabled = (adapter == null || adapter.Enable) && !m_Adapter.ReadOnly;
                Show(m_Adapter.PropertyValue);
            }
            finally
            {
                m_Updating = false;
            }
        }

        protected abstract void Show(object value);

        /// <summary>Validates a value the user gave and shows the error, if any, on the control.</summary>
        protected bool Validate(object value)
        {
            if (m_Adapter == null || m_Adapter.ReadOnly)
                return true;
            IErrorInfo errorInfo = new ErrorInfo();
            IPropertyValidateValue validator = m_Adapter as IPropertyValidateValue;
            bool valid = validator == null || validator.ValidateValue(value, null, CultureInfo.CurrentCulture, errorInfo);
            ErrorProvider provider = ErrorProvider.For(Control);
            if (provider != null)
                provider.SetError(Control, valid ? string.Empty : errorInfo.ErrorDescription);
            return valid;
        }

        /// <summary>Writes a value the user gave to the adapter when it is valid.</summary>
        protected void Write(object value)
        {
            if (m_Updating || m_Adapter == null || m_Adapter.ReadOnly || !Validate(value))
                return;
            m_Updating = true;
            try
            {
                m_Adapter.PropertyValue = value;
            }
            finally
            {
                m_Updating = false;
            }
            Refresh();
        }

        public virtual void Dispose() { Adapter = null; }
    }

    public class TextBoxFacade : Facade
    {
        public TextBoxFacade(System.Windows.Forms.TextBox textBox) : base(textBox)
        {
            textBox.TextChanged += (s, e) => Write(textBox.Text);
            textBox.Validating += (s, e) => e.Cancel = !Validate(textBox.Text);
        }

        protected override void Show(object value)
        {
            string text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            if (Control.Text != text)
                Control.Text = text;
        }
    }

    public class ComboBoxFacade : Facade
    {
        private readonly System.Windows.Forms.ComboBox m_ComboBox;

        public ComboBoxFacade(System.Windows.Forms.ComboBox comboBox) : base(comboBox)
        {
            m_ComboBox = comboBox;
            comboBox.SelectedIndexChanged += (s, e) => { if (comboBox.SelectedItem != null) Write(comboBox.SelectedItem.ToString()); };
        }

        protected override void Show(object value)
        {
            DefaultAdapter adapter = Adapter as DefaultAdapter;
            TypeConverter converter = adapter == null ? null : adapter.TypeConverter;
            System.Collections.ICollection values = converter == null ? null : converter.GetStandardValues();
            if (values != null)
            {
                object[] items = values.Cast<object>().ToArray();
                if (!items.SequenceEqual(m_ComboBox.Items.Cast<object>()))
                {
                    m_ComboBox.Items.Clear();
                    m_ComboBox.Items.AddRange(items);
                }
            }
            m_ComboBox.SelectedIndex = value == null ? -1 : m_ComboBox.Items.IndexOf(value.ToString());
        }
    }

    public class CheckBoxFacade : Facade
    {
        public CheckBoxFacade(System.Windows.Forms.CheckBox checkBox) : base(checkBox)
        {
            checkBox.CheckedChanged += (s, e) => Write(checkBox.Checked);
        }

        protected override void Show(object value)
        {
            ((System.Windows.Forms.CheckBox)Control).Checked = value is bool && (bool)value;
        }
    }

    /// <summary>Binds a radio button to one option of a property ("key##option").</summary>
    public class RadioButtonFacade : Facade
    {
        private readonly string m_Option;

        public RadioButtonFacade(System.Windows.Forms.RadioButton radioButton, string option) : base(radioButton)
        {
            m_Option = option;
            radioButton.CheckedChanged += (s, e) => { if (radioButton.Checked) Write(m_Option); };
        }

        protected override void Show(object value)
        {
            ((System.Windows.Forms.RadioButton)Control).Checked = value != null && SameOption(value.ToString(), m_Option);
        }

        /// <summary>Two option names are the same when they are equal or name one value of an enumeration.</summary>
        private static bool SameOption(string first, string second)
        {
            if (first == second)
                return true;
            foreach (Type type in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetTypes()).Where(t => t.IsEnum))
                if (Enum.IsDefined(type, first) && Enum.IsDefined(type, second))
                    return Equals(Enum.Parse(type, first), Enum.Parse(type, second));
            return false;
        }
    }

    /// <summary>Binds the controls of a view to a property container by their Tag: "key", or "key##option" for radio buttons.</summary>
    public class ViewAdapter : IDisposable
    {
        private readonly List<Facade> m_Facades = new List<Facade>();

        public void CreateFacades(Control view, IPropertyContainer container)
        {
            foreach (Control control in view.Controls)
            {
                string tag = control.Tag as string;
                if (!string.IsNullOrEmpty(tag))
                {
                    string[] parts = tag.Split(new[] { "##" }, StringSplitOptions.None);
                    IPropertyAdapter adapter = container[parts[0]];
                    Facade facade = null;
                    if (control is System.Windows.Forms.RadioButton && parts.Length == 2)
                        facade = new RadioButtonFacade((System.Windows.Forms.RadioButton)control, parts[1]);
                    else if (control is System.Windows.Forms.CheckBox)
                        facade = new CheckBoxFacade((System.Windows.Forms.CheckBox)control);
                    else if (control is System.Windows.Forms.TextBox)
                        facade = new TextBoxFacade((System.Windows.Forms.TextBox)control);
                    if (facade != null && adapter != null)
                    {
                        facade.Adapter = adapter;
                        m_Facades.Add(facade);
                    }
                }
                CreateFacades(control, container);
            }
        }

        public void Dispose()
        {
            foreach (Facade facade in m_Facades)
                facade.Dispose();
            m_Facades.Clear();
        }
    }
}
