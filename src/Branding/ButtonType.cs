/*
 * Kinds of prompt button; numbering starts at 1, so the default value 0 matches no member.
 */
namespace AutomationManager.Common.Branding
{
    public enum ButtonType
    {
        Confirmation = 1,
        Continuation,
        Rejection,
        Retry,
        Extra
    }
}
