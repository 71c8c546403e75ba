using System;

namespace AutomationManager.Common.Models
{
    /// <summary>
    /// A version with all four parts defined: parts that the given version leaves out count as 0,
    /// so 2.50 and 2.50.0.0 are equal.
    /// </summary>
    public class NormalizedVersion : IComparable<NormalizedVersion>
    {
        public Version Version { get; private set; }

        public NormalizedVersion(Version version)
        {
            Version = new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
        }

        public int CompareTo(NormalizedVersion other)
        {
            return Version.CompareTo(other?.Version);
        }
    }
}
