/*
 * XSLT contract: both methods return the transformed text in a StringBuilder, one taking
 * stylesheet content directly and one taking XsltSettings and a target Version.
 */
using System.Text;
using System.Xml.Xsl;

namespace AutomationManager.Common.Helpers
{
    public interface IXsltTransformationHelper
    {
        StringBuilder ApplyDescriptiveTransformation(string transformationXml, string amp, string xsltFileContent);
        StringBuilder ApplyTransformation(string xsltString, XsltSettings xsltSettings, string amp, System.Version targetVersion);
    }
}
