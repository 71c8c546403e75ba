/*
 * Tests the string extensions and StringHelper: wildcard and whole-string matching ignoring case,
 * quoting, a null-tolerant Contains, SecureString conversion, splitting and base64. The asserts
 * cover the edge cases of blank, empty, already-quoted and null input.
 */
using System;
using AutomationManager.Common.Extensions;
using AutomationManager.Common.Helpers;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class StringTests
    {
        [Fact]
        public void Like_MatchesWildcardOrWholeStringIgnoringCase()
        {
            Assert.True("AutomationManager.exe".Like("automation*.EXE"));
            Assert.False("AutomationManager.exe".Like("*.dll"));
            Assert.True("AutomationManager.exe".Like("AUTOMATIONMANAGER.EXE"));
            // Without a wildcard the pattern must match the whole string, so a matching prefix
            // alone fails.
            Assert.False("AutomationManager.exe".Like("AutomationManager"));
            // Even * doesn't match blank input.
            Assert.False(" ".Like("*"));
        }

        [Fact]
        public void QuoteIfPossible_QuotesBareStringOnly()
        {
            // Surrounding spaces are trimmed before the quotes are added.
            Assert.Equal("\"C:\\Program Files\"", " C:\\Program Files ".QuoteIfPossible());
            Assert.Equal("\"quoted\"", "\"quoted\"".QuoteIfPossible());
            // Empty text still gets a pair of quotes.
            Assert.Equal("\"\"", "".QuoteIfPossible());
        }

        [Fact]
        public void Contains_UsesComparisonAndGivesFalseForNull()
        {
            Assert.True("Automation Manager".Contains("MANAGER", StringComparison.OrdinalIgnoreCase));
            Assert.False("Automation Manager".Contains("MANAGER", StringComparison.Ordinal));
            // Called as an extension on null, Contains gives false instead of throwing.
            Assert.False(((string)null).Contains("a", StringComparison.Ordinal));
        }

        [Fact]
        public void ToSecureString_HoldsEveryCharacter()
        {
            Assert.Equal(6, "secret".ToSecureString().Length);
        }

        [Fact]
        public void SplitString_DropsBlankEntriesAndTrims()
        {
            // " a, ,b,," splits into " a", " ", "b", "", "", which trim to a, blank, b, blank,
            // blank; the blanks are dropped, leaving a and b.
            Assert.Equal(new[] { "a", "b" }, StringHelper.SplitString(" a, ,b,,", ','));
        }

        [Fact]
        public void Base64_EncodeThenDecodeGivesTextBack()
        {
            Assert.Equal("Automation", StringHelper.DecodeFrom64(StringHelper.EncodeTo64("Automation")));
            Assert.Equal("", StringHelper.EncodeTo64(""));
            Assert.Equal("", StringHelper.DecodeFrom64(""));
        }
    }
}
