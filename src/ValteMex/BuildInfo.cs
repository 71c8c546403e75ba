/*
 * Holds build metadata: a fixed UTC build timestamp, a display name, and this assembly's version
 * read through reflection.
 */
using System;
using System.Reflection;

namespace ValteMex
{
    class BuildInfo
    {
        public static readonly DateTime BuildTime = DateTime.Parse("2022-09-01T19:15:17.6272051Z", null, System.Globalization.DateTimeStyles.RoundtripKind);
        public static readonly string ApplicationName = "Automation Manager";
        public static readonly Version Version = Assembly.GetExecutingAssembly().GetName().Version;
    }
}
