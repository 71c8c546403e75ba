/*
 * Exception carrying ObjectName, the automation object that was not supported; the first
 * constructor keeps the default base message, the second forwards message and inner exception.
 */
using System;

namespace AutomationManager.Common
{
    public class AutomationObjectNotSupportedException : Exception
    {
        public string ObjectName { get; private set; }
        public AutomationObjectNotSupportedException(string objectName)
        {
            ObjectName = objectName;
        }

        public AutomationObjectNotSupportedException(string message, Exception innerException, string objectName) : base(message, innerException)
        {
            ObjectName = objectName;
        }
    }
}
