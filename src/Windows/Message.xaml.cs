/*
 * A general-purpose dialog. The caller sets its title, its text and whether Cancel shows through
 * three properties. ShowDialog then returns true for OK and false for Cancel.
 */
using System.Windows;

namespace Folder_Sync_Lord.Windows
{
    /// <summary>
    /// Interaction logic for Message.xaml
    /// </summary>
    public partial class Message : Window
    {
        /// <summary>
        /// These properties pass straight through to the window and its controls, which exist only
        /// after the constructor's InitializeComponent call.
        /// </summary>
        public string AMessage1Title
        {
            get { return this.Title; }
            set { this.Title = value; }
        }

        public Visibility AMessage3VisibleCancel
        {
            get { return bCancel.Visibility; }
            set { bCancel.Visibility = value; }
        }

        public string AMessage4Message
        {
            get { return tMessage.Text; }
            set { tMessage.Text = value; }
        }

        public Message()
        {
            InitializeComponent();
        }

        private void bOK_Click(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult works only on a window opened with ShowDialog.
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
