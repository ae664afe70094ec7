/*
 * A window that copies modified or new files one way between two folder roots and hands the other
 * side's new files, with the delete options, to a BGWRKRSync worker. The caller fills the four
 * file lists and src/trg before the window loads. Window_Loaded shows their counts and can start
 * the run itself. bStart_Click chooses the direction, creates the destination folders, then polls
 * the worker on the UI thread with DoEvents until it completes. bStop_Click only sets the stop
 * flag that this loop reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

using Folder_Sync_Lord.Data;
using Folder_Sync_Lord.Classes;

namespace Folder_Sync_Lord.Windows
{
    /// <summary>
    /// Interaction logic for Merging.xaml
    /// </summary>
    public partial class Merging : Window
    {
        /// <summary>
        /// Set by bStop_Click, read by the polling loop in bStart_Click and cleared at the start of
        /// each run.
        /// </summary>
        bool stop = false;
        public bool autostart = false;
        /// <summary>
        /// Src lists hold files new or modified on the src side and Trg lists those on the trg
        /// side; the radio buttons pick which list is copied and which new list goes to the worker
        /// for deletion.
        /// </summary>
        public List<FileSL> FilesSrcNew = new List<FileSL>();
        public List<FileSL> FilesSrcMod = new List<FileSL>();
        public List<FileSL> FilesTrgNew = new List<FileSL>();
        public List<FileSL> FilesTrgMod = new List<FileSL>();

        /// <summary>
        /// Both folder lists are passed to the worker as they are; nothing in this window reads
        /// them.
        /// </summary>
        public ArrayList FoldersFullNameTMP = new ArrayList();

        public ArrayList FoldersFullNameTMP1 = new ArrayList();

        public string src = "";
        public string trg = "";


        public Merging()
        {
            InitializeComponent();
            Methods mtd = new Methods();
            this.Background = new ImageBrush(mtd.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\img.jpg"));

        }
        /// <summary>
        /// The counts come from the lists as they stand when the window loads, so the lists must be
        /// filled before it is shown.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tM1.Text = FilesSrcMod.Count.ToString();
            tM2.Text = FilesTrgMod.Count.ToString();
            tC1.Text = FilesSrcNew.Count.ToString();
            tC2.Text = FilesTrgNew.Count.ToString();
            if (autostart == true)
            {
                bStart_Click(sender, e);
            }
        }

        private void cModified_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.stpM1.IsEnabled = false;
            }
            catch { }
        }
        private void cNew_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.stpC1.IsEnabled = false;
            }
            catch { }
        }

        private void cModified_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.stpM1.IsEnabled = true;
            }
            catch { }
        }
        private void cNew_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.stpC1.IsEnabled = true;
            }
            catch { }
        }

        private void bStart_Click(object sender, RoutedEventArgs e)
        {
            stop = false;
            bStart.IsEnabled = false;
            bStop.IsEnabled = true;

            List<FileSL> FilesMod = new List<FileSL>();
            List<FileSL> FilesNewCopy = new List<FileSL>();
            List<FileSL> FilesNewDelete = new List<FileSL>();

            string Source = src;
            string Target = trg;

            // If cNew is also checked, its radio choice sets Source and Target again, so the
            // new-file direction decides the roots the worker gets.
            if (cModified.IsChecked == true)
            {
                if (rbMSTT.IsChecked == true)
                {
                    // This shares the field's list rather than copying it, so the FileSL objects
                    // changed below are the caller's objects too.
                    FilesMod = FilesSrcMod;
                }
                else if (rbMTTS.IsChecked == true)
                {
                    Source = trg;
                    Target = src;
                    FilesMod = FilesTrgMod;
                }
            }

            if (cNew.IsChecked == true)
            {
                if (rbNSTT.IsChecked == true)
                {
                    // These are set again because the modified branch above may have swapped the
                    // roots.
                    Source = src;
                    Target = trg;
                    FilesNewCopy = FilesSrcNew;
                    FilesNewDelete = FilesTrgNew;
                }
                else if (rbNTTS.IsChecked == true)
                {
                    Source = trg;
                    Target = src;
                    FilesNewCopy = FilesTrgNew;
                    FilesNewDelete = FilesSrcNew;
                }
                // Creates every missing destination folder before the worker starts. With Source
                // "C:\A", Target "D:\B" and file "C:\A\x\y.txt", destdir becomes "D:\B\x\", which
                // splits into "D:", "B", "x" and "". The loop builds "D:\B" and then "D:\B\x", and
                // it skips the trailing empty segment.
                foreach (FileSL f in FilesNewCopy)
                {
                    string destdir = f.AFSL2FullName;
                    // Rebuilds the destination folder by swapping the root prefix and cutting
                    // the file name off the end; Replace hits every match, so a path repeating
                    // the root text is altered there too.
                    destdir = destdir.Replace(Source, Target);
                    destdir = destdir.Substring(0, destdir.Length - f.AFSL1Name.Length);
                    string[] str = destdir.Split('\\');
                    // The first segment, the drive part, is never checked or created.
                    string s = str[0];
                    for (int i = 1; i < str.Length - 1; i++)
                    {
                        s += "\\" + str[i];
                        if (!Directory.Exists(s))
                        {
                            Directory.CreateDirectory(s);
                        }
                    }
                }
            }

            pbStatus.Value = 0;
            // The bar's value later sums deleted files and copies, so folder deletions never move
            // it.
            pbStatus.Maximum = FilesMod.Count + FilesNewCopy.Count + FilesNewDelete.Count;


            BGWRKRSync bgwrkr = new BGWRKRSync();
            bgwrkr.FilesModCopy = FilesMod;
            bgwrkr.FilesNewCopy = FilesNewCopy;
            bgwrkr.FilesNewDelete = FilesNewDelete;
            bgwrkr.FoldersFullNameTMP = FoldersFullNameTMP;
            bgwrkr.FoldersFullNameTMP1 = FoldersFullNameTMP1;
            bgwrkr.cDeleteFiles = cDeleteFiles.IsChecked.Value;
            bgwrkr.cDeleteFolders = cDeleteFolders.IsChecked.Value;
            // The loop below runs on the UI thread. DoEvents keeps the window responsive and lets
            // bStop_Click run, and each pass copies the worker's counters into the text blocks.
            bgwrkr.Start(Source, Target);
            do
            {
                // On stop, the worker is asked to cancel, and this waits, still pumping events,
                // until it reports completion.
                if (stop == true)
                {
                    tStatus.Text = "Interrupted";
                    bgwrkr.bw.CancelAsync();
                    do
                    {
                        System.Windows.Forms.Application.DoEvents();
                    } while (bgwrkr.completed == false);
                }
                System.Windows.Forms.Application.DoEvents();
                tDeletedFiles.Text = bgwrkr.filesdeleted.ToString();
                tDeletedFolders.Text = bgwrkr.foldersdeleted.ToString();
                tModified.Text = bgwrkr.filescopiedmod.ToString();
                tNew.Text = bgwrkr.filescopiednew.ToString();
                tStatus.Text = bgwrkr.reporter;
                pbStatus.Value = bgwrkr.filesdeleted + bgwrkr.filescopiedmod + bgwrkr.filescopiednew;
            } while (bgwrkr.completed == false);

            // Always true once the loop exits. A stopped run keeps its progress, is labelled
            // Interrupted and can be started again now that its worker has finished.
            if (bgwrkr.completed == true)
            {
                tDeletedFiles.Text = bgwrkr.filesdeleted.ToString();
                tDeletedFolders.Text = bgwrkr.foldersdeleted.ToString();
                tModified.Text = bgwrkr.filescopiedmod.ToString();
                tNew.Text = bgwrkr.filescopiednew.ToString();
                if (stop == true)
                {
                    tStatus.Text = "Interrupted";
                    bStart.IsEnabled = true;
                }
                else
                {
                    pbStatus.Value = pbStatus.Maximum;
                    tStatus.Text = "Completed";
                }
            }



            // Every file handled in the run is listed; the delete list gets a dark red brush
            // string on its shared FileSL objects before it is added.
            List<FileSL> AllF = new List<FileSL>();
            AllF.AddRange(FilesMod);
            AllF.AddRange(FilesNewCopy);
            foreach (FileSL f in FilesNewDelete)
            {
                f.AFSL7Brush = System.Windows.Media.Brushes.DarkRed.ToString();
            }
            AllF.AddRange(FilesNewDelete);
            lCAll.ItemsSource = null;
            lCAll.ItemsSource = AllF;


            // After a run that completes normally, Start stays disabled, so that window can sync
            // only once.
            bStop.IsEnabled = false;
        }

        private void bStop_Click(object sender, RoutedEventArgs e)
        {
            // Only sets the flag; the running loop in bStart_Click sees it on its next pass,
            // cancels the worker and enables Start again once the worker has finished.
            stop = true;
            bStop.IsEnabled = false;
        }

        /// <summary>
        /// Searches depth-first for the first visual whose exact runtime type equals type, so
        /// subclasses do not match. ApplyTemplate first makes templated children such as a
        /// ListView's ScrollViewer exist. It returns the element itself on a match, or null if
        /// nothing matches.
        /// </summary>
        public System.Windows.Media.Visual GetDescendantByType(System.Windows.Media.Visual element, System.Type type)
        {
            if (element == null) return null;
            if (element.GetType() == type) return element;
            System.Windows.Media.Visual foundElement = null;
            if (element is FrameworkElement) (element as FrameworkElement).ApplyTemplate();
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(element); i++)
            {
                System.Windows.Media.Visual visual = System.Windows.Media.VisualTreeHelper.GetChild(element, i) as System.Windows.Media.Visual;
                foundElement = GetDescendantByType(visual, type);
                if (foundElement != null)
                    break;
            }
            return foundElement;
        }
        /// <summary>
        /// Copies the list's horizontal scroll offset to the ScrollViewer found in scrollViewer1,
        /// which is scrollViewer1 itself if it is exactly that type. This keeps the two scrolled
        /// together sideways.
        /// </summary>
        private void lCAll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer scrollViewer = GetDescendantByType(lCAll, typeof(ScrollViewer)) as ScrollViewer;
            ScrollViewer scrollViewer2 = GetDescendantByType(scrollViewer1, typeof(ScrollViewer)) as ScrollViewer;
            scrollViewer2.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset);
        }
    }
}
