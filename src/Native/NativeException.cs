/*
 * Exception type that only carries a message text.
 */
using System;

namespace AutomationManager.Common.Native
{
    public class NativeException : Exception
    {
        public NativeException(string message) : base(message)
        {
        }
    }
}
