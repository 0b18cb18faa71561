using System;
using System.Windows;
using System.Windows.Media;
using PelveRo;

namespace Example
{
    /// <summary>
    /// Shows a ColorPicker in a window whose title follows the selected colour.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var picker = new ColorPicker
            {
                OriginalColor = Colors.SteelBlue,
                SelectedColor = Colors.SteelBlue
            };
            var window = new Window { Content = picker, Width = 480, Height = 280 };
            picker.OnColorChanged += (sender, e) => window.Title = picker.SelectedColor.GetHexadecimalValue();
            new Application().Run(window);
        }
    }
}
