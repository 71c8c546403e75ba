/*
 * Serializable type with no members, so binary serialization accepts it.
 */
using System;

namespace AutomationManager.Common.Branding
{
    [Serializable]
    public class ButtonData
    {
    }
}
