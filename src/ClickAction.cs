/*
 * Button actions numbered 1 to 5, so 0 matches no member.
 */
namespace AutomationManager.Common
{
    public enum ClickAction
    {
        Confirm = 1,
        Continue,
        Reject,
        Retry,
        Extra
    }
}
