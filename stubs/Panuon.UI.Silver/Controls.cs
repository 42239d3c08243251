// Stand-in for the Panuon.UI.Silver control library, which no registry here serves.
// Only the members that the program calls are here.
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Panuon.UI.Silver
{
    /// <summary>
    /// An on/off switch: a toggle button whose IsChecked is the state.
    /// </summary>
    public class Switch : ToggleButton
    {
    }

    /// <summary>
    /// Shows a message while work goes on.
    /// </summary>
    public static class PendingBox
    {
        /// <summary>
        /// Shows the message without blocking; Close() on the returned window takes it away.
        /// </summary>
        public static Window Show(string message, string caption)
        {
            Window window = new Window
            {
                Title = caption,
                Content = message,
                Padding = new Thickness(20),
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Owner = Application.Current?.MainWindow,
            };
            window.Show();
            return window;
        }
    }
}
