using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System;
using System.Text;

namespace AutomationManager.Common.Helpers
{
    /// <summary>
    /// Transforms xml according to specified xslt file
    /// </summary>
    public class XsltTransformationHelper : IXsltTransformationHelper
    {
        /// <summary>
        /// Transforms xml file content in order to get desired output
        /// </summary>
        /// <param name="transformationXml">Xml content that will be transformed</param>
        /// <param name="amp">Xml content to which the transformation produced from the first phase is applied</param>
        /// <param name="xsltFileContent">Xslt file content which contains document with transformation rule</param>
        /// <returns>Transformed xml content</returns>
        public StringBuilder ApplyDescriptiveTransformation(string transformationXml, string amp, string xsltFileContent)
        {
            // Use two phases of transformation

            var transformedXslt = ApplyTransformation(xsltFileContent, null, transformationXml, null);
            // The first pass turns the XSLT template into a second stylesheet, driven by
            // transformationXml; that generated stylesheet is then applied to amp.
            return ApplyTransformation(transformedXslt.ToString(), null, amp, null);
        }


        /// <summary>
        /// Each call compiles the stylesheet anew, so callers that repeat a transformation pay the
        /// compile cost every time. A null targetVersion passes no "version" parameter to the
        /// stylesheet.
        /// </summary>
        public StringBuilder ApplyTransformation(string xsltString, XsltSettings xsltSettings, string amp, Version targetVersion)
        {
            StringBuilder result = new StringBuilder();
            var transformer = new XslCompiledTransform();
            // XmlResolver is null, so DTDs are parsed but external entities and referenced
            // resources are never fetched. The same settings are used for both the stylesheet and
            // the input.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            using (StringReader stringReader = new StringReader(xsltString))
            using (XmlReader xsltReader = XmlReader.Create(stringReader, readerSettings))
                transformer.Load(new XPathDocument(xsltReader), xsltSettings, null);
            
            using (StringReader xmlStringReader = new StringReader(amp))
            using (XmlReader xmlReader = XmlReader.Create(xmlStringReader, readerSettings))
            {
                // Fragment conformance lets the output have several top-level nodes or none.
                // Encoding has no effect because a StringBuilder always receives UTF-16 text.
                var resultWriter = XmlWriter.Create(result, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment, OmitXmlDeclaration = false, Encoding = Encoding.UTF8 });
                var parameters = new XsltArgumentList();
                if (targetVersion != null)
                {
                    parameters.AddParam("version", string.Empty, targetVersion.ToString());
                }
                transformer.Transform(new XPathDocument(xmlReader), parameters, resultWriter, null);
            }

            return result;
        }
    }
}
