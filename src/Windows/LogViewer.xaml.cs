/*
 * Shows the text of Data\log.txt under the application's startup folder, and closes on its button.
 */
using System.IO;
using System.Windows;

namespace Folder_Sync_Lord.Windows
{
    /// <summary>
    /// Interaction logic for LogViewer.xaml
    /// </summary>
    public partial class LogViewer : Window
    {
        public LogViewer()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The file is read once, when the window loads, so any log lines written later appear
            // only after the window is reopened.
            tLog.Text = File.ReadAllText(System.Windows.Forms.Application.StartupPath + @"\Data\log.txt");
        }

        private void bClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
