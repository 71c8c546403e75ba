/*
 * WPF binding converter between a XAML string and a FlowDocument: Convert parses the string with
 * XamlReader, and ConvertBack writes the document back with XamlWriter.
 */
using System;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Markup;

namespace AutomationManager.Common.Converters
{
    [ValueConversion(typeof(string), typeof(FlowDocument))]
    public class FlowDocumentToXamlConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var flowDocument = new FlowDocument();
            // A null source yields an empty FlowDocument; a non-string value, or XAML whose root
            // is not a FlowDocument, throws on the casts.
            if (value != null)
            {
                var xamlString = (string)value;
                flowDocument = (FlowDocument)XamlReader.Parse(xamlString);
            }
            return flowDocument;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // A null document becomes an empty string rather than null.
            if (value == null)
            {
                return string.Empty;
            }
            var fd = (FlowDocument)value;
            return XamlWriter.Save(fd);
        }
    }
}
