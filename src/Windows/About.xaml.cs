/*
 * Shows the version text that the caller puts in AppVersion, and closes on its button.
 */
using System.Windows;

namespace Folder_Sync_Lord.Windows
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    {
        public string AppVersion { get; set; }

        public About()
        {
            InitializeComponent();
        }

        /// <summary>
        /// AppVersion is read only when the window loads, so it must be set before the window is
        /// shown. A null value shows just "Version ".
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tVersion.Text = "Version " + AppVersion;
        }

        private void bClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
