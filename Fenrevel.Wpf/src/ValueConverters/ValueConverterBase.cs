using System;
using System.Globalization;
using System.Windows.Data;

namespace Fenrevel.Wpf.ValueConverters
{
    /// <summary>
    /// Base for one-way converters: only Convert is written, converting back is not supported.
    /// </summary>
    public abstract class ValueConverterBase : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
