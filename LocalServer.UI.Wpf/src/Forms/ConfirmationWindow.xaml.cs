using System.Windows;

namespace LocalServer.UI.Wpf.Forms
{
    /// <summary>
    /// Shows the operation's text; ShowDialog returns true only after the confirm button.
    /// </summary>
    public partial class ConfirmationWindow : Window
    {
        public ConfirmationWindow(string text)
        {
            InitializeComponent();
            MessageText.Text = text;
        }

        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
