/*
 * Tests XsltTransformationHelper with inline stylesheets. ApplyTransformation passes the version
 * as the stylesheet's version parameter and leaves the parameter's default when the version is
 * null. ApplyDescriptiveTransformation first turns a description document into a stylesheet, then
 * applies that stylesheet to the input.
 */
using System;
using AutomationManager.Common.Helpers;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class XsltTransformationHelperTests
    {
        [Fact]
        public void ApplyTransformation_AppliesStylesheetWithVersionParameter()
        {
            const string xslt =
                "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
                "<xsl:param name='version' select=\"'none'\"/>" +
                "<xsl:template match='/'><out version='{$version}'><xsl:value-of select='/root/@name'/></out></xsl:template>" +
                "</xsl:stylesheet>";
            var helper = new XsltTransformationHelper();

            Assert.Equal("<out version=\"2.50.0.3\">agent</out>", helper.ApplyTransformation(xslt, null, "<root name='agent'/>", new Version(2, 50, 0, 3)).ToString());
            Assert.Equal("<out version=\"none\">agent</out>", helper.ApplyTransformation(xslt, null, "<root name='agent'/>", null).ToString());
        }

        [Fact]
        public void ApplyDescriptiveTransformation_AppliesGeneratedStylesheet()
        {
            const string xslt =
                "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform' xmlns:out='urn:out'>" +
                "<xsl:namespace-alias stylesheet-prefix='out' result-prefix='xsl'/>" +
                "<xsl:template match='/rename'><out:stylesheet version='1.0'><out:template match='/'>" +
                "<xsl:element name='{@to}'><out:value-of select='{@from}'/></xsl:element>" +
                "</out:template></out:stylesheet></xsl:template>" +
                "</xsl:stylesheet>";
            var helper = new XsltTransformationHelper();

            // The description renames /old to new, so the generated stylesheet copies old's text
            // into a new element.
            var result = helper.ApplyDescriptiveTransformation("<rename from='/old' to='new'/>", "<old>agent</old>", xslt);

            Assert.Equal("<new>agent</new>", result.ToString());
        }
    }
}
