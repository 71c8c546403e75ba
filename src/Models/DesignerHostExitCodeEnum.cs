/*
 * Exit codes for the designer host process: 0 means success and negative values name failures.
 */
namespace AutomationManager.Common.Models
{
    public enum DesignerHostExitCodeEnum
    {
        OK = 0,
        DependencyInjectionError = -1,
        MissingPowerShell = -2
    }
}
