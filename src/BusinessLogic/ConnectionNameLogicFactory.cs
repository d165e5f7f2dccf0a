using Siemens.Automation.ObjectFrame;
using Siemens.Automation.ObjectFrame.BusinessLogic;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;


namespace Siemens.Welrator.Hmi.WinCCIDB.BusinessLogic
{
    /// <summary>
    /// Factory class which creates businesslogic object
    /// </summary>
    public class ConnectionNameLogicFactory : AbstractDlc, IBusinessLogicObjectFactory
    {
        #region IBusinessLogicObjectFactory Members
        /// <summary>
        /// Creates an instance of an application-specific IBusinessLogicObject that conforms with the MVC ("model-view-controller") pattern. The business logic object can get a reference to the model data from CoreObject, and it connects with the view via the CoreObject
        /// </summary>
        /// <param name="coreObject">The core object the business logic belongs to</param>
        /// <param name="serviceCookie">The cookie under which the business logic is stored</param>
        /// <returns>The created business logic object</returns>
        public IBusinessLogicObject CreateBusinessLogicObject(ICoreObject coreObject, int serviceCookie)
        {
            // Create the ConnectionNameAdapter 
            ConnectionNameAdapter ConnNameAdap = new ConnectionNameAdapter(coreObject);
                        
            // Instantiate the Forwarder with the above adapter
            ForwarderBase forwarderLogic = new ForwarderBase(ConnNameAdap);

            // Instatntiate the DataLogic base class
            BaseDataLogic<Automation.Basics.DataBinding.IPropertyContainerForwarder> businessLogicObject = new BaseDataLogic<Automation.Basics.DataBinding.IPropertyContainerForwarder>(forwarderLogic, coreObject);

            // Store a weak reference to the created object in CoreObjets BusinessLogicConnector
            IBusinessLogicConnector connector = (IBusinessLogicConnector)coreObject;
            // The cast throws InvalidCastException unless the core object also implements
            // IBusinessLogicConnector. Registration happens before returning, so the object is
            // stored under serviceCookie before the caller gets it.
            connector.SetBusinessLogic(serviceCookie, businessLogicObject);

            // The caller receives the same instance that was just registered under serviceCookie.
            return businessLogicObject;
        }
        #endregion
    }
}
