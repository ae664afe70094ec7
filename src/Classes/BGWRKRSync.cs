using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Folder_Sync_Lord.Data;

namespace Folder_Sync_Lord.Classes
{
    /// <summary>
    /// Copies the modified and new files to the other side on a BackgroundWorker, then deletes
    /// the Target-only files and folders when asked. A file's counterpart is its full name with
    /// its own root replaced by the other one, as in BGWRKRCompare, so modified files may go the
    /// other way than new ones.
    /// </summary>
    class BGWRKRSync
    {
        public List<FileSL> FilesModCopy = new List<FileSL>();
        public List<FileSL> FilesNewCopy = new List<FileSL>();
        public List<FileSL> FilesNewDelete = new List<FileSL>();
        public ArrayList FoldersFullNameTMP = new ArrayList();
        public ArrayList FoldersFullNameTMP1 = new ArrayList();
        public bool cDeleteFiles = false;
        public bool cDeleteFolders = false;

        public int filesdeleted = 0;
        public int foldersdeleted = 0;
        public int filescopiedmod = 0;
        public int filescopiednew = 0;

        /// <summary>
        /// What is being done to which file, for the status line.
        /// </summary>
        public string reporter = "";

        /// <summary>
        /// Set to false when a run starts and to true in the completed handler, whether the run
        /// finished, was cancelled or failed.
        /// </summary>
        public bool completed = false;

        public BackgroundWorker bw;

        string src = "";
        string trg = "";
        Logger log = new Logger();

        public void Start(string source, string target)
        {
            src = source;
            trg = target;
            completed = false;

            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            bw.RunWorkerAsync();
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (FileSL f in FilesModCopy)
            {
                if (bw.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                if (CopyFile(f))
                {
                    filescopiedmod++;
                }
            }

            foreach (FileSL f in FilesNewCopy)
            {
                if (bw.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }
                if (CopyFile(f))
                {
                    filescopiednew++;
                }
            }

            if (cDeleteFiles)
            {
                foreach (FileSL f in FilesNewDelete)
                {
                    if (bw.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    reporter = "Deleting: " + f.AFSL1Name;
                    try
                    {
                        File.Delete(f.AFSL2FullName);
                        filesdeleted++;
                    }
                    catch (Exception ex)
                    {
                        log.AppendLog("Sync: " + ex.Message);
                    }
                }
            }

            if (cDeleteFolders)
            {
                // The Target folders with no counterpart under Source, deepest first: a folder's
                // path is always longer than its parent's.
                string root = trg.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                List<string> folders = new List<string>();
                ArrayList all = new ArrayList(FoldersFullNameTMP);
                all.AddRange(FoldersFullNameTMP1);
                foreach (string d in all)
                {
                    if (d.StartsWith(root) && !Directory.Exists(d.Replace(trg, src)))
                    {
                        folders.Add(d);
                    }
                }
                folders.Sort((a, b) => b.Length.CompareTo(a.Length));

                foreach (string d in folders)
                {
                    if (bw.CancellationPending == true)
                    {
                        e.Cancel = true;
                        return;
                    }
                    reporter = "Deleting: " + d;
                    try
                    {
                        Directory.Delete(d, true);
                        foldersdeleted++;
                    }
                    catch (Exception ex)
                    {
                        log.AppendLog("Sync: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the file over its counterpart on the other side. One root may lie inside the
        /// other, so the longer one is tested first. A failure is logged and the file is skipped.
        /// </summary>
        private bool CopyFile(FileSL f)
        {
            reporter = "Copying: " + f.AFSL1Name;
            bool underTarget = trg.Length > src.Length ? f.AFSL2FullName.StartsWith(trg) : !f.AFSL2FullName.StartsWith(src);
            try
            {
                File.Copy(f.AFSL2FullName, underTarget ? f.AFSL2FullName.Replace(trg, src) : f.AFSL2FullName.Replace(src, trg), true);
                return true;
            }
            catch (Exception ex)
            {
                log.AppendLog("Sync: " + ex.Message);
                return false;
            }
        }

        public void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            completed = true;
        }
    }
}
