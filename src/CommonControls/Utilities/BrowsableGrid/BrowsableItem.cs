/*
 * Wraps one core object as a grid row that answers service requests with the core object itself,
 * with its property container fetched through CommonHelper, or with the item.
 */
using System;
using Siemens.Automation.Basics.Browsing;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities.BrowsableGrid
{
    /// <summary>
    /// A row of a browsable grid: the core object it shows and its index
    /// </summary>
    public class BrowsableItem : IBrowsable, IServiceProvider
    {
        private readonly ICoreObject m_CoreObject;

        public BrowsableItem(ICoreObject coreObject, int index)
        {
            m_CoreObject = coreObject;
            Index = index;
        }

        public int Index { get; private set; }

        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(ICoreObject))
            {
                return m_CoreObject;
            }

            if (serviceType == typeof(IPropertyContainer))
            {
                // Returns null when the core object is not IBrowsable or gives no container; the
                // container is fetched anew on every request.
                return CommonHelper.SingletonInstance.RetrievePropertyContainer(m_CoreObject);
            }

            return serviceType.IsInstanceOfType(this) ? this : null;
        }
    }
}
