/*
 * A yes-or-no dialog: Accept makes ShowDialog return true, and Cancel makes it return false.
 */
using System.Windows;

namespace Folder_Sync_Lord.Windows
{
    /// <summary>
    /// Interaction logic for StartUp.xaml
    /// </summary>
    public partial class StartUp : Window
    {
        public StartUp()
        {
            InitializeComponent();
        }

        private void bAccept_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult is valid only for a window opened with ShowDialog; WPF throws
            // otherwise.
            this.DialogResult = true;
            this.Close();
        }

        private void bCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
