using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32;
using AutomationManager.Common.Native;

namespace AutomationManager.Common.Helpers
{
    public static class UacHelper
    {
        private const uint TokenRead = 0x20008;

        public static bool IsUacEnabled
        {
            get
            {
                // If the Policies\System key does not exist, OpenSubKey returns null and GetValue
                // throws NullReferenceException.
                using (var uacKey = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Policies\System", false))
                {
                    var uacValue = uacKey.GetValue("EnableLUA");
                    if (uacValue == null)
                    {
                        // we are in win xp windows where uac is not supported at all
                        return false;
                    }
                    // Values that do not parse count as 0, so UAC is reported as disabled.
                    int uacValueLegacy = Int32.TryParse(uacValue.ToString(), out uacValueLegacy) ? uacValueLegacy : 0;
                    return uacValueLegacy == 1;
                }
            }
        }

        public static bool IsProcessElevated()
        {
            if (!IsUacEnabled)
            {
                return IsProcessElevatedForUacDisabled();
            }

            //this means, the feature is enabled, so we need another approach.
            return IsProcessElevatedForUacEnabled();
        }

        private static bool IsProcessElevatedForUacDisabled()
        {
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            // 512 is the relative id passed to IsInRole(int), as a second check alongside the
            // built-in Administrator role.
            const int administratorRelativeId = 512;

            // When UAC is off, the user is a true member of the Administrator group (if UAC is on, 
            // the group is disabled and the user is essentially a standard user). 
            // To test for elevation under UAC is straightforward: is the user a member of the admin group, 
            // and if so is the process token elevated? If the elevation check returns true then you can be certain 
            // UAC is on (because the user is an admin, but has standard user privileges). 
            // To check for elevation under XP or W2K3, instead check if the user is a member of the admin group. 
            // This is because users always run with full admin privileges, so you don't need to elevate. 
            // If the user is an admin, the user is using their full privileges and doesn't need to elevate.

            //we have to check for the built-in administrator account too, because this principal role
            //does not match, if the built-in admin account is being used.
            //we could use user.IsSystem, but this would not match other administrator accounts.
            bool isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator) ||
                           principal.IsInRole(administratorRelativeId);
            return isAdmin;
        }

        private static bool IsProcessElevatedForUacEnabled()
        {
            IntPtr tokenHandle = IntPtr.Zero;
            try
            {
                tokenHandle = GetProcessToken();
                // The token is closed even when IsProcessAdmin throws.
                return IsProcessAdmin(tokenHandle);
            }
            finally
            {
                if (tokenHandle != IntPtr.Zero)
                {
                    NativeMethods.CloseHandle(tokenHandle);
                }
            }
        }

        private static IntPtr GetProcessToken()
        {
            IntPtr tokenHandle;

            // 0x20008 is the TokenRead access mask, which includes TOKEN_QUERY, enough for
            // GetTokenInformation.
            if (NativeMethods.OpenProcessToken(Process.GetCurrentProcess().Handle, TokenRead, out tokenHandle) == 0)
            {
                throw new NativeException("Error: 'OpenProcessToken'");
            }

            return tokenHandle;
        }

        private static bool IsProcessAdmin(IntPtr tokenHandle)
        {
            NativeConstants.TokenElevationType tokenElevationType = NativeConstants.TokenElevationType.TokenElevationTypeDefault;
            NativeConstants.TokenInformationClass tokenInformationClass = NativeConstants.TokenInformationClass.TokenElevationType;

            // TOKEN_ELEVATION_TYPE is a 32-bit enum, so the buffer holds 4 bytes.
            int elevationResultSize = Marshal.SizeOf((int)tokenElevationType);
            IntPtr elevationTypePtr = IntPtr.Zero;

            try
            {
                // Allocate a buffer to store the elevation type
                elevationTypePtr = Marshal.AllocHGlobal(elevationResultSize);

                uint returnLength;
                int success = NativeMethods.GetTokenInformation(
                    tokenHandle,
                    tokenInformationClass,
                    elevationTypePtr,
                    (uint)elevationResultSize,
                    out returnLength);

                if (success == 0)
                {
                    throw new NativeException("Error: 'GetTokenInformation'");
                }

                tokenElevationType = (NativeConstants.TokenElevationType)Marshal.ReadInt32(elevationTypePtr);

                // Full counts as elevated. Default means no split token (the built-in administrator,
                // an admin without a split token, or a standard user), so the admin role decides.
                bool isProcessAdmin = tokenElevationType == NativeConstants.TokenElevationType.TokenElevationTypeFull ||
                                       (tokenElevationType == NativeConstants.TokenElevationType.TokenElevationTypeDefault && IsProcessElevatedForUacDisabled());

                return isProcessAdmin;
            }
            finally
            {
                if (elevationTypePtr != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(elevationTypePtr);
                }
            }
        }

    }
}
