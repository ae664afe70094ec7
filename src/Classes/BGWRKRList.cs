using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Folder_Sync_Lord.Classes
{
    /// <summary>
    /// Scans a folder and every folder below it on a BackgroundWorker. The file lists are
    /// parallel: entry i of every Files list describes the same file.
    /// </summary>
    class BGWRKRList
    {
        public ArrayList FilesName = new ArrayList();
        public ArrayList FilesFullName = new ArrayList();
        public ArrayList FilesLength = new ArrayList();
        public ArrayList FilesLastAccessTime = new ArrayList();
        public ArrayList FilesLastWriteTime = new ArrayList();
        public ArrayList FilesCreationTime = new ArrayList();
        public ArrayList FoldersName = new ArrayList();
        public ArrayList FoldersFullName = new ArrayList();

        /// <summary>
        /// Total length of the files listed so far.
        /// </summary>
        public long tmpsize = 0;

        /// <summary>
        /// Set to false when a run starts and to true in the completed handler, whether the run
        /// finished, was cancelled or failed.
        /// </summary>
        public bool completed = false;

        public BackgroundWorker bw;

        ArrayList filters = new ArrayList();
        string folder = "";
        string otherFolder = "";
        Logger log = new Logger();

        /// <summary>
        /// Scans folder with the given search patterns. otherFolder, when it lies inside folder,
        /// is left out with everything under it.
        /// </summary>
        public void Start(ArrayList filters, string folder, string otherFolder)
        {
            this.filters = filters;
            this.folder = folder;
            this.otherFolder = otherFolder;
            completed = false;

            bw = new BackgroundWorker();
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            bw.RunWorkerAsync();
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            string other = FullPath(otherFolder);
            Queue<string> folders = new Queue<string>();
            folders.Enqueue(folder);
            while (folders.Count > 0)
            {
                if (bw.CancellationPending == true)
                {
                    e.Cancel = true;
                    return;
                }

                string dir = folders.Dequeue();
                try
                {
                    // A file matching several filters is listed once.
                    HashSet<string> listed = new HashSet<string>();
                    foreach (string filter in filters)
                    {
                        foreach (string f in Directory.GetFiles(dir, filter))
                        {
                            if (listed.Add(f))
                            {
                                FileInfo fi = new FileInfo(f);
                                FilesName.Add(fi.Name);
                                FilesFullName.Add(f);
                                FilesLength.Add(fi.Length);
                                FilesLastAccessTime.Add(fi.LastAccessTime);
                                FilesLastWriteTime.Add(fi.LastWriteTime);
                                FilesCreationTime.Add(fi.CreationTime);
                                tmpsize = tmpsize + fi.Length;
                            }
                        }
                    }

                    foreach (string d in Directory.GetDirectories(dir))
                    {
                        if (String.Equals(FullPath(d), other, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        FoldersName.Add(Path.GetFileName(d));
                        FoldersFullName.Add(d);
                        folders.Enqueue(d);
                    }
                }
                catch (Exception ex)
                {
                    log.AppendLog("Scan: " + ex.Message);
                }
            }
        }

        public void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            completed = true;
        }

        private string FullPath(string path)
        {
            return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
