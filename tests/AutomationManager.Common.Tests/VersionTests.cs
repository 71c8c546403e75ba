/*
 * Tests that DescendedNormalizedVersionComparer sorts versions newest first and that missing parts
 * count as zero.
 */
using System;
using System.Linq;
using AutomationManager.Common.Comparers;
using AutomationManager.Common.Models;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class VersionTests
    {
        [Fact]
        public void DescendedNormalizedVersionComparer_SortsNewestFirst()
        {
            var versions = new[] { "2.4.1", "2.50.0.3", "2.10" }.Select(v => new NormalizedVersion(Version.Parse(v))).ToList();

            versions.Sort(new DescendedNormalizedVersionComparer());

            // 2.50 comes before 2.10 and 2.4 because parts compare as numbers, not as text;
            // missing parts print as .0 after normalizing.
            Assert.Equal(new[] { "2.50.0.3", "2.10.0.0", "2.4.1.0" }, versions.Select(v => v.Version.ToString()));
        }

        [Fact]
        public void DescendedNormalizedVersionComparer_TakesMissingPartsAsZero()
        {
            var comparer = new DescendedNormalizedVersionComparer();

            Assert.Equal(0, comparer.Compare(new NormalizedVersion(new Version(2, 50)), new NormalizedVersion(new Version(2, 50, 0, 0))));
        }
    }
}
