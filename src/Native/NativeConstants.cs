/*
 * Win32 enum values handed to the P/Invoke declarations in NativeMethods. Each value must match
 * the number Windows defines for that name.
 */
using System;

namespace AutomationManager.Common.Native
{
    public static class NativeConstants
    {
        public enum TokenInformationClass
        {
            TokenElevationType = 18,
            TokenLinkedToken = 19
        }

        public enum SecurityImpersonationLevel
        {
            SecurityImpersonation = 2
        }

        public enum TokenType
        {
            TokenPrimary = 1
        }

        /// <summary>
        /// Marked as flags so further creation flags can be OR-ed in. UnicodeEnvironment tells
        /// CreateProcessAsUser that the environment block is UTF-16, which is how
        /// CreateEnvironmentBlock builds it.
        /// </summary>
        [Flags]
        public enum CreationFlags : uint
        {
            UnicodeEnvironment = 0x400
        }

        public enum TokenElevationType
        {
            TokenElevationTypeDefault = 1,
            TokenElevationTypeFull = 2
        }
    }
}
