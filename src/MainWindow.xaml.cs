/*
 * Compares a source folder with a target folder and shows the files of each side as same, modified
 * or new, in two list boxes whose scrolling is kept in step. Settings live in one AppData object:
 * Starting loads or creates it from the constructor, Window_Loaded fills the comboboxes from it,
 * and Window_Closing writes it back. bList_Click scans both folders and then compares them both
 * ways, each time with a background worker. It polls the worker on the UI thread with DoEvents, so
 * the Stop button can set the shared stop flag mid-run. The results stay in the FileSL lists and
 * the TMP ArrayLists, where BindLists, bMerge_Click and the auto-run step read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Folder_Sync_Lord.Classes;
using Folder_Sync_Lord.Data;
using Folder_Sync_Lord.Windows;

namespace Folder_Sync_Lord
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Replaced by the deserialized object in Starting when app.xml exists; every later change
        /// is saved by passing this same instance to SerializeToXMLSingle.
        /// </summary>
        AppData appdata = new AppData();
        XMLMethods xmlmth = new XMLMethods();
        Logger log = new Logger();
        Methods mth = new Methods();

        /// <summary>
        /// The source-side results of the last compare: N holds same files, New holds new files and
        /// Mod holds modified files. They are taken from BGWRKRCompare's FilesN, FilesNew and
        /// FilesMod and cleared at the start of each run.
        /// </summary>
        List<FileSL> FilesSrcN = new List<FileSL>();
        List<FileSL> FilesSrcNew = new List<FileSL>();      
        List<FileSL> FilesSrcMod=new List<FileSL>();

        /// <summary>
        /// The target-side results, from the second compare pass, in which the target lists are the
        /// primary input and the source lists the secondary one.
        /// </summary>
        List<FileSL> FilesTrgN = new List<FileSL>();
        List<FileSL> FilesTrgNew = new List<FileSL>();
        List<FileSL> FilesTrgMod = new List<FileSL>();

        /// <summary>
        /// These point at the lists the scanner built for the source folder once FolderScanner
        /// finishes. They are the primary input of the source compare pass and the secondary input
        /// of the target pass.
        /// </summary>
        ArrayList FilesNameTMP = new ArrayList();
        ArrayList FilesFullNameTMP = new ArrayList();
        ArrayList FilesLengthTMP = new ArrayList();
        ArrayList FilesLastAccessTimeTMP = new ArrayList();
        ArrayList FilesLastWriteTimeTMP = new ArrayList();
        ArrayList FilesCreationTimeTMP = new ArrayList();
        ArrayList FoldersNameTMP = new ArrayList();
        ArrayList FoldersFullNameTMP = new ArrayList();

        /// <summary>
        /// The same scanner lists for the target folder. The roles in the two compare passes are
        /// the reverse of those of the unsuffixed set.
        /// </summary>
        ArrayList FilesNameTMP1 = new ArrayList();
        ArrayList FilesFullNameTMP1 = new ArrayList();
        ArrayList FilesLengthTMP1 = new ArrayList();
        ArrayList FilesLastAccessTimeTMP1 = new ArrayList();
        ArrayList FilesLastWriteTimeTMP1 = new ArrayList();
        ArrayList FilesCreationTimeTMP1 = new ArrayList();
        ArrayList FoldersNameTMP1 = new ArrayList();
        ArrayList FoldersFullNameTMP1 = new ArrayList();

        /// <summary>
        /// Start is set when a run begins, and each timer tick measures the time from it to now.
        /// </summary>
        TimeSpan ExecutionTime;
        DateTime ExecutionStartTime;
        DateTime ExecutionStopTime;
        /// <summary>
        /// bList_Click replaces this with a new timer on each run. It ticks every 100 ms and is
        /// stopped at completion or by Stop.
        /// </summary>
        public DispatcherTimer dispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// Set by bStop_Click and cleared at the start of bList_Click. The polling loops check it
        /// on every pass, and it can change mid-run only because those loops pump messages with
        /// DoEvents.
        /// </summary>
        public bool stop;

        public MainWindow()
        {
            InitializeComponent();

            // The background image is read from Data\img.jpg under the executable's folder.
            this.Background = new ImageBrush(mth.GetImage(System.Windows.Forms.Application.StartupPath + @"\Data\img.jpg"));
                  
            // Runs in the constructor, before the window is shown, because WindowStartupLocation
            // only takes effect if it is set before the first show.
            Starting();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // log.txt is emptied on each load, before the first AppendLog call of the session.
            File.WriteAllText(System.Windows.Forms.Application.StartupPath + @"\Data\log.txt", ""); // Reset Log txt
            log.AppendLog("Application Started");

            //Check for First time use
            if (!appdata.mStartUp)
            {
                // mStartUp is false only until this dialog has once been accepted, and Starting
                // sets it false when app.xml was missing. Accepting saves true at once; cancelling
                // closes the window.
                StartUp win = new StartUp();
                win.Owner = this;
                win.ShowDialog();
                if (win.DialogResult == true)
                {
                    appdata.mStartUp = true;
                    xmlmth.SerializeToXMLSingle(appdata);
                }
                else
                {
                    // Close raises Window_Closing, which saves the current appdata.
                    Close();
                }
            }

            // Set and saved on every load.
            appdata.mFirstRun = true;
            xmlmth.SerializeToXMLSingle(appdata);

            //Load data
            miMTO.IsChecked = appdata.mMulti;
            miAuto.IsChecked = appdata.mAuto;

            // Restores the combobox histories that Window_Closing saved, so entries added in one
            // session appear in the next.
            foreach (string ts in appdata.mSources)
            {
                tCompareSrc.Items.Add(ts);
            }

            foreach (string tt in appdata.mTargets)
            {
                tCompareTrg.Items.Add(tt);
            }

            foreach (string tf in appdata.mFilters)
            {
                cManualFilters.Items.Add(tf);
            }

            // The latest folders are the ones bList_Click saved after its last successful
            // validation.
            tCompareSrc.Text = appdata.mLatestSource;
            tCompareTrg.Text = appdata.mLatestTarget;
        }      

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The size and position are rounded to whole units for the saved settings, and
            // Starting applies them on the next start.
            appdata.mTop = Math.Round(this.Top, 0);
            appdata.mLeft = Math.Round(this.Left, 0);
            appdata.mHeigth = Math.Round(this.Height, 0);
            appdata.mWidth = Math.Round(this.Width, 0);
            // Only Maximized is stored as true; a minimized window is saved as not maximized.
            appdata.mWindowState = this.WindowState == System.Windows.WindowState.Maximized;
                      
            //Save List Values From Comboboxes
            ArrayList tsources = new ArrayList();
            ArrayList ttargets = new ArrayList();
            ArrayList tfilters = new ArrayList();
           
            // Each item is read as a string, and this code only ever adds strings to these
            // comboboxes.
            foreach (string s in tCompareSrc.Items)
            {
                tsources.Add(s);
            }

            foreach (string s in tCompareTrg.Items)
            {
                ttargets.Add(s);
            }

            foreach (string s in cManualFilters.Items)
            {
                tfilters.Add(s);
            }

            // The saved lists are replaced whole, so a cleared combobox is saved as an empty list.
            appdata.mSources = tsources;
            appdata.mTargets = ttargets;
            appdata.mFilters = tfilters;
            appdata.mMulti = miMTO.IsChecked;
            appdata.mAuto = miAuto.IsChecked;

            xmlmth.SerializeToXMLSingle(appdata);
        }

        #region Privates

        /// <summary>
        /// Creates the BackUp and Data folders when missing, then loads app.xml or writes defaults
        /// to it, then applies the saved window state. The defaults are a 699 by 451 window, multi
        /// on, auto off, empty histories, and mStartUp false so that Window_Loaded shows the
        /// StartUp dialog.
        /// </summary>
        private void Starting()
        {
            if (!Directory.Exists(System.Windows.Forms.Application.StartupPath + @"\BackUp"))
            {
                Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + @"\BackUp");
            }

            if (!Directory.Exists(System.Windows.Forms.Application.StartupPath + @"\Data"))
            {
                Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + @"\Data");
            }

            // On a first run the defaults are written at once, so app.xml exists from then on.
            if (!File.Exists(System.Windows.Forms.Application.StartupPath + @"\Data\app.xml"))
            {
                appdata.mTop = 0;
                appdata.mLeft = 0;
                appdata.mHeigth = 451;
                appdata.mWidth= 699;
                appdata.mStartUp = false;
                appdata.mFirstRun = false;
                appdata.mMulti = true;
                appdata.mAuto = false;
                appdata.mSources = new ArrayList();
                appdata.mTargets = new ArrayList();
                appdata.mFilters = new ArrayList();
                appdata.mLatestSource = "";
                appdata.mLatestTarget = "";

                xmlmth.SerializeToXMLSingle(appdata);
            }
            else
            {
                appdata = xmlmth.DeserializeFromXMLSingle();
            }


             // A maximized state overrides the saved position and size.
             if(appdata.mWindowState)
            {
                 this.WindowState = System.Windows.WindowState.Maximized;
            }
            else
            {
                // A zero Top or Left is taken to mean no saved position. A window saved at Left 0,
                // Top 120 therefore reopens centered, while its size is still restored.
                if ((appdata.mTop == 0) || (appdata.mLeft == 0))
                {
                    this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                }
                else
                {                   
                    this.Top = appdata.mTop;
                    this.Left = appdata.mLeft;
                }
                this.Width = appdata.mWidth;
                this.Height = appdata.mHeigth;
            }

          
        }

        /// <summary>
        /// Shows the folder picker as a modal dialog. It returns the chosen path, or the sentinel
        /// "N/A" on cancel or on any exception, and callers test for that sentinel.
        /// </summary>
        private string SelectFolder()
        {
            try
            {
                PKExplorer win = new PKExplorer();
                win.Owner = this;
                win.ShowDialog();
                if (win.DialogResult == true)
                {
                    return win.SelectedFolderPath;
                }
                else
                {
                    return "N/A";
                }
            }
            catch
            {
                return "N/A";
            }
        }

        /// <summary>
        /// Toggles every input during a run. bStop gets the opposite value, so while a run is in
        /// progress Stop is the only one of these controls that is enabled. Merge is handled on its
        /// own in bList_Click.
        /// </summary>
        private void EnableInputs(bool enable)
        {
            bSelectSource.IsEnabled = enable;
            bClearSource.IsEnabled = enable;
            tCompareSrc.IsEnabled = enable;
            tCompareTrg.IsEnabled = enable;
            bSelectTarget.IsEnabled = enable;
            bClearTarget.IsEnabled = enable;
            bList.IsEnabled = enable;
            chkViewUFiles.IsEnabled = enable;
            chkViewModFiles.IsEnabled = enable;
            chkViewNewFiles.IsEnabled = enable;
            lstbxSrc.IsEnabled = enable;
            lstbxTrg.IsEnabled = enable;
            menu1.IsEnabled = enable;
            cManualFilters.IsEnabled = enable;
            bAddFilter.IsEnabled = enable;
            bRemoveFilter.IsEnabled = enable;
            bClearFilter.IsEnabled = enable;

            bStop.IsEnabled = !enable;
        }

        /// <summary>
        /// Starts a BGWRKRList on one folder and blocks the caller until it finishes, pumping
        /// messages so the counters refresh and Stop can be clicked. When stopped, it cancels the
        /// worker, waits for its completed flag and returns without touching the ref lists or inf.
        /// When the scan finishes, it points the ref lists at the scanner's lists and records the
        /// totals on inf.
        /// </summary>
        public void FolderScanner(ref SrcTrg inf, 
                                    ref TextBlock tfiles, 
                                    ref TextBlock tfolders, 
                                    ref TextBlock tsize,
                                    ref ArrayList FilesName1,
                                    ref ArrayList FilesFullName1,
                                    ref ArrayList FilesLength1,
                                    ref ArrayList FilesLastAccessTime1,
                                    ref ArrayList FilesLastWriteTime1,
                                    ref ArrayList FilesCreationTime1,
                                    ref ArrayList FoldersName1,
                                    ref ArrayList FoldersFullName1,
                                    string trg)
        {
            BGWRKRList ListScanner = new BGWRKRList();
            // Receives the filter list, the folder being scanned, and the other side's folder path
            // as trg.
            ListScanner.Start(inf.A3STFilters, inf.A1STSource, trg);
                   
            do
            {
                if (stop)
                {
                    ListScanner.bw.CancelAsync();
                    // Keeps pumping messages until the worker sets completed after the cancel, so
                    // the caller resumes only once the worker is done.
                    do { System.Windows.Forms.Application.DoEvents(); } while (ListScanner.completed != true);
                    return;
                }

                System.Windows.Forms.Application.DoEvents();

                // The counters are read from the scanner's lists while it is still filling them,
                // so they grow during the scan.
                tsize.Text = mth.FileSize(ListScanner.tmpsize);
                tfiles.Text = ListScanner.FilesName.Count.ToString();
                tfolders.Text = ListScanner.FoldersName.Count.ToString();
              
            }
            while (ListScanner.completed != true);

            // Always true once the loop exits normally; the counters are written once more so they
            // show the final values.
            if (ListScanner.completed==true)
            {
                // These assign references, so the caller's fields now refer to the scanner's own
                // ArrayLists rather than to copies.
                FilesName1 = ListScanner.FilesName;
                FilesFullName1 = ListScanner.FilesFullName; 
                FilesLength1 = ListScanner.FilesLength; 
                FilesLastAccessTime1 = ListScanner.FilesLastAccessTime; 
                FilesLastWriteTime1 = ListScanner.FilesLastWriteTime; 
                FilesCreationTime1 = ListScanner.FilesCreationTime; 
                FoldersName1 = ListScanner.FoldersName; 
                FoldersFullName1 = ListScanner.FoldersFullName; 
            

                tsize.Text = mth.FileSize(ListScanner.tmpsize);
                tfiles.Text = ListScanner.FilesName.Count.ToString();
                tfolders.Text = ListScanner.FoldersName.Count.ToString();

                // The totals are stored on inf; the counters shown on screen come from the same
                // values.
                inf.A4STTotalFiles= ListScanner.FilesName.Count; 
                inf.A5STTotalFolders= ListScanner.FoldersName.Count; 
                inf.A6STTotalSize= ListScanner.tmpsize;

            }
        }

        /// <summary>
        /// Orders the list by AFSL2FullName. Each entry becomes the string full name + "/" +
        /// original index. ArrayList.Sort orders these strings with the default comparer, and the
        /// index is parsed back to rebuild the list. Example: names C:\b.txt at 0 and C:\a.txt at 1
        /// give keys "C:\b.txt/0" and "C:\a.txt/1". They sort to the a key first, which yields
        /// indexes 1 and then 0.
        /// </summary>
        public void SortByFullName(ref List<FileSL> inlist)
        {
            List<FileSL> templist = new List<FileSL>();
            ArrayList list = new ArrayList();

            for (int i = 0; i <= inlist.Count - 1; i++)
            {
                FileSL fsl = inlist[i];
                // Null entries get no key, so they are dropped from the result.
                if (fsl != null)
                {
                    list.Add(fsl.AFSL2FullName + @"/" + i);
                }
            }

            list.Sort();

            for (int i = 0; i <= list.Count - 1; i++)
            {
                // The index is read as the piece after the first '/', so this relies on full names
                // that contain no '/'.
                int index = int.Parse(list[i].ToString().Split('/')[1]);
                templist.Add(inlist[index]);
            }
            // Because the parameter is ref, the caller's variable now refers to this new list, and
            // the list it held before is left unchanged.
            inlist = templist;
        }

        #endregion

        #region Buttons

        /// <summary>
        /// A path is added only if it is not already listed. Picking a path that is already listed
        /// leaves the current text as it is.
        /// </summary>
        private void bSelectSource_Click(object sender, RoutedEventArgs e)
        {
            string src = SelectFolder();
            if (src != "N/A")
            {
                if (!tCompareSrc.Items.Contains(src))
                {
                    tCompareSrc.Text = src;
                    tCompareSrc.Items.Add(src);
                }
            }
        }
        private void bSelectTarget_Click(object sender, RoutedEventArgs e)
        {
            string trg = SelectFolder();
            if (trg != "N/A")
            {
                if (!tCompareTrg.Items.Contains(trg))
                {
                    tCompareTrg.Text = trg;
                    tCompareTrg.Items.Add(trg);
                }
            }
        }
        /// <summary>
        /// Clears the history as well as the text, and Window_Closing then saves an empty list.
        /// </summary>
        private void bClearSource_Click(object sender, RoutedEventArgs e)
        {
            tCompareSrc.Items.Clear();
            tCompareSrc.Text = "";
        }
        private void bClearTarget_Click(object sender, RoutedEventArgs e)
        {
            tCompareTrg.Items.Clear();
            tCompareTrg.Text = "";
        }
              
        /// <summary>
        /// "*.*" replaces every other filter. While "*.*" is present, other filters are refused,
        /// and duplicates are ignored. Example: with *.txt and *.doc listed, adding *.* leaves only
        /// *.*. After that, adding *.jpg does nothing until *.* is removed.
        /// </summary>
        private void bAddFilter_Click(object sender, RoutedEventArgs e)
        {
            if (cManualFilters.Text != "")
            {
                string newFilter = cManualFilters.Text;
                if (newFilter == "*.*")
                {
                    cManualFilters.Items.Clear();
                    cManualFilters.Items.Add(newFilter);
                }
                else
                {
                    if (newFilter == "")
                    {
                        return;
                    }
                    if (cManualFilters.Items.Contains("*.*"))
                    {
                        return;
                    }
                    if (!cManualFilters.Items.Contains(newFilter))
                    {
                        cManualFilters.Items.Add(newFilter);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the entry that matches the typed text and clears the text. If the text is not in
        /// the list, nothing changes.
        /// </summary>
        private void bRemoveFilter_Click(object sender, RoutedEventArgs e)
        {
            string filterToRemove = cManualFilters.Text;
            if (filterToRemove != "")
            {
                if (cManualFilters.Items.Contains(filterToRemove))
                {
                    int indext = cManualFilters.Items.IndexOf(filterToRemove);
                    cManualFilters.Items.RemoveAt(indext);

                    cManualFilters.Text = "";
                }

            }
        }

        private void bClearFilter_Click(object sender, RoutedEventArgs e)
        {
            cManualFilters.Items.Clear();
            cManualFilters.Text = "";
        }

        //Stop Whole Thing
        private void bStop_Click(object sender, RoutedEventArgs e)
        {
            // The polling loops in Compare see the flag, cancel their worker and, once it has
            // finished, enable the inputs again and return, leaving Merge disabled.
            stop = true;
            // Disabled straight away so the flag is not set twice. Stopping the timer freezes the
            // elapsed time at the moment of the click.
            bStop.IsEnabled = false;
            dispatcherTimer.Stop();      
        } 
        

        // ******************** MERGING ********************
        private void bMerge_Click(object sender, RoutedEventArgs e)
        {
            // Hands over the lists from the last compare by reference: the modified and new lists
            // of both sides and both folder lists. bList_Click disables Merge when a run starts
            // and enables it only after both compare passes finish.
            Merging win = new Merging();

            win.FilesSrcMod = this.FilesSrcMod;
            win.FilesSrcNew = this.FilesSrcNew;
            win.FilesTrgMod = this.FilesTrgMod;
            win.FilesTrgNew = this.FilesTrgNew;
            win.src = this.tCompareSrc.Text;
            win.trg = this.tCompareTrg.Text;
            win.FoldersFullNameTMP = this.FoldersFullNameTMP;
            win.FoldersFullNameTMP1 = this.FoldersFullNameTMP1;

            win.Owner = this;
            win.ShowDialog();


        }

        private void miLogViewer_Click(object sender, RoutedEventArgs e)
        {
            LogViewer win = new LogViewer();
            win.Owner = this;
            win.ShowDialog();
        }

        private void miAbout_Click(object sender, RoutedEventArgs e)
        {
            About win = new About();
            // The version shown comes from the WinForms ProductVersion of the running assembly.
            win.AppVersion = System.Windows.Forms.Application.ProductVersion;
            win.Owner = this;
            win.ShowDialog();
        }

        private void miExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        

        // ******************** LISTING ********************
        private void bList_Click(object sender, RoutedEventArgs e)
        {
            // The flag is cleared before validation, so a Stop from an earlier run cannot cut this
            // one short.
            stop = false;

            #region Error Checking
            // Each failed check shows a Message dialog with Cancel hidden and returns before any
            // state changes.
            if (System.IO.Directory.Exists(tCompareSrc.Text) != true)
            {
                Message win = new Message();
                win.AMessage1Title = "Program";
                win.AMessage3VisibleCancel = Visibility.Collapsed;
                win.AMessage4Message = "Selected Source Folder does not exist.";
                win.Owner = this;
                win.ShowDialog();
                return;
            }

            if (System.IO.Directory.Exists(tCompareTrg.Text) != true)
            {
                Message win = new Message();
                win.AMessage1Title = "Program";
                win.AMessage3VisibleCancel = Visibility.Collapsed;
                win.AMessage4Message = "Selected Target Folder does not exist.";
                win.Owner = this;
                win.ShowDialog();
                return;
            }

            // At least one view checkbox is needed, because only checked categories are bound to
            // the list boxes.
            if ((chkViewUFiles.IsChecked == false) &&(chkViewNewFiles.IsChecked == false)&&(chkViewModFiles.IsChecked == false))
            {
                Message win = new Message();
                win.AMessage1Title = "Program";
                win.AMessage3VisibleCancel = Visibility.Collapsed;
                win.AMessage4Message = "Please select at least one value on the checkboxes.";
                win.Owner = this;
                win.ShowDialog();
                return;
            }
            #endregion

            // The chosen folders are saved now, not only on close, so they survive even if the run
            // is stopped.
            appdata.mLatestSource = tCompareSrc.Text;
            appdata.mLatestTarget = tCompareTrg.Text;
            xmlmth.SerializeToXMLSingle(appdata);

            // All counters and the elapsed time are reset before scanning starts.
            tTrgFiles.Text = "0";
            tTrgFolders.Text = "0";
            tTrgSize.Text = "0";
            tSrcFiles.Text = "0";
            tSrcFolders.Text = "0";
            tSrcSize.Text = "0";
            tSrcSame.Text = "0";
            tSrcMod.Text = "0";
            tSrcNew.Text = "0";
            tTrgSame.Text = "0";
            tTrgMod.Text = "0";
            tTrgNew.Text="0";
            tScannedElapsed.Text = "00:00:00.000";

            // From here until a return, only Stop is enabled.
            EnableInputs(false);
           
            #region BOOKMARK
            bMerge.IsEnabled = false;

            // A fresh timer is created each run; its 100 ms tick refreshes the elapsed time.
            dispatcherTimer = new DispatcherTimer();

            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            dispatcherTimer.Start();

            ExecutionStartTime = DateTime.Now;
                
            stop = false;
            lstbxSrc.ItemsSource = null;
            lstbxTrg.ItemsSource = null;
            // lstbxSrc and lstbxTrg are emptied at the start so no stale results show while
            // scanning.
            pbCompare.Value = 0;

            // The result lists are cleared, so a stopped run leaves nothing for BindLists to show.
            FilesSrcN.Clear(); FilesSrcNew.Clear(); FilesSrcMod.Clear();
            FilesTrgN.Clear(); FilesTrgNew.Clear();  FilesTrgMod.Clear();

            #region Source File Collection
            //Scan Source Folder
            tCompareStatus.Text ="Compare: Scanning Source";
            
                        
            // The filters are the combobox items, or "*.*" alone when the combobox is empty.
            ArrayList sourceFilters = new ArrayList();
            if (cManualFilters.Items.Count > 0)
            {
                foreach (string s in cManualFilters.Items)
                {
                    sourceFilters.Add(s);
                }

            }
            else
            {
                sourceFilters.Add("*.*");
            }

            // A2STTargets is given an empty list, and the totals start at zero for FolderScanner
            // to fill.
            SrcTrg inf1 = new SrcTrg();
            inf1.A1STSource=tCompareSrc.Text;
            inf1.A2STTargets=new ArrayList();
            inf1.A3STFilters=sourceFilters;
            inf1.A4STTotalFiles=0;
            inf1.A5STTotalFolders=0;
            inf1.A6STTotalSize=0;

            // Blocks here until the source scan finishes or is stopped, while the UI keeps
            // responding through DoEvents.
            FolderScanner(ref inf1,
                        ref tSrcFiles,
                        ref tSrcFolders,
                        ref tSrcSize,
                        ref  FilesNameTMP,
                        ref  FilesFullNameTMP,
                        ref  FilesLengthTMP,
                        ref  FilesLastAccessTimeTMP,
                        ref  FilesLastWriteTimeTMP,
                        ref  FilesCreationTimeTMP,
                        ref  FoldersNameTMP,
                        ref  FoldersFullNameTMP,
                         tCompareTrg.Text
                        );

            // On Stop, the inputs come back and the method returns with Merge still disabled.
            if (stop == true)
            {
                EnableInputs(true);
                return;
            }
            #endregion

            #region Target File Collection
            //Scan Target folder
            tCompareStatus.Text = "Compare: Scanning Target";

           


            // The same filter rule as the source scan.
            ArrayList targetFilters = new ArrayList();
            if (cManualFilters.Items.Count > 0)
            {
                foreach (string s in cManualFilters.Items)
                {
                    targetFilters.Add(s);
                }

            }
            else
            {
                targetFilters.Add("*.*");
            }

            // Describes the target scan; tCompareSrc.Text is passed to FolderScanner as the other
            // folder.
            SrcTrg inf2 = new SrcTrg();
            inf2.A1STSource = tCompareTrg.Text;
            inf2.A2STTargets = new ArrayList();
            inf2.A3STFilters = targetFilters;
            inf2.A4STTotalFiles = 0;
            inf2.A5STTotalFolders = 0;
            inf2.A6STTotalSize = 0;


            FolderScanner(ref inf2,
                        ref tTrgFiles,
                        ref tTrgFolders,
                        ref tTrgSize,
                        ref  FilesNameTMP1,
                        ref  FilesFullNameTMP1,
                        ref  FilesLengthTMP1,
                        ref  FilesLastAccessTimeTMP1,
                        ref  FilesLastWriteTimeTMP1,
                        ref  FilesCreationTimeTMP1,
                        ref  FoldersNameTMP1,
                        ref  FoldersFullNameTMP1,
                        tCompareSrc.Text
                        );
           
            // On Stop, the method returns with the source scan's lists kept and no compare run.
            if (stop == true)
            {
                EnableInputs(true);
                return;
            }

            #endregion
          
            #region Process Source List
            tCompareStatus.Text = "Compare: Comparing Source";
                        
            pbCompare.Value = 0; 
            // Maximum is the file count minus one, to match the worker's cntr values; for example,
            // 250 files give a maximum of 249.
            pbCompare.Maximum = FilesFullNameTMP.Count -1;
                  

            // Source lists are the primary input and target lists the secondary one; multi comes
            // from the menu option that is saved as mMulti.
            BGWRKRCompare bgw = new BGWRKRCompare();
            bgw.FilesNameTMP = FilesNameTMP;
            bgw.FilesFullNameTMP = FilesFullNameTMP;
            bgw.FilesLengthTMP = FilesLengthTMP;
            bgw.FilesLastAccessTimeTMP = FilesLastAccessTimeTMP;
            bgw.FilesLastWriteTimeTMP = FilesLastWriteTimeTMP;
            bgw.FilesCreationTimeTMP = FilesCreationTimeTMP;            
            bgw.FilesNameTMP1 = FilesNameTMP1;
            bgw.FilesFullNameTMP1 = FilesFullNameTMP1;
            bgw.FilesLengthTMP1 = FilesLengthTMP1;
            bgw.FilesLastAccessTimeTMP1 = FilesLastAccessTimeTMP1;
            bgw.FilesLastWriteTimeTMP1 = FilesLastWriteTimeTMP1;
            bgw.FilesCreationTimeTMP1 = FilesCreationTimeTMP1;
            bgw.multi = miMTO.IsChecked;
            bgw.Start(tCompareSrc.Text, tCompareTrg.Text);

            do
            {
                if (stop)
                {
                    bgw.bw.CancelAsync();
                    do { System.Windows.Forms.Application.DoEvents(); } while (bgw.completed != true);
                    EnableInputs(true);
                    return;
                }
                // Progress is read from the worker's cntr on each polling pass.
                pbCompare.Value = bgw.cntr;
                System.Windows.Forms.Application.DoEvents();
            }
            while (bgw.completed != true);

            if (bgw.completed == true)
            {
                // The same and modified lists are sorted by full name; new files keep the worker's
                // order.
                FilesSrcN = bgw.FilesN; SortByFullName(ref FilesSrcN);
                FilesSrcMod = bgw.FilesMod; SortByFullName(ref FilesSrcMod);
                FilesSrcNew = bgw.FilesNew;
                tSrcSame.Text = bgw.FilesN.Count.ToString();
                tSrcMod.Text = bgw.FilesMod.Count.ToString();
                tSrcNew.Text = bgw.FilesNew.Count.ToString();
            }
            #endregion

            #region Process Target List
            tCompareStatus.Text = "Compare: Comparing Target";

            pbCompare.Value = 0;
            pbCompare.Maximum = FilesFullNameTMP1.Count -1;

            // The roles are swapped, so the target lists are the primary input and the source
            // lists the secondary one.
            BGWRKRCompare bgw1 = new BGWRKRCompare();
            bgw1.FilesNameTMP = FilesNameTMP1;
            bgw1.FilesFullNameTMP = FilesFullNameTMP1;
            bgw1.FilesLengthTMP = FilesLengthTMP1;
            bgw1.FilesLastAccessTimeTMP = FilesLastAccessTimeTMP1;
            bgw1.FilesLastWriteTimeTMP = FilesLastWriteTimeTMP1;
            bgw1.FilesCreationTimeTMP = FilesCreationTimeTMP1;
            bgw1.FilesNameTMP1 = FilesNameTMP;
            bgw1.FilesFullNameTMP1 = FilesFullNameTMP;
            bgw1.FilesLengthTMP1 = FilesLengthTMP;
            bgw1.FilesLastAccessTimeTMP1 = FilesLastAccessTimeTMP;
            bgw1.FilesLastWriteTimeTMP1 = FilesLastWriteTimeTMP;
            bgw1.FilesCreationTimeTMP1 = FilesCreationTimeTMP;
            bgw1.multi = miMTO.IsChecked;
            bgw1.Start(tCompareTrg.Text, tCompareSrc.Text);

            do
            {
                if (stop)
                {
                    bgw1.bw.CancelAsync();
                    do { System.Windows.Forms.Application.DoEvents(); } while (bgw1.completed != true);
                    EnableInputs(true);
                    return;
                }
                // The progress bar is reused for the second pass after the reset above.
                pbCompare.Value = bgw1.cntr;
                System.Windows.Forms.Application.DoEvents();
            }
            while (bgw1.completed != true);

            if (bgw1.completed == true)
            {
                // The same sort rules as the source pass.
                FilesTrgN = bgw1.FilesN; SortByFullName(ref FilesTrgN);
                FilesTrgMod = bgw1.FilesMod; SortByFullName(ref FilesTrgMod);
                FilesTrgNew = bgw1.FilesNew;
                tTrgSame.Text = bgw1.FilesN.Count.ToString();
                tTrgMod.Text = bgw1.FilesMod.Count.ToString();
                tTrgNew.Text = bgw1.FilesNew.Count.ToString();
            }
            #endregion

            // Merge is enabled only once both passes have finished.
            bMerge.IsEnabled = true;
            EnableInputs(true);

            #region Bind the Lists
            // The categories are appended in a fixed order: same, then modified, then new.
            // BindLists uses the same order.
            List<FileSL> FilesSrcTMP = new List<FileSL>();
            List<FileSL> FilesTrgTMP = new List<FileSL>();

            if (this.chkViewUFiles.IsChecked == true)
            {
                FilesSrcTMP.AddRange(FilesSrcN);
                FilesTrgTMP.AddRange(FilesTrgN);
            }

            if (this.chkViewModFiles.IsChecked == true)
            {
                FilesSrcTMP.AddRange(FilesSrcMod); 
                FilesTrgTMP.AddRange(FilesTrgMod);
            }

            if (this.chkViewNewFiles.IsChecked == true)
            {
                FilesSrcTMP.AddRange(FilesSrcNew); 
                FilesTrgTMP.AddRange(FilesTrgNew);
            }

            // lstbxSrc and lstbxTrg are cleared first and then given the new lists, the same way
            // BindLists does it.
            lstbxSrc.ItemsSource = null; 
            lstbxSrc.ItemsSource = FilesSrcTMP;

            lstbxTrg.ItemsSource = null; 
            lstbxTrg.ItemsSource = FilesTrgTMP;
            #endregion

            tCompareStatus.Text = "Completed";
            // The timer stops here, so the elapsed time shows the full run.
            dispatcherTimer.Stop();

            // The bar is filled so it ends full after the run.
            pbCompare.Value = pbCompare.Maximum;

            #region AUTO-RUN AT FINISHED
            // With auto-run on, the Merging window opens at once with the same data as the Merge
            // button, plus autostart set to true.
            if (miAuto.IsChecked)
            {
                Merging win = new Merging();

                win.FilesSrcMod = this.FilesSrcMod;
                win.FilesSrcNew = this.FilesSrcNew;
                win.FilesTrgMod = this.FilesTrgMod;
                win.FilesTrgNew = this.FilesTrgNew;
                win.src = this.tCompareSrc.Text;
                win.trg = this.tCompareTrg.Text;
                win.FoldersFullNameTMP = this.FoldersFullNameTMP;
                win.FoldersFullNameTMP1 = this.FoldersFullNameTMP1;
                win.autostart = true;

                win.Owner = this;
                win.ShowDialog();
            }
            #endregion

            #endregion
        }

        #endregion
       
        #region DISPATCHERTIMER METHODS
        /// <summary>
        /// Computes the time from ExecutionStartTime to now on each tick; any formatting exception
        /// is ignored.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            ExecutionStopTime = DateTime.Now;
            ExecutionTime = ExecutionStopTime - ExecutionStartTime;
            try
            {
                // Shown as 00:00:00.000. Hours come from TotalHours rather than Hours, so runs over
                // a day keep counting up, e.g. 25:03:07.250 rather than wrapping to 01.
                tScannedElapsed.Text = String.Format("{0:00}:{1:00}:{2:00}.{3:000}", (int)ExecutionTime.TotalHours, this.ExecutionTime.Minutes, this.ExecutionTime.Seconds, this.ExecutionTime.Milliseconds);
            }
            catch { }


            // Asks WPF to re-evaluate the CanExecute state of commands on every tick.
            CommandManager.InvalidateRequerySuggested();
        }
        #endregion
        
        #region SCROLLVIEWER HELPER

        /// <summary>
        /// Searches the visual tree depth first and returns the first element whose runtime type is
        /// exactly the given type; derived types do not match. It returns the element itself when
        /// that element matches, and null when there is no match or the element is null.
        /// </summary>
        public Visual GetDescendantByType(Visual element, Type type)
        {
            if (element == null)
            {
                return null;
            }

            if (element.GetType() == type)
            {
                return element;
            }

            Visual foundElement = null;
            // Applying the template first makes templated children, such as a ListBox's inner
            // ScrollViewer, exist before the children are counted.
            if (element is FrameworkElement)
            {
                (element as FrameworkElement).ApplyTemplate();
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {

                Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
                // The search stops at the first child subtree that contains a match, so later
                // siblings are not searched.
                foundElement = GetDescendantByType(visual, type);

                if (foundElement != null)
                {
                    break;
                }
            }

            return foundElement;
        }
        #endregion

        #region SYNC SCROLLIN
        /// <summary>
        /// Scrolling the source list moves the target list both ways and moves scrollViewer1 and
        /// scrollViewer2 horizontally. The four viewers are looked up again on every scroll event.
        /// </summary>
        private void lstbxSrc_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer sv1 = GetDescendantByType(lstbxSrc, typeof(ScrollViewer)) as ScrollViewer;
            ScrollViewer sv2 = GetDescendantByType(lstbxTrg, typeof(ScrollViewer)) as ScrollViewer;
            ScrollViewer sv3 = GetDescendantByType(scrollViewer1, typeof(ScrollViewer)) as ScrollViewer;
            ScrollViewer sv4 = GetDescendantByType(scrollViewer2, typeof(ScrollViewer)) as ScrollViewer;

            // The ScrollViewer object has a scrollable horizontal/vertical
            // content that exceeds its viewport size. Scroll its content
            // so that it matches the horizontal scrollbar's position.
            sv2.ScrollToVerticalOffset(sv1.VerticalOffset);
            sv2.ScrollToHorizontalOffset(sv1.HorizontalOffset);

            sv3.ScrollToHorizontalOffset(sv1.HorizontalOffset);
            sv4.ScrollToHorizontalOffset(sv1.HorizontalOffset);
        }

        /// <summary>
        /// Scrolling the target list moves only the source list, which in turn raises the source
        /// handler that drives the other viewers.
        /// </summary>
        private void lstbxTrg_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            ScrollViewer sv1 = GetDescendantByType(lstbxSrc, typeof(ScrollViewer)) as ScrollViewer;
            ScrollViewer sv2 = GetDescendantByType(lstbxTrg, typeof(ScrollViewer)) as ScrollViewer;

            sv1.ScrollToVerticalOffset(sv2.VerticalOffset);
            sv1.ScrollToHorizontalOffset(sv2.HorizontalOffset);

        }
        #endregion

        /// <summary>
        /// Rebuilds both bound lists from the stored results in the fixed order same, modified,
        /// new, including only checked categories. Any exception is swallowed. Before any compare
        /// the stored lists are empty, so both boxes show nothing.
        /// </summary>
        private void BindLists()
        {
            try
            {
                List<FileSL> FilesSrcTMP = new List<FileSL>();
                List<FileSL> FilesTrgTMP = new List<FileSL>();
                if (this.chkViewUFiles.IsChecked == true)
                {
                    FilesSrcTMP.AddRange(FilesSrcN);
                    FilesTrgTMP.AddRange(FilesTrgN);
                }
                if (this.chkViewModFiles.IsChecked == true)
                {
                    FilesSrcTMP.AddRange(FilesSrcMod);
                    FilesTrgTMP.AddRange(FilesTrgMod);
                }
                if (this.chkViewNewFiles.IsChecked == true)
                {
                    FilesSrcTMP.AddRange(FilesSrcNew);
                    FilesTrgTMP.AddRange(FilesTrgNew);
                }
                lstbxSrc.ItemsSource = null;
                lstbxSrc.ItemsSource = FilesSrcTMP;

                lstbxTrg.ItemsSource = null;
                lstbxTrg.ItemsSource = FilesTrgTMP;
            }
            catch { }

        }

        /// <summary>
        /// Each check or uncheck rebinds from the stored results without scanning or comparing
        /// again.
        /// </summary>
        private void chkViewUFiles_Checked(object sender, RoutedEventArgs e)
        {
           BindLists();
            
        }

        private void chkViewModFiles_Checked(object sender, RoutedEventArgs e)
        {
            BindLists();
        }

        private void chkViewNewFiles_Checked(object sender, RoutedEventArgs e)
        {
            BindLists();
        }

        private void chkViewUFiles_Unchecked(object sender, RoutedEventArgs e)
        {
            BindLists();
        }

        private void chkViewModFiles_Unchecked(object sender, RoutedEventArgs e)
        {
           BindLists();
        }

        private void chkViewNewFiles_Unchecked(object sender, RoutedEventArgs e)
        {
            BindLists();
        }

        
       
        
    }
}
