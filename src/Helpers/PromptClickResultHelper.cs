using System;
using System.Linq;

namespace AutomationManager.Common.Helpers
{
    public static class PromptClickResultHelper
    {
        /// <summary>
        /// Parse click action to button name
        /// </summary>
        /// <param name="response">Response return from prompt message box after click</param>
        /// <returns>Click action converted to text string of button that was clicked</returns>
        public static String GetResponseText(int response)
        {
            // Takes a raw int, so a value with no case here, including one not defined in
            // ClickAction, returns an empty string instead of throwing.
            switch (response)
            {
                // Each returned text is the upper-case name of the enum member.
                case (int)ClickAction.Confirm:
                    return "CONFIRM";
                case (int)ClickAction.Continue:
                    return "CONTINUE";
                case (int)ClickAction.Reject:
                    return "REJECT";
                case (int)ClickAction.Retry:
                    return "RETRY";
                case (int)ClickAction.Extra:
                    return "EXTRA";
                default: return String.Empty;
            }
        }
    }
}
