using System;
using System.Diagnostics;

namespace AutomationManager.Common.Extensions
{
    public static class ProcessExtensions
    {
        /// <summary>
        /// Adds passed argument(s) to the Arguments property of the provided ProcessStartInfo object.
        /// </summary>
        /// <param name="startInfo">Extended ProcessStartInfo object.</param>
        /// <param name="arg">Argument(s) to be added to ProcessStartInfo.Arguments property.</param>
        public static void AddArgument(this ProcessStartInfo startInfo, string arg)
        {
            if (startInfo == null)
            {
                throw new ArgumentNullException(nameof(startInfo));
            }
            if (arg == null)
            {
                throw new ArgumentNullException(nameof(arg));
            }

            // Avoids a leading space when no arguments are set yet.
            if (string.IsNullOrEmpty(startInfo.Arguments))
            {
                startInfo.Arguments = arg;
                return;
            }

            // Joins with a single space and does not quote arg, so the caller must quote a value
            // that contains spaces.
            startInfo.Arguments += " " + arg;
        }
    }
}
