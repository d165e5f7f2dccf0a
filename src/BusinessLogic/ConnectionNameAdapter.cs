/*
 * Binds the connection name of one core object to an editor and keeps it in step with the settings
 * that can generate that name. The constructor resolves property adapters for the default-name
 * flag, the custom-name option, the consumer type, the connection in edit and the connection name
 * itself. It also resolves Name adapters on the provider and consumer type objects, and finds the
 * linked connection list. Adding a PropertyChanged handler wires all of these sources to private
 * handlers, and most changes end in SetConnectionName, which writes a generated name when the
 * default flag is set. Every handler finishes by raising this adapter's own event. ValidateValue
 * rejects names that duplicate another connection or are empty.
 */
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.Events;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.Utilities;
using System;
using System.Globalization;
using System.Linq;

namespace Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic
{
    internal class ConnectionNameAdapter : DefaultAdapter
    {
        /// <summary>
        /// The object whose IConnectionName and ISettingsData attribute sets are read and written
        /// on each change; a null value leaves every other field null.
        /// </summary>
        private ICoreObject m_CoreObject;
        /// <summary>
        /// Adapter on this object's connection-name property, used only to clear the name when the
        /// connection list becomes empty.
        /// </summary>
        private IPropertyAdapter m_ConnectionNameAdap;
        /// <summary>
        /// Boolean default-name flag: when it is true the name is generated and the field is not
        /// editable (see Enable).
        /// </summary>
        private IPropertyAdapter m_DefaultNameAdap;
        /// <summary>
        /// Custom-name option whose value picks the pattern used in SetConnectionName.
        /// </summary>
        private IPropertyAdapter m_NameOptionsAdap;
        /// <summary>
        /// Name adapter of the provider type object, so renaming that object regenerates a
        /// generated name.
        /// </summary>
        private IPropertyAdapter m_ProviderNameAdap;
        /// <summary>
        /// Name adapter of the consumer type object; it is re-resolved whenever the consumer type
        /// changes.
        /// </summary>
        private IPropertyAdapter m_ConsumerNameAdap;
        private IPropertyAdapter m_ConsumerTypeAdap;
        /// <summary>
        /// Holds the name of the connection being edited, which ConnectionRename_PropertyChanged
        /// matches against the connection list.
        /// </summary>
        private IPropertyAdapter m_ConnectionInEditAdap;
        /// <summary>
        /// Name adapter of the listed connection whose name matched the in-edit value; it is
        /// replaced on each match, so only one connection is followed at a time.
        /// </summary>
        private IPropertyAdapter m_ConnectionRenameAdap;
        /// <summary>
        /// Starts as the parent of m_CoreObject and is then replaced by the object reached through
        /// the ConnectionList link; it stays null if either step yields null.
        /// </summary>
        private ICoreObject m_ConnectionListObj;
        /// <summary>
        /// Private delegate behind the public PropertyChanged event; every handler below raises it.
        /// </summary>
        private event EventHandler<PropertyAdapterUpdateEventArgs> m_PropertyChanged;

        public ConnectionNameAdapter(ICoreObject coreObject)
        {
            m_CoreObject = coreObject;

            if (coreObject != null)
            {
                // If no container is found, the five settings adapters stay null, but the
                // provider, consumer and list lookups below still run.
                IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);

                if (propertyContainer != null)
                {
                    m_DefaultNameAdap = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.EnableDefault"];
                    m_NameOptionsAdap = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.TempCustomName"];
                    m_ConsumerTypeAdap = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConsumerConnectionType"];
                    m_ConnectionInEditAdap = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.ConnectionInEdit"];
                    m_ConnectionNameAdap = propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName"];
                }

                // Provider and consumer type objects come from the settings attribute set rather
                // than from the property container.
                ISettingsData settingsData = coreObject.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
                m_ConnectionListObj = coreObject.GetParent();
                if (m_ConnectionListObj != null)
                {
                    m_ConnectionListObj = m_ConnectionListObj.GetLinkedObject("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.LinkData.ConnectionList", GetLinkedObjectsFlags.DefaultWithoutCopies);
                }

                if (settingsData != null)
                {
                    // Both Name adapters are bound here once; later only the consumer side is
                    // re-resolved, in ConsumerType_PropertyChanged.
                    ICoreObject providerCoreObject = settingsData.ProviderConnectionType;
                    ICoreObject consumerCoreObject = settingsData.ConsumerConnectionType;

                    if (providerCoreObject != null)
                    {
                        IPropertyContainer providerContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(providerCoreObject);
                        if (providerContainer != null)
                        {
                            m_ProviderNameAdap = providerContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"];
                        }
                    }

                    if (consumerCoreObject != null)
                    {
                        IPropertyContainer consumerContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(consumerCoreObject);
                        if (consumerContainer != null)
                        {
                            m_ConsumerNameAdap = consumerContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same key that m_ConnectionNameAdap is looked up with in the constructor.
        /// </summary>
        public override string PropertyName
        {
            get
            {
                return "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName";
            }
        }

        /// <summary>
        /// Each add stores the listener once and then attaches this adapter's handlers to every
        /// non-null source; remove detaches them all, including m_ConnectionRenameAdap, which is
        /// attached only in ConnectionRename_PropertyChanged.
        /// </summary>
        public override event EventHandler<PropertyAdapterUpdateEventArgs> PropertyChanged
        {
            add
            {
                // The invocation-list check keeps the same delegate from being stored twice, so
                // one change never calls it twice.
                if (m_PropertyChanged == null ||
                    m_PropertyChanged.GetInvocationList() == null ||
                    !m_PropertyChanged.GetInvocationList().Contains(value))
                {
                    this.m_PropertyChanged += value;
                }

                if (this.m_DefaultNameAdap != null)
                {
                    this.m_DefaultNameAdap.PropertyChanged += this.DefaultName_PropertyChanged;
                }

                if (this.m_NameOptionsAdap != null)
                {
                    // Option, provider-name and consumer-name changes all go straight to
                    // SetConnectionName.
                    this.m_NameOptionsAdap.PropertyChanged += this.SetConnectionName;
                }

                if (this.m_ConnectionInEditAdap != null)
                {
                    this.m_ConnectionInEditAdap.PropertyChanged += this.ConnectionRename_PropertyChanged;
                }

                // Link deletion on the list lets the adapter clear the name once the last
                // connection is removed.
                if (m_ConnectionListObj != null)
                {
                    ((ICoreObjectEvents)m_ConnectionListObj).LinkDeletedEvent += new CoreObjectEventHandler(ConnectionList_LinkDeletedEvent);
                }

                if (this.m_ConsumerTypeAdap != null)
                {
                    this.m_ConsumerTypeAdap.PropertyChanged += this.ConsumerType_PropertyChanged;
                }

                if (this.m_ProviderNameAdap != null)
                {
                    this.m_ProviderNameAdap.PropertyChanged += this.SetConnectionName;
                }

                if (this.m_ConsumerNameAdap != null)
                {
                    this.m_ConsumerNameAdap.PropertyChanged += this.SetConnectionName;
                }
            }

            remove
            {
                if (this.m_PropertyChanged != null)
                {
                    this.m_PropertyChanged -= value;
                }

                if (this.m_DefaultNameAdap != null)
                {
                    this.m_DefaultNameAdap.PropertyChanged -= this.DefaultName_PropertyChanged;
                }

                if (this.m_NameOptionsAdap != null)
                {
                    this.m_NameOptionsAdap.PropertyChanged -= this.SetConnectionName;
                }

                if (m_ConnectionListObj != null)
                {
                    ((ICoreObjectEvents)m_ConnectionListObj).LinkDeletedEvent -= new CoreObjectEventHandler(ConnectionList_LinkDeletedEvent);
                }

                if (this.m_ConnectionInEditAdap != null)
                {
                    this.m_ConnectionInEditAdap.PropertyChanged -= this.ConnectionRename_PropertyChanged;
                }

                if (this.m_ConnectionRenameAdap != null)
                {
                    this.m_ConnectionRenameAdap.PropertyChanged -= this.ConnectionRenameAdap_PropertyChanged;
                }

                if (this.m_ProviderNameAdap != null)
                {
                    this.m_ProviderNameAdap.PropertyChanged -= this.SetConnectionName;
                }

                if (this.m_ConsumerNameAdap != null)
                {
                    this.m_ConsumerNameAdap.PropertyChanged -= this.SetConnectionName;
                }

                if (this.m_ConsumerTypeAdap != null)
                {
                    this.m_ConsumerTypeAdap.PropertyChanged -= this.ConsumerType_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Reads the name straight from the IConnectionName attribute set instead of going through
        /// m_ConnectionNameAdap.
        /// </summary>
        public override object PropertyValue
        {
            get
            {
                return (m_CoreObject.GetAttributeSet(typeof(IConnectionName), false) as IConnectionName).ConnectionName;
            }

            set
            {
            }
        }

        /// <summary>
        /// Editable only while the default-name flag is false. A null flag converts to false, so
        /// the field is editable. A value such as "yes" throws FormatException, and a
        /// non-convertible object throws InvalidCastException; both also leave the field editable.
        /// </summary>
        public override bool Enable
        {
            get
            {
                try
                {
                    return !Convert.ToBoolean(m_DefaultNameAdap.PropertyValue, CultureInfo.CreateSpecificCulture("en-US"));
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

        /// <summary>
        /// Hands out this adapter as the validation service, so validation runs through
        /// ValidateValue; every other service type gets null.
        /// </summary>
        public override object GetService(Type serviceType)
        {
            if (serviceType == typeof(IPropertyValidateValue))
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Flag true: SetConnectionName regenerates the name and raises the event itself. Flag
        /// false: the stored name is kept and only the event is raised, so Enable can be reread.
        /// </summary>
        private void DefaultName_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            if (this.m_DefaultNameAdap != null)
            {
                if (Convert.ToBoolean(m_DefaultNameAdap.PropertyValue, CultureInfo.CreateSpecificCulture("en-US")))
                {
                    this.SetConnectionName(sender, e);
                }
                else
                {
                    this.m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
                }
            }
        }

        /// <summary>
        /// Refreshes the default name first, then looks for the listed connection whose Name equals
        /// the in-edit value and follows that connection's Name adapter. If several connections
        /// share the name, each match replaces the previous one, so the last match is followed.
        /// </summary>
        private void ConnectionRename_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            this.DefaultName_PropertyChanged(sender, e);

            if (this.m_ConnectionInEditAdap == null)
            {
                return;
            }

            foreach (ICoreObject connectionObject in m_ConnectionListObj.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags.DefaultWithoutCopies))
            {
                // Both sides are compared as strings; the in-edit value is converted with the
                // en-US culture.
                if (connectionObject.GetAttributeSet(typeof(ICoreAttributes), false) != null &&
                    (connectionObject.GetAttributeSet(typeof(ICoreAttributes), false) as ICoreAttributes).Name == Convert.ToString(this.m_ConnectionInEditAdap.PropertyValue, CultureInfo.CreateSpecificCulture("en-US")))

                {
                        IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(connectionObject);
                        if (propertyContainer != null)
                        {
                            if (this.m_ConnectionRenameAdap != null)
                            {
                                // Detaching the previous adapter before replacing it keeps a
                                // single followed connection feeding
                                // ConnectionRenameAdap_PropertyChanged.
                                this.m_ConnectionRenameAdap.PropertyChanged -= this.ConnectionRenameAdap_PropertyChanged;
                            }
                            this.m_ConnectionRenameAdap = propertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"];
                            this.m_ConnectionRenameAdap.PropertyChanged += this.ConnectionRenameAdap_PropertyChanged;
                        }
                }
            }
        }

        /// <summary>
        /// Copies the followed connection's new name into the in-edit setting, so the setting keeps
        /// matching that connection after it is renamed.
        /// </summary>
        private void ConnectionRenameAdap_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            if (this.m_ConnectionRenameAdap != null && this.m_ConnectionInEditAdap != null)
            {
                this.m_ConnectionInEditAdap.PropertyValue = this.m_ConnectionRenameAdap.PropertyValue;
            }
        }

        /// <summary>
        /// Acts only when the deletion leaves no connections in the list: it clears a manually
        /// entered name (flag false), keeps a generated one, and raises the event. With one
        /// connection left, the count is 1 and nothing happens.
        /// </summary>
        private void ConnectionList_LinkDeletedEvent(object sender, CoreObjectEventArgs e)
        {
            if (m_ConnectionListObj != null && m_ConnectionNameAdap != null && m_ConnectionListObj.GetLinkedObjects("Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ConnectionListData.Connection", GetLinkedObjectsFlags.DefaultWithoutCopies).Count == 0)
            {
                if (m_DefaultNameAdap != null && !Convert.ToBoolean(m_DefaultNameAdap.PropertyValue, CultureInfo.CreateSpecificCulture("en-US")))
                {
                    m_ConnectionNameAdap.PropertyValue = String.Empty;
                }
                this.m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
            }
        }

        /// <summary>
        /// Moves the consumer-name subscription to the newly selected consumer type object and
        /// regenerates the name. If the settings, the consumer object or its container is missing,
        /// nothing is raised.
        /// </summary>
        private void ConsumerType_PropertyChanged(object sender, PropertyAdapterUpdateEventArgs e)
        {
            ISettingsData settingsData = m_CoreObject.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;

            if (settingsData != null)
            {
                ICoreObject consumerCoreObject = settingsData.ConsumerConnectionType;
                if (consumerCoreObject != null)
                {
                    IPropertyContainer propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(consumerCoreObject);
                    if (propertyContainer != null)
                    {
                        if (this.m_ConsumerNameAdap != null)
                        {
                            this.m_ConsumerNameAdap.PropertyChanged -= this.SetConnectionName;
                        }
                        this.m_ConsumerNameAdap = propertyContainer["Siemens.Automation.ObjectFrame.ICoreAttributes.Name"];
                        this.m_ConsumerNameAdap.PropertyChanged += this.SetConnectionName;
                        this.SetConnectionName(sender, e);
                    }
                }
            }
        }

        /// <summary>
        /// Writes a name only when the settings exist, EnableDefault is true, the container has the
        /// ConnectionName entry, and both type objects carry core attributes; otherwise the name is
        /// left unchanged. Either way the event is raised at the end. Example: provider "A",
        /// consumer "B" and option ProviderToConsumer give "A-&gt;B".
        /// </summary>
        private void SetConnectionName(object sender, PropertyAdapterUpdateEventArgs e)
        {
                if (m_CoreObject.GetAttributeSet(typeof(ISettingsData), false) != null)
                {
                    ISettingsData settingsData = m_CoreObject.GetAttributeSet(typeof(ISettingsData), false) as ISettingsData;
                    if (settingsData.EnableDefault)
                    {
                        ICoreObject providerCoreObject = settingsData.ProviderConnectionType;
                        ICoreObject consumerCoreObject = settingsData.ConsumerConnectionType;

                        var propertyContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);
                        if (propertyContainer != null)
                        {
                            if (propertyContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.IConnectionName.ConnectionName"] != null)
                            {
                                if (m_CoreObject.GetAttributeSet(typeof(IConnectionName), false) != null &&
                                    providerCoreObject != null && (providerCoreObject.GetAttributeSet(typeof(ICoreAttributes), false) is ICoreAttributes) &&
                                    consumerCoreObject != null && (consumerCoreObject.GetAttributeSet(typeof(ICoreAttributes), false) is ICoreAttributes))
                                {
                                    // An option value outside these three cases matches nothing
                                    // and leaves the name unchanged.
                                    switch (settingsData.TempCustomName)
                                    {
                                        case CustomNameTypes.Provider:
                                            (m_CoreObject.GetAttributeSet(typeof(IConnectionName), false) as IConnectionName).ConnectionName = (providerCoreObject.GetAttributeSet(typeof(ICoreAttributes)) as ICoreAttributes).Name;
                                            break;
                                        case CustomNameTypes.Consumer:
                                            (m_CoreObject.GetAttributeSet(typeof(IConnectionName), false) as IConnectionName).ConnectionName = (consumerCoreObject.GetAttributeSet(typeof(ICoreAttributes)) as ICoreAttributes).Name;
                                            break;
                                        case CustomNameTypes.ProviderToConsumer:
                                            (m_CoreObject.GetAttributeSet(typeof(IConnectionName), false) as IConnectionName).ConnectionName = (providerCoreObject.GetAttributeSet(typeof(ICoreAttributes)) as ICoreAttributes).Name + "->" + (consumerCoreObject.GetAttributeSet(typeof(ICoreAttributes)) as ICoreAttributes).Name;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
            this.m_PropertyChanged(sender, new PropertyAdapterUpdateEventArgs(true, false));
        }

        /// <summary>
        /// The duplicate check runs only when the in-edit name differs from this object's current
        /// name, and it is reported as an Error. The empty check runs only when the adapter is not
        /// read-only, and it is reported as a Warning. A name that passes both checks sets the
        /// state to Ok.
        /// </summary>
        public override bool ValidateValue(object inputValue, System.ComponentModel.ITypeDescriptorContext typeContext, CultureInfo cultureInfo, IErrorInfo errorInfo)
        {
            if (inputValue != null && this.m_ConnectionInEditAdap.PropertyValue.ToString() != this.PropertyValue.ToString() && ApplicationHelper.SingletonInstance.IsConnectionExists(m_CoreObject, inputValue.ToString()))
            {
                errorInfo.ErrorState = ErrorState.Error;
                errorInfo.ErrorDescription = Common.Resources.COM_Msg_AddConnectionErrorResX;
                return false;
            }

            if (!this.ReadOnly)
            {
                if (inputValue == null || string.IsNullOrEmpty(inputValue.ToString()))
                {
                    errorInfo.ErrorState = ErrorState.Warning;
                    errorInfo.ErrorDescription = Siemens.Welrator.Hmi.WinCCIDB.Common.Resources.MM_ConnectionNameEmptyResX;
                    return false;
                }
            }

            // The state is set explicitly to Ok rather than leaving errorInfo as it was received.
            errorInfo.ErrorState = ErrorState.Ok;
            return true;
        }
    }
}
