// Stand-in for the host framework (Siemens.Automation.Basics*): working context, DLC manager, multi-language strings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Siemens.Automation.Basics
{
    /// <summary>Loads the host's services (DLCs) by their id.</summary>
    public class DlcManager
    {
        private readonly Dictionary<string, Func<object>> m_Factories = new Dictionary<string, Func<object>>();
        private readonly Dictionary<string, object> m_Instances = new Dictionary<string, object>();

        public void Register(string dlcId, object instance) { m_Instances[dlcId] = instance; }

        public void Register(string dlcId, Func<object> factory) { m_Factories[dlcId] = factory; }

        public object Load(string dlcId) { return Load(dlcId, true); }

        public object Load(string dlcId, bool shared)
        {
            object instance;
            if (m_Instances.TryGetValue(dlcId, out instance))
                return instance;
            Func<object> factory;
            if (!m_Factories.TryGetValue(dlcId, out factory))
                return null;
            instance = factory();
            if (shared)
                m_Instances[dlcId] = instance;
            return instance;
        }
    }

    public interface IWorkingContext
    {
        DlcManager DlcManager { get; }
    }

    public class WorkingContext : IWorkingContext
    {
        private readonly DlcManager m_DlcManager = new DlcManager();
        public DlcManager DlcManager { get { return m_DlcManager; } }
    }

    /// <summary>A text that is looked up by key in a resource assembly, or a fixed text.</summary>
    public class MultiLanguageString
    {
        private readonly string m_Text;
        private readonly string m_Key;
        private readonly string m_AssemblyName;
        private readonly string m_BaseName;

        public MultiLanguageString(string text) { m_Text = text; }

        public MultiLanguageString(string key, string assemblyName, string baseName)
        {
            m_Key = key;
            m_AssemblyName = assemblyName;
            m_BaseName = baseName;
        }

        public static implicit operator MultiLanguageString(string text) { return new MultiLanguageString(text); }

        public string ToString(CultureInfo culture)
        {
            if (m_Key == null)
                return m_Text;
            Assembly assembly = Assembly.Load(m_AssemblyName);
            string text = new ResourceManager(m_BaseName, assembly).GetString(m_Key, culture);
            return text ?? m_Key;
        }

        public override string ToString() { return ToString(CultureInfo.CurrentUICulture); }
    }

    /// <summary>Named arguments of a command.</summary>
    public class NameObjectCollection : Dictionary<string, object>
    {
        public NameObjectCollection() { }
        public NameObjectCollection(int capacity) : base(capacity) { }

        public new object this[string name]
        {
            get { object value; return TryGetValue(name, out value) ? value : null; }
            set { base[name] = value; }
        }

        public new void Add(string name, object value) { base[name] = value; }
    }

    [Serializable]
    public class AutomationException : Exception
    {
        public AutomationException(string message) : base(message) { }
    }
}

namespace Siemens.Automation.Basics.Browsing
{
    public interface IBrowsable
    {
        object GetService(Type serviceType);
    }
}
