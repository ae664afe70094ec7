/*
 * Lets the user pick a folder from a tree of the desktop and the logical drives, and loads each
 * folder's subfolders only when its node is first expanded. Every node keeps its full path in Tag
 * and starts with the shared placeholder dNode as its only child, and folder_Expanded swaps that
 * placeholder for real subfolder nodes. Clicking a node toggles it and copies its path into the
 * text box. Select then copies the text box into SelectedFolderPath and closes with DialogResult
 * true, while Cancel closes with false.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Folder_Sync_Lord.Classes;

namespace Folder_Sync_Lord.Windows
{
    /// <summary>
    /// Interaction logic for PKExplorer.xaml
    /// </summary>
    public partial class PKExplorer : Window
    {
        /// <summary>
        /// Set on every node click and again from the text box when Select is pressed, so a path
        /// the user typed by hand also wins.
        /// </summary>
        public string SelectedFolderPath { get; set; }

        /// <summary>
        /// The placeholder child, a null reference, marks a node whose subfolders have not been
        /// read yet; folder_Expanded detects it by reference comparison.
        /// </summary>
        object dNode = null;
        Logger log = new Logger();

        public PKExplorer()
        {
            InitializeComponent();
            

            Methods method = new Methods();
            // The background image is loaded from Data\img.jpg under the application's startup
            // folder.
            brdrAll.Background = new ImageBrush(method.GetImage(System.Windows.Forms.Application.StartupPath + @"\Data\img.jpg"));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            #region Desktop Folder

            //Create the TreeView Item Object
            TreeViewItem desktopnode = new TreeViewItem();
            //Set the info and tag of the node.
            desktopnode.Header = (Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\");
            // The trailing backslash keeps the desktop Tag in the same form as drive roots such as
            // "C:\".
            desktopnode.Tag = (Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\");
            //General Font for the folder
            desktopnode.FontWeight = FontWeights.Normal;
            //Add a dummy node
            desktopnode.Items.Add(dNode);
            //Handle the Expanded event
            desktopnode.Expanded += new RoutedEventHandler(folder_Expanded);
            //Add the item to the Drive Folder treeview
            tvExplorer.Items.Add(desktopnode);

            #endregion

            #region Computer folders

            //Create Node Items for the Treeview
            foreach (string drive in System.IO.Directory.GetLogicalDrives())
            {
                TreeViewItem item = new TreeViewItem();
                item.Header = drive;
                item.Tag = drive;
                item.FontWeight = FontWeights.Normal;
                item.Items.Add(dNode);
                item.Expanded += new RoutedEventHandler(folder_Expanded);
                tvExplorer.Items.Add(item);
            }
            #endregion

            // Pre-fills the desktop path, so pressing Select without clicking anything returns the
            // desktop.
            txtbxPath.Text = (Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\");
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SelectedFolderPath = txtbxPath.Text;
            }
            catch (Exception ex)
            {
                log.AppendLog("Explorer: " + ex.Message);
            }
            // DialogResult is set to true even if the assignment above failed and was logged.
            this.DialogResult = true;
            this.Close();
        }

        private void btnCreateFolder_Click(object sender, RoutedEventArgs e)
        {
            TreeViewItem tvi = (TreeViewItem)tvExplorer.SelectedItem;
           

            // The folder is made under the selected tree item, where its node goes; with nothing
            // selected it is made under the path in the text box and no node is added.
            string nodePath = tvi == null ? txtbxPath.Text : tvi.Tag.ToString();
            // Tries "New Folder0" to "New Folder100" and creates the first free name; if all 101
            // exist, nothing is created. A folder that cannot be made is logged.
            try
            {
                for (int v = 0; v <= 100; v++)
                {
                    if (!Directory.Exists(Path.Combine(nodePath, "New Folder" + v)))
                    {
                        System.IO.Directory.CreateDirectory(Path.Combine(nodePath, "New Folder" + v));
                        TreeViewItem item = new TreeViewItem();
                        item.Header = "New Folder" + v;
                        item.Tag = Path.Combine(nodePath, "New Folder" + v);
                        item.FontWeight = FontWeights.Normal;
                        item.Items.Add(dNode);
                        item.Expanded += new RoutedEventHandler(folder_Expanded);
                        if (tvi != null)
                            tvi.Items.Add(item);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                log.AppendLog("Explorer: " + ex.Message);
            }
        }

        void folder_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            if (item.Items.Count > 0)
            {
                // Only a node still holding the placeholder is filled, so expanding the same node
                // again does not re-read the disk or duplicate children.
                if (item.Items[0] == dNode)
                {
                    string folderPath = item.Tag.ToString();
                    // The placeholder is cleared before reading; if GetDirectories throws (for
                    // example, access denied), the node stays empty and is never retried.
                    item.Items.Clear();
                    try
                    {
                        foreach (string dir in System.IO.Directory.GetDirectories(folderPath))
                        {
                            TreeViewItem subitem = new TreeViewItem();
                            // Shows only the last path segment, e.g. "C:\Users\Docs" becomes
                            // "Docs", while Tag keeps the full path.
                            subitem.Header = dir.Substring(dir.LastIndexOf(@"\") + 1);
                            subitem.Tag = dir;
                            subitem.FontWeight = FontWeights.Normal;
                            subitem.Items.Add(dNode);
                            subitem.Expanded += new RoutedEventHandler(folder_Expanded);
                            item.Items.Add(subitem);
                        }
                    }
                    catch (Exception ex)
                    {
                        log.AppendLog("Explorer: " + ex.Message);
                    }
                }
            }
        }

        private void tvExplorer_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
             
                // With nothing selected, this is null, and the IsExpanded access below throws; the
                // exception is logged.
                TreeViewItem selectedValue = (TreeViewItem)tvExplorer.SelectedItem;

                if (selectedValue.IsExpanded == true)
                {
                    selectedValue.IsExpanded = false;
                    SelectedFolderPath = selectedValue.Tag.ToString();
                    txtbxPath.Text = SelectedFolderPath;
                }
                else
                {
                    selectedValue.IsExpanded = true;
                    SelectedFolderPath = selectedValue.Tag.ToString();
                    txtbxPath.Text = SelectedFolderPath;
                    // Setting IsExpanded can already raise Expanded and fill the node; this direct
                    // call then finds no placeholder and does nothing, otherwise it fills the
                    // node.
                    folder_Expanded(selectedValue, e);
                }
               
                
            }
            catch (Exception ex)
            {
                log.AppendLog("Explorer: " + ex.Message);
            }
        }

        private void txtbxPath_MouseMove(object sender, MouseEventArgs e)
        {
            // Mirrors the current path into the tooltip text so that long paths cut off in the box
            // can be read in full.
            txtblPathToolTip.Text = txtbxPath.Text;
        }

    }
}
