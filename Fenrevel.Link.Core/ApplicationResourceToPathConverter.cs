using System;
using System.Globalization;
using System.Windows.Data;
using Fenrevel.Wpf.ValueConverters;

namespace Fenrevel.Link.Core
{
    internal sealed class ApplicationResourceToPathConverter : ValueConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string path)
            {
                return $"pack://application:,,,/{path}";
            }
            
            return Binding.DoNothing;
        }
    }
}
