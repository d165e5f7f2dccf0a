// Stand-in for the Windows service manager (System.ServiceProcess.ServiceController): the status of a service comes from
// the table the host program keeps of its running services.
using System;
using System.Collections.Generic;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus { Stopped = 1, StartPending = 2, StopPending = 3, Running = 4 }

    public class ServiceController : IDisposable
    {
        private static readonly HashSet<string> s_Running = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public ServiceController(string serviceName) { ServiceName = serviceName; }

        /// <summary>The names of the services that run on this machine, as the host program knows them.</summary>
        public static ISet<string> RunningServices { get { return s_Running; } }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status
        {
            get { return s_Running.Contains(ServiceName) ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped; }
        }

        public void Dispose() { }
    }
}
