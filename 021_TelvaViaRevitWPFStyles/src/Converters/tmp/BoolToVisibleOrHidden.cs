/*
 * Maps a bool to Visibility for WPF bindings, using Hidden rather than Collapsed so the element
 * keeps its layout space.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TelvaVia.Revit.WPFStyles.Converters.tmp
{
    /// <summary>true shows, false hides (keeping the space).</summary>
    public class BoolToVisibleOrHidden : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything but a boxed true, including null, gives Hidden.
            return value is bool b && b ? Visibility.Visible : Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only Visible maps back to true; Hidden and Collapsed both give false.
            return value is Visibility v && v == Visibility.Visible;
        }
    }
}
