// Stand-in for the host framework's object frame (Siemens.Automation.ObjectFrame*): core objects, links, attribute sets,
// property containers, transactions, meta types and business logic. A model type derives from CoreObject, implements its
// attribute-set interfaces with Get/Set (GetLink/SetLink for a property a relation holds), and names its read-only properties,
// business logic and containment link by attributes; a property with a DisplayName is found under that name too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame.BusinessLogic;
using Siemens.Automation.ObjectFrame.Events;
using Siemens.Automation.ObjectFrame.Meta;

namespace Siemens.Automation.ObjectFrame
{
    [Flags]
    public enum GetLinkedObjectsFlags
    {
        _ContainmentOrLink = 1, ReadOnly = 2, LoadRecursive = 4, LoadData = 8, One = 16, Sybords = 32, Checkouted = 64, ParentId = 128,
        LinkName = 256, LoadWriteable = 512, ObjectFrameDataOnly = 1024, AutoCreate = 2048, NoWarnings = 4096, DefaultWithoutCopies = 8192,
        Warn_if_multiple_objects = 16384, Ignore_if_object_not_found = 32768
    }

    public interface ICoreAttributes
    {
        string Name { get; set; }
    }

    public interface ICoreObjectCollection : IEnumerable<ICoreObject>, ICollection
    {
        new int Count { get; }
        ICoreObject this[int index] { get; }
        ICoreObject GetAt(int index);
        int IndexOf(ICoreObject item);
        bool Contains(ICoreObject item);
    }

    public class CoreObjectCollection : List<ICoreObject>, ICoreObjectCollection
    {
        public CoreObjectCollection() { }
        public CoreObjectCollection(IEnumerable<ICoreObject> items) : base(items) { }
        public ICoreObject GetAt(int index) { return this[index]; }
    }

    public interface ICoreObject
    {
        object GetAttributeSet(Type attributeSetType);
        object GetAttributeSet(Type attributeSetType, bool create);
        ICoreObjectCollection GetLinkedObjects(string linkName, GetLinkedObjectsFlags flags);
        ICoreObject GetLinkedObject(string linkName, GetLinkedObjectsFlags flags);
        ICoreObject GetParent();
        IObjectTypeInfo GetObjectType();
        void AddLink(string linkName, ICoreObject target);
        ICorePersistence Persistence { get; }
        CoreContext Context { get; }
    }

    /// <summary>Names the properties ("interface full name.property") that a model type shows read-only.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public sealed class ReadOnlyPropertiesAttribute : Attribute
    {
        public ReadOnlyPropertiesAttribute(params string[] keys) { Keys = keys; }
        public string[] Keys { get; private set; }
    }

    /// <summary>Names the link under which a new instance is put into the parent it is created in.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ContainmentLinkAttribute : Attribute
    {
        public ContainmentLinkAttribute(string linkName) { LinkName = linkName; }
        public string LinkName { get; private set; }
    }

    /// <summary>Identifies a model type.</summary>
    public sealed class TypeId
    {
        private TypeId(Type type) { Type = type; }
        public Type Type { get; private set; }
        public static TypeId Of<T>() where T : CoreObject { return new TypeId(typeof(T)); }
    }

    public class Transaction
    {
        private readonly CoreContext m_Context;
        private readonly List<Action> m_Undo = new List<Action>();

        internal Transaction(CoreContext context) { m_Context = context; }

        internal void Record(Action undo) { m_Undo.Add(undo); }

        public void Commit() { m_Context.EndTransaction(this); }

        public void Abort()
        {
            m_Context.EndTransaction(this);
            for (int i = m_Undo.Count - 1; i >= 0; i--)
                m_Undo[i]();
        }
    }

    public interface ICorePersistence
    {
        Transaction BeginTransaction();
    }

    public enum CopyStrategy { StandardCopy, ClearRelations }

    public interface ICopyParams
    {
        void Add(ICoreObject source, string[] linkNames);
        CopyStrategy PreferredCopyStrategy { get; set; }
    }

    /// <summary>Copies objects under a target object, each under the link name given with it.</summary>
    public class CopyParams : ICopyParams
    {
        public CopyParams(ICoreObject target) { Target = target; }
        public ICoreObject Target { get; private set; }
        public CopyStrategy PreferredCopyStrategy { get; set; }
        internal List<KeyValuePair<ICoreObject, string[]>> Sources = new List<KeyValuePair<ICoreObject, string[]>>();
        public void Add(ICoreObject source, string[] linkNames) { Sources.Add(new KeyValuePair<ICoreObject, string[]>(source, linkNames)); }
    }

    public interface IDlc { }

    public class AbstractDlc : IDlc { }

    /// <summary>The object store of a project: meta types, instances, copies and transactions.</summary>
    public class CoreContext : ICorePersistence
    {
        private readonly Stack<Transaction> m_Transactions = new Stack<Transaction>();

        public CoreContext()
        {
            Meta = new MetaTypes();
            EnvironmentRootObject = new CoreDataContainer();
            ((CoreObject)EnvironmentRootObject).Attach(this, null);
        }

        public MetaTypes Meta { get; private set; }

        /// <summary>The root object of the project.</summary>
        public ICoreObject EnvironmentRootObject { get; private set; }

        public ICoreObject CreateInstance(IObjectTypeInfo type) { return CreateInstance(type, null); }

        /// <summary>Creates an object of a type, named after the type, and links it into its parent when the type says so.</summary>
        public ICoreObject CreateInstance(IObjectTypeInfo type, ICoreObject parent)
        {
            if (type == null)
                return null;
            CoreObject instance = (CoreObject)Activator.CreateInstance(((ObjectTypeInfo)type).Type);
            instance.Attach(this, parent as CoreObject);
            instance.Name = type.Name;
            ContainmentLinkAttribute containment = (ContainmentLinkAttribute)Attribute.GetCustomAttribute(instance.GetType(), typeof(ContainmentLinkAttribute));
            if (containment != null && parent != null)
                parent.AddLink(containment.LinkName, instance);
            return instance;
        }

        public ICoreObject[] CopyObjects(ICopyParams copyParams)
        {
            CopyParams copy = (CopyParams)copyParams;
            List<ICoreObject> copies = new List<ICoreObject>();
            foreach (KeyValuePair<ICoreObject, string[]> source in copy.Sources)
            {
                CoreObject duplicate = ((CoreObject)source.Key).Duplicate(this, copy.PreferredCopyStrategy == CopyStrategy.ClearRelations);
                foreach (string linkName in source.Value)
                    copy.Target.AddLink(linkName, duplicate);
                copies.Add(duplicate);
            }
            return copies.ToArray();
        }

        public Transaction BeginTransaction()
        {
            Transaction transaction = new Transaction(this);
            m_Transactions.Push(transaction);
            return transaction;
        }

        internal void EndTransaction(Transaction transaction)
        {
            if (m_Transactions.Count > 0 && m_Transactions.Peek() == transaction)
                m_Transactions.Pop();
        }

        /// <summary>True once an object was created, deleted, linked or written; saving or opening the project clears it.</summary>
        public bool IsModified { get; set; }

        internal void Record(Action undo)
        {
            IsModified = true;
            if (m_Transactions.Count > 0)
                m_Transactions.Peek().Record(undo);
        }
    }

    /// <summary>Finds model types by TypeId or full name.</summary>
    public class MetaTypes
    {
        public IObjectTypeInfo GetObjectType(TypeId typeId) { return typeId == null ? null : new ObjectTypeInfo(typeId.Type); }

        public IObjectTypeInfo GetObjectType(string fullName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(fullName, false);
                if (type != null && typeof(CoreObject).IsAssignableFrom(type))
                    return new ObjectTypeInfo(type);
            }
            return null;
        }
    }

    /// <summary>Base of every object of the object frame; the model types derive from it.</summary>
    public class CoreObject : ICoreObject, ICoreAttributes, ICoreObjectEvents, IBusinessLogicConnector, IBrowsable, IServiceProvider
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly List<KeyValuePair<string, ICoreObject>> m_Links = new List<KeyValuePair<string, ICoreObject>>();
        private CoreObject m_Parent;
        private CoreContext m_Context;
        private CorePropertyContainer m_Container;

        public event CoreObjectEventHandler LinkCreatedEvent;
        public event CoreObjectEventHandler LinkDeletedEvent;

        public string Name { get { return Get<string>() ?? string.Empty; } set { Set(value); } }

        public CoreContext Context { get { return m_Context; } }

        public ICorePersistence Persistence { get { return m_Context; } }

        internal void Attach(CoreContext context, CoreObject parent)
        {
            m_Context = context;
            m_Parent = parent;
        }

        /// <summary>Value of a property of an attribute set, by property name.</summary>
        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return m_Values.TryGetValue(name, out value) && value is T ? (T)value : default(T);
        }

        /// <summary>Sets a property of an attribute set and tells the adapters bound to it.</summary>
        protected void Set(object value, [CallerMemberName] string name = null)
        {
            object old;
            bool had = m_Values.TryGetValue(name, out old);
            if (had && Equals(old, value))
                return;
            m_Values[name] = value;
            if (m_Context != null)
                m_Context.Record(() => { if (had) m_Values[name] = old; else m_Values.Remove(name); Changed(name); });
            Changed(name);
        }

        /// <summary>Value of a property that a relation holds: the object linked under the link name.</summary>
        protected ICoreObject GetLink(string linkName)
        {
            return GetLinkedObject(linkName, GetLinkedObjectsFlags._ContainmentOrLink);
        }

        /// <summary>Sets a property that a relation holds: the value becomes the one object linked under the link name.</summary>
        protected void SetLink(string linkName, ICoreObject value, [CallerMemberName] string name = null)
        {
            ICoreObject old = GetLink(linkName);
            if (old == value)
                return;
            if (old != null)
                RemoveLink(old);
            if (value != null)
                AddLink(linkName, value);
            Changed(name);
        }

        private void Changed(string name)
        {
            if (m_Container != null)
                m_Container.Changed(name);
        }

        /// <summary>The stored property values, by property name.</summary>
        public IDictionary<string, object> Values { get { return m_Values; } }

        /// <summary>The links of this object, in the order they were made.</summary>
        public IList<KeyValuePair<string, ICoreObject>> Links { get { return m_Links.AsReadOnly(); } }

        public object GetAttributeSet(Type attributeSetType) { return GetAttributeSet(attributeSetType, false); }

        public object GetAttributeSet(Type attributeSetType, bool create)
        {
            return attributeSetType.IsInterface && attributeSetType.IsInstanceOfType(this) ? this : null;
        }

        public ICoreObjectCollection GetLinkedObjects(string linkName, GetLinkedObjectsFlags flags)
        {
            return new CoreObjectCollection(m_Links.Where(l => l.Key == linkName).Select(l => l.Value));
        }

        public ICoreObject GetLinkedObject(string linkName, GetLinkedObjectsFlags flags)
        {
            return m_Links.Where(l => l.Key == linkName).Select(l => l.Value).FirstOrDefault();
        }

        public ICoreObject GetParent() { return m_Parent; }

        public IObjectTypeInfo GetObjectType() { return new ObjectTypeInfo(GetType()); }

        public void AddLink(string linkName, ICoreObject target)
        {
            KeyValuePair<string, ICoreObject> link = new KeyValuePair<string, ICoreObject>(linkName, target);
            CoreObject child = (CoreObject)target;
            CoreObject oldParent = child.m_Parent;
            m_Links.Add(link);
            if (oldParent == null)
                child.m_Parent = this;
            if (m_Context != null)
                m_Context.Record(() => { m_Links.Remove(link); child.m_Parent = oldParent; });
            if (LinkCreatedEvent != null)
                LinkCreatedEvent(this, new CoreObjectEventArgs(target));
        }

        internal void Restore(string linkName, ICoreObject target) { m_Links.Add(new KeyValuePair<string, ICoreObject>(linkName, target)); }

        /// <summary>Removes a linked object from this object.</summary>
        public void RemoveLink(ICoreObject target)
        {
            int index = m_Links.FindIndex(l => l.Value == target);
            if (index < 0)
                return;
            KeyValuePair<string, ICoreObject> link = m_Links[index];
            m_Links.RemoveAt(index);
            if (m_Context != null)
                m_Context.Record(() => m_Links.Insert(index, link));
            if (LinkDeletedEvent != null)
                LinkDeletedEvent(this, new CoreObjectEventArgs(target));
        }

        /// <summary>Deletes this object: its parent drops the link to it.</summary>
        public void Delete()
        {
            if (m_Parent != null)
                m_Parent.RemoveLink(this);
        }

        /// <summary>A copy of this object; a standard copy also copies the objects this one contains, under the same links.</summary>
        internal CoreObject Duplicate(CoreContext context, bool clearRelations)
        {
            CoreObject copy = (CoreObject)Activator.CreateInstance(GetType());
            copy.Attach(context, null);
            foreach (KeyValuePair<string, object> value in m_Values)
                copy.m_Values[value.Key] = clearRelations && value.Value is ICoreObject ? null : value.Value;
            if (!clearRelations)
                foreach (KeyValuePair<string, ICoreObject> link in m_Links.Where(l => ((CoreObject)l.Value).m_Parent == this).ToList())
                    copy.AddLink(link.Key, ((CoreObject)link.Value).Duplicate(context, false));
            return copy;
        }

        public void SetBusinessLogic(int serviceCookie, IBusinessLogicObject logic)
        {
            RetrieveContainer().Add(logic.Logic);
        }

        private CorePropertyContainer RetrieveContainer()
        {
            if (m_Container == null)
            {
                m_Container = new CorePropertyContainer(this);
                int cookie = 0;
                foreach (BusinessLogicAttribute attribute in GetType().GetCustomAttributes(typeof(BusinessLogicAttribute), true))
                    foreach (Type factory in attribute.Factories)
                        ((IBusinessLogicObjectFactory)Activator.CreateInstance(factory)).CreateBusinessLogicObject(this, ++cookie);
            }
            return m_Container;
        }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(IPropertyContainer))
                return RetrieveContainer();
            return serviceType.IsInstanceOfType(this) ? this : null;
        }
    }

    /// <summary>The root object of a project.</summary>
    public class CoreDataContainer : CoreObject { }

    /// <summary>The properties of every attribute set of a core object, plus those its business logic adds or takes over.</summary>
    internal class CorePropertyContainer : IPropertyContainer
    {
        private readonly Dictionary<string, ReflectionAdapter> m_Attributes = new Dictionary<string, ReflectionAdapter>();
        private readonly Dictionary<string, IPropertyAdapter> m_Adapters = new Dictionary<string, IPropertyAdapter>();
        private readonly List<string> m_Keys = new List<string>();

        public CorePropertyContainer(CoreObject owner)
        {
            HashSet<string> readOnly = new HashSet<string>(owner.GetType().GetCustomAttributes(typeof(ReadOnlyPropertiesAttribute), true)
                .Cast<ReadOnlyPropertiesAttribute>().SelectMany(a => a.Keys));
            foreach (Type attributeSet in owner.GetType().GetInterfaces())
            {
                if (attributeSet.Assembly == typeof(CoreObject).Assembly && attributeSet != typeof(ICoreAttributes))
                    continue;
                foreach (PropertyInfo property in attributeSet.GetProperties())
                {
                    string key = attributeSet.FullName + "." + property.Name;
                    ReflectionAdapter adapter = new ReflectionAdapter(owner, property, key, readOnly.Contains(key));
                    m_Attributes[key] = adapter;
                    m_Adapters[key] = adapter;
                    m_Keys.Add(key);
                    AddDisplayName(property, adapter);
                }
            }
            foreach (PropertyInfo property in owner.GetType().GetProperties().Where(p => p.IsDefined(typeof(DisplayNameAttribute), true)))
            {
                ReflectionAdapter adapter = new ReflectionAdapter(owner, property, owner.GetType().FullName + "." + property.Name, false);
                m_Attributes[adapter.PropertyName] = adapter;
                m_Keys.Add(AddDisplayName(property, adapter));
            }
        }

        /// <summary>A property with a display name is found under that name too; a model type's own property only under it.</summary>
        private string AddDisplayName(PropertyInfo property, ReflectionAdapter adapter)
        {
            DisplayNameAttribute displayName = (DisplayNameAttribute)Attribute.GetCustomAttribute(property, typeof(DisplayNameAttribute), true);
            if (displayName == null)
                return null;
            m_Adapters[displayName.DisplayName] = adapter;
            return displayName.DisplayName;
        }

        public void Add(object logic)
        {
            IPropertyContainerExtender extender = logic as IPropertyContainerExtender;
            if (extender != null)
            {
                foreach (string key in extender.Properties)
                {
                    m_Adapters[key] = extender[key];
                    if (!m_Keys.Contains(key))
                        m_Keys.Add(key);
                }
            }
            IPropertyContainerForwarder forwarder = logic as IPropertyContainerForwarder;
            if (forwarder != null)
            {
                IPropertyAdapter baseAdapter;
                m_Adapters.TryGetValue(forwarder.PropertyName, out baseAdapter);
                m_Adapters[forwarder.PropertyName] = forwarder.Forward(baseAdapter);
            }
        }

        public void Changed(string propertyName)
        {
            foreach (ReflectionAdapter adapter in m_Attributes.Values.ToList())
                if (adapter.PropertyName.EndsWith("." + propertyName, StringComparison.Ordinal))
                    adapter.RaiseChanged();
        }

        public IPropertyAdapter this[string name]
        {
            get { IPropertyAdapter adapter; return m_Adapters.TryGetValue(name, out adapter) ? adapter : null; }
        }

        public IEnumerable<string> Properties { get { return m_Keys; } }
    }
}

namespace Siemens.Automation.ObjectFrame.Meta
{
    public interface IObjectTypeInfo
    {
        string Name { get; }
        string FullName { get; }
    }

    public class ObjectTypeInfo : IObjectTypeInfo
    {
        public ObjectTypeInfo(Type type) { Type = type; }
        public Type Type { get; private set; }
        public string Name { get { return Type.Name; } }
        public string FullName { get { return Type.FullName; } }
    }
}

namespace Siemens.Automation.ObjectFrame.Events
{
    public interface ICoreObjectEvents
    {
        event CoreObjectEventHandler LinkCreatedEvent;
        event CoreObjectEventHandler LinkDeletedEvent;
    }

    public class CoreObjectEventArgs : EventArgs
    {
        public CoreObjectEventArgs(ICoreObject linkedObject) { LinkedObject = linkedObject; }
        public ICoreObject LinkedObject { get; private set; }
    }

    public delegate void CoreObjectEventHandler(object sender, CoreObjectEventArgs e);
}

namespace Siemens.Automation.ObjectFrame.BusinessLogic
{
    /// <summary>Names the business-logic factories the object frame starts for each instance of a model type.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class BusinessLogicAttribute : Attribute
    {
        public BusinessLogicAttribute(params Type[] factories) { Factories = factories; }
        public Type[] Factories { get; private set; }
    }

    public interface IBusinessLogicObject
    {
        object Logic { get; }
    }

    public interface IBusinessLogicObjectFactory
    {
        IBusinessLogicObject CreateBusinessLogicObject(ICoreObject coreObject, int serviceCookie);
    }

    public interface IBusinessLogicConnector
    {
        void SetBusinessLogic(int serviceCookie, IBusinessLogicObject logic);
    }

    public class BaseDataLogic<T> : IBusinessLogicObject
    {
        public BaseDataLogic(T logic, ICoreObject coreObject)
        {
            Logic = logic;
            CoreObject = coreObject;
        }

        public object Logic { get; private set; }
        public ICoreObject CoreObject { get; private set; }
    }

    /// <summary>Hands one property of a container to a business adapter; what it writes reaches the attribute set too.</summary>
    public class ForwarderBase : IPropertyContainerForwarder
    {
        private readonly DefaultAdapter m_Adapter;

        public ForwarderBase(DefaultAdapter adapter) { m_Adapter = adapter; }

        public string PropertyName { get { return m_Adapter.PropertyName; } }

        public IPropertyAdapter Forward(IPropertyAdapter baseAdapter) { return new ForwardedAdapter(m_Adapter, baseAdapter); }

        private class ForwardedAdapter : DefaultAdapter
        {
            private readonly DefaultAdapter m_Logic;
            private readonly IPropertyAdapter m_Base;

            public ForwardedAdapter(DefaultAdapter logic, IPropertyAdapter baseAdapter)
            {
                m_Logic = logic;
                m_Base = baseAdapter;
                PropertyName = logic.PropertyName;
            }

            public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
            {
                add { m_Logic.PropertyChanged += value; }
                remove { m_Logic.PropertyChanged -= value; }
            }

            public override object PropertyValue
            {
                get { return m_Logic.PropertyValue; }
                set
                {
                    m_Logic.PropertyValue = value;
                    if (m_Base != null)
                        m_Base.PropertyValue = value;
                }
            }

            public override bool Enable { get { return m_Logic.Enable; } }
            public override bool ReadOnly { get { return m_Base != null && m_Base.ReadOnly; } }
            public override System.ComponentModel.TypeConverter TypeConverter { get { return m_Logic.TypeConverter; } }
            public override object GetService(Type serviceType) { return m_Logic.GetService(serviceType); }

            public override bool ValidateValue(object inputValue, System.ComponentModel.ITypeDescriptorContext typeContext, System.Globalization.CultureInfo cultureInfo, IErrorInfo errorInfo)
            {
                return m_Logic.ValidateValue(inputValue, typeContext, cultureInfo, errorInfo);
            }
        }
    }

    public class ExtenderBase : IPropertyContainerExtender
    {
        public virtual IList<string> Properties { get { return new List<string>(); } }
        public virtual IPropertyAdapter this[string name] { get { return null; } }
    }
}
