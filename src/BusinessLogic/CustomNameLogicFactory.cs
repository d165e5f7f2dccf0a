using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic
{
    /// <summary>
    /// Factory class to create the businesslogic object for Customname
    /// </summary>
    public class CustomNameLogicFactory : AbstractDlc, IBusinessLogicObjectFactory
    {
        #region IBusinessLogicObjectFactory Members        
        /// <summary>
        /// Creates an instance of an application-specific IBusinessLogicObject that conforms with the MVC ("model-view-controller") pattern. 
        /// </summary>
        /// <param name="coreObject">The core object the business logic belongs to</param>
        /// <param name="serviceCookie">The cookie under which the business logic is stored</param>
        /// <returns>The created business logic object</returns>
        public IBusinessLogicObject CreateBusinessLogicObject(ICoreObject coreObject, int serviceCookie)
        {
            CustomNameExtender customNameExtenderAdapObj = new CustomNameExtender(coreObject);
            BaseDataLogic<Automation.Basics.DataBinding.IPropertyContainerExtender> businessLogicObject = new BaseDataLogic<Automation.Basics.DataBinding.IPropertyContainerExtender>(customNameExtenderAdapObj, coreObject);
            // The core object must also implement IBusinessLogicConnector, or this cast throws
            // before anything is registered.
            IBusinessLogicConnector connector = (IBusinessLogicConnector)coreObject;
            connector.SetBusinessLogic(serviceCookie, businessLogicObject);
            return businessLogicObject;
        }
        #endregion
    }
    
    /// <summary>
    /// Publishes two adapters under Settings option names, each backed by properties of
    /// ISettingsData in the core object's property container.
    /// </summary>
    internal class CustomNameExtender : ExtenderBase
    {
        private CustomNameAdapter m_CustomNameAdap;
        private CustomNameAdapter m_TempCustomNameAdap;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="coreObject">The core object holding the settings data</param>
        public CustomNameExtender(ICoreObject coreObject)
        {
            Automation.Basics.DataBinding.IPropertyContainer propContainer; 

            propContainer = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject); 
            // With no property container, both adapters stay null, so the indexer returns null
            // even for the two names listed in Properties.
            if (propContainer != null) 
            { 
                Automation.Basics.DataBinding.IPropertyAdapter aggrPropertyAdapter = propContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.CustomName"];
                m_CustomNameAdap = new CustomNameAdapter(aggrPropertyAdapter);

                // Unlike the custom name adapter, the temporary one is also given the
                // EnableDefault property adapter.
                aggrPropertyAdapter = propContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.TempCustomName"];
                Automation.Basics.DataBinding.IPropertyAdapter EnableDefaultPropertyAdapter = propContainer["Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData.ISettingsData.EnableDefault"];
                m_TempCustomNameAdap = new CustomNameAdapter(aggrPropertyAdapter, EnableDefaultPropertyAdapter);   
            } 
        }

        /// <summary>
        /// Return the properties of the BLL.
        /// </summary>
        public override System.Collections.Generic.IList<string> Properties
        {
            get
            {
                // A new list is built on each call, so a caller that changes it does not affect
                // this extender. These names must match the cases in the indexer.
                return new System.Collections.Generic.List<string>(new []
                    {
                        "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.CustomNameOptions", 
                        "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions"
                    });
            }
        }

        /// <summary>
        /// Returns a property which is stored in this businesslogic object.
        /// </summary>
        /// <param name="name">Name of the property, which should be returned</param>
        /// <returns>Retunrs a property with the name passed in the parameter</returns>
        public override Automation.Basics.DataBinding.IPropertyAdapter this[string name]
        {
            get
            {
                // Case names must stay in step with Properties. Any other name, including null,
                // falls to the default case and returns null.
                switch (name)
                {
                    // Case for the customname
                    case "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.CustomNameOptions":
                        return m_CustomNameAdap;
                    // Case for the temporary Customname
                    case "Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Settings.TempCustomNameOptions":
                        return m_TempCustomNameAdap;
                    // Default case
                    default:
                        return null;
                }
            }
        }
    }
}
