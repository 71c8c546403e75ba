/*
 * Abstraction over Windows service control, where every member takes a service name.
 */
namespace AutomationManager.Common.Utils
{
    public interface IServiceControllerWrapper
    {
        bool IsServiceInstalled(string serviceName);

        bool IsServiceStopped(string serviceName);

        bool StopService(string serviceName);
    }
}
