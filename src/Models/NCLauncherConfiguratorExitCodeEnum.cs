/*
 * Exit codes for the launcher configurator: 0 means success and negative values name failures.
 */
namespace AutomationManager.Common.Models
{
    public enum NCLauncherConfiguratorExitCodeEnum
    {
        OK = 0,
        RegisteringSslCertificateFailed = -1,
        MissingConfigFile = -2
    }
}
