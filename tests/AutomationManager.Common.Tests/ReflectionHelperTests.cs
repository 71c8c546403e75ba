/*
 * Tests that GetPropertyName reads the property name from a lambda for both reference-type and
 * value-type properties and rejects a method call. Also tests that GetPropertyValue reads a value
 * by property name and gives null for a missing property.
 */
using System;
using AutomationManager.Common.Branding;
using AutomationManager.Common.Helpers;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class ReflectionHelperTests
    {
        [Fact]
        public void GetPropertyName_GivesNameOfReferenceAndValueTypeProperty()
        {
            Assert.Equal("Content", ReflectionHelper.GetPropertyName<InputContent>(x => x.Content));
            Assert.Equal("Length", ReflectionHelper.GetPropertyName<string>(x => x.Length));
            // A method call is not a property access, so GetPropertyName throws ArgumentException.
            Assert.Throws<ArgumentException>(() => ReflectionHelper.GetPropertyName<string>(x => x.Trim()));
        }

        [Fact]
        public void GetPropertyValue_GivesValueOrDefaultWhenMissing()
        {
            var content = new InputContent { Content = "Yes" };

            Assert.Equal("Yes", ReflectionHelper.GetPropertyValue<string>(content, "Content"));
            Assert.Null(ReflectionHelper.GetPropertyValue<string>(content, "Missing"));
        }
    }
}
