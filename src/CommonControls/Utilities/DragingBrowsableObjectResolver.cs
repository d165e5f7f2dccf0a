using System;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities
{
    /// <summary>
    /// Gives the host the core object behind an object the user drags
    /// </summary>
    public class DragingBrowsableObjectResolver : IDlc
    {
        public ICoreObject Resolve(object draggedObject)
        {
            IServiceProvider serviceProvider = draggedObject as IServiceProvider;
            // A direct core object wins; otherwise the object is asked for one as a service
            // provider, and anything else gives null.
            return draggedObject as ICoreObject ?? (serviceProvider == null ? null : serviceProvider.GetService(typeof(ICoreObject)) as ICoreObject);
        }
    }
}
