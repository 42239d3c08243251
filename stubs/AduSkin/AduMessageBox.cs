// Stand-in for the AduSkin control library, which no registry here serves.
// Only the message boxes that the program calls are here.
using System.Windows;
using System.Windows.Controls;

namespace AduSkin.Controls.Metro
{
    /// <summary>
    /// Message boxes.
    /// </summary>
    public static class AduMessageBox
    {
        /// <summary>
        /// Shows the text with the given buttons and returns the one chosen.
        /// </summary>
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(text, caption, button);
        }

        /// <summary>
        /// Asks a yes/no question with the given button texts; Yes or No is returned.
        /// </summary>
        public static MessageBoxResult ShowYesNo(string text, string caption, string yesText, string noText)
        {
            MessageBoxResult result = MessageBoxResult.No;
            Window window = new Window
            {
                Title = caption,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            Button yes = new Button { Content = yesText, Margin = new Thickness(5), MinWidth = 80, IsDefault = true };
            Button no = new Button { Content = noText, Margin = new Thickness(5), MinWidth = 80, IsCancel = true };
            yes.Click += (s, e) => { result = MessageBoxResult.Yes; window.Close(); };
            no.Click += (s, e) => window.Close();
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(yes);
            buttons.Children.Add(no);
            StackPanel panel = new StackPanel { Margin = new Thickness(15) };
            panel.Children.Add(new TextBlock { Text = text, Margin = new Thickness(5, 5, 5, 15) });
            panel.Children.Add(buttons);
            window.Content = panel;
            window.ShowDialog();
            return result;
        }
    }
}
