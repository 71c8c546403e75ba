/*
 * Tests that InputDataBuilder yields one content per given value, in input order. Also tests that
 * PromptClickResultHelper maps each ClickAction number to its upper-case word and an unknown
 * number to an empty string.
 */
using System.Linq;
using AutomationManager.Common.Branding;
using AutomationManager.Common.Helpers;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class BrandingTests
    {
        [Fact]
        public void InputDataBuilder_GivesOneContentPerValueInOrder()
        {
            var builder = new InputDataBuilder(new[] { "Now", "Later" });

            // GetInputData is only checked after AddDataContent has run.
            builder.AddDataContent();

            Assert.Equal(new[] { "Now", "Later" }, builder.GetInputData().Select(content => content.ToString()));
        }

        [Fact]
        public void GetResponseText_GivesWordOfEachClickAction()
        {
            Assert.Equal("CONFIRM", PromptClickResultHelper.GetResponseText((int)ClickAction.Confirm));
            Assert.Equal("CONTINUE", PromptClickResultHelper.GetResponseText((int)ClickAction.Continue));
            Assert.Equal("REJECT", PromptClickResultHelper.GetResponseText((int)ClickAction.Reject));
            Assert.Equal("RETRY", PromptClickResultHelper.GetResponseText((int)ClickAction.Retry));
            Assert.Equal("EXTRA", PromptClickResultHelper.GetResponseText((int)ClickAction.Extra));
            // 0 is no ClickAction member, so this line tests the fallback to empty text.
            Assert.Equal("", PromptClickResultHelper.GetResponseText(0));
        }
    }
}
