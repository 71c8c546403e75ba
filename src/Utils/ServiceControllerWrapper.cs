/*
 * Checks whether Windows services exist, reports whether they are stopped and requests stops
 * through ServiceController, logging through the injected Log. Each method opens and disposes its
 * own controller per call. The stop checks treat StopPending the same as Stopped.
 */
using System;
using System.ServiceProcess;
using AutomationManager.Logging;

namespace AutomationManager.Common.Utils
{
    public class ServiceControllerWrapper : IServiceControllerWrapper
    {
        /// <summary>
        /// The constructor replaces this initializer's instance with the Log it is given.
        /// </summary>
        private readonly Log _logger = new Log();
        public ServiceControllerWrapper(Log logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Reports whether the named service exists by reading its display name.
        /// </summary>
        public bool IsServiceInstalled(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    // Reading DisplayName throws InvalidOperationException for an unknown service;
                    // the length test is always true, so reaching it means the service exists.
                    // Other exception types are not caught here and reach the caller.
                    return sc.DisplayName.Length >= 0;
                }
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true for Stopped or StopPending and false for any other status; both outcomes
        /// are logged as warnings.
        /// </summary>
        public bool IsServiceStopped(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {                    
                    if (sc.Status != ServiceControllerStatus.Stopped &&
                        sc.Status != ServiceControllerStatus.StopPending)
                    {
                        _logger.WarnFormat("Service {0} is running.", serviceName);
                        return false;
                    }
                    _logger.WarnFormat("Service {0} is stopped.", serviceName);
                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.Error(string.Format("Error when trying to check service stopped status {0}, error: {1}", serviceName, e.Message), e);
                return false;
            }
        }

        /// <summary>
        /// Only requests a stop and does not wait: true means the service was already stopping or
        /// stopped, or that Stop was issued, not that it has finished stopping.
        /// </summary>
        public bool StopService(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    if (sc.Status != ServiceControllerStatus.Stopped &&
                        sc.Status != ServiceControllerStatus.StopPending)
                    {
                        _logger.WarnFormat("Service {0} is working, stopping...", serviceName);
                        sc.Stop();
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.Error(string.Format("Error when trying to stop service {0}, error: {1}", serviceName, e.Message), e);
                return false;
            }
        }
        
    }
}
