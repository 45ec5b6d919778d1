/*
 * Loads one assembly through AssemblyManager, creates instances of the IService types it reports,
 * and drives them as a group. With no class name every reported type is instantiated; with a name,
 * only the first type whose simple name matches is. Each instance is initialized in the
 * constructor, and a per-item IsStarted flag lets Start, Stop and CustomCommand act only on
 * services in the right state. Dispose stops, uninitializes and then forgets all services.
 * Exceptions thrown by a service reach the caller, and the loop in progress ends at that service.
 */
using System;
using System.Collections.Generic;
namespace Syvidex.Services
{
    /// <summary>
    /// Hosts a service.
    /// </summary>
    public class ServiceHost : IDisposable
    {
        /// <summary>
        /// Each entry pairs a service with its own started flag. The list is emptied by Dispose.
        /// </summary>
        List<ServiceItem> services;

        private class ServiceItem
        {
            public ServiceItem(IService service)
            {
                this.Service = service;
                this.IsStarted = false;
            }

            public IService Service { get; private set; }
            public bool IsStarted { get; set; }
        }

        AssemblyManager assemblyManager;

        /// <summary>
        /// Creates a service hosting object.
        /// </summary>
        public ServiceHost(string assemblyName, string className, object[] args)
        {
            assemblyManager = new AssemblyManager();
            assemblyManager.LoadAssembly(assemblyName);

            services = new List<ServiceItem>();

            foreach (Type t in assemblyManager.GetClassesWithInterface("Syvidex.Services.IService"))
            {
                if (string.IsNullOrEmpty(className))
                {
                    // Activator.CreateInstance(t) needs a public parameterless constructor on the
                    // type.
                    services.Add(new ServiceItem((IService)Activator.CreateInstance(t)));
                }
                else if (t.Name == className)
                {
                    services.Add(new ServiceItem((IService)Activator.CreateInstance(t)));
                    // Ends the scan, so a named lookup yields at most one service even if several
                    // types share the name.
                    break;
                }

            }

            // An empty list throws, whether the assembly has no implementations or none matches
            // className.
            if (services.Count > 0)
            {
                // Initialize never receives null; a missing argument list becomes an empty array.
                if (args == null)
                    args = new object[] { };

                foreach (var s in services)
                    s.Service.Initialize(args);
            }
            else
                throw new Exception($"No implementations of Syvidex.Services.IService found in assembly \"{assemblyName}\".");
        }

        /// <summary>
        /// Creates a service hosting object.
        /// </summary>
        public ServiceHost(string assemblyName, string className) : this(assemblyName, className, null) { }

        /// <summary>
        /// Creates a service hosting object.
        /// </summary>
        public ServiceHost(string assemblyName) : this(assemblyName, null, null) { }

        public string ServiceName
        {
            get
            {
                // With several services, the host reports the first one's name.
                if (this.services.Count > 0)
                    return this.services[0].Service.ServiceName;
                else
                    return "[ServiceHost]";
            }
        }

        /// <summary>
        /// Starts the service.
        /// </summary>
        public void Start()
        {
            foreach (var s in this.services)
            {
                if (!s.IsStarted)
                {
                    try
                    {
                        s.Service.Start();
                        // The flag is set only after Start returns. If a service throws, it stays
                        // not started and later services are skipped, so calling Start again
                        // retries from that service.
                        s.IsStarted = true;
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Stops the service.
        /// </summary>
        public void Stop()
        {
            foreach (var s in this.services)
            {
                if (s.IsStarted)
                {
                    try
                    {
                        s.Service.Stop();
                        // On a failing Stop the flag stays true and later services keep running.
                        s.IsStarted = false;
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        public void CustomCommand(int command)
        {
            foreach (var s in this.services)
            {
                // Services that are not started never receive commands.
                if (s.IsStarted)
                {
                    try
                    {
                        s.Service.CustomCommand(command);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Cleans up pending resources after stopped.
        /// </summary>
        public void Dispose()
        {
            // Stop runs first so started services are stopped before Uninitialize, which is then
            // called on every service, started or not.
            Stop();

            foreach (var s in this.services)
                s.Service.Uninitialize();

            // Afterwards ServiceName returns "[ServiceHost]" and Start, Stop and CustomCommand do
            // nothing.
            services.Clear();
        }
    }
}
