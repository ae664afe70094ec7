/*
 * Sorts a list of source files into unchanged, modified and new by looking each one up among
 * target files, on a background worker. The caller fills the parallel source lists (the ...TMP
 * fields) and target lists (the ...TMP1 fields), sets multi, then calls Start. The worker runs
 * either Compare on one thread or StartComparison, which splits the source indices into four
 * ranges handled by Calc1 to Calc4 on their own threads and then merges their partial lists.
 * Results land in FilesN, FilesMod and FilesNew, cntr counts processed entries, and completed
 * turns true when the worker finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Threading;
using Folder_Sync_Lord.Data;
using System.Windows;

namespace Folder_Sync_Lord.Classes
{
    /// <summary>
    /// Results in FilesN, FilesNew and FilesMod are only appended to, and neither Start nor the
    /// worker clears them, so reusing an instance for a second run adds to the earlier results
    /// unless the caller clears them first.
    /// </summary>
    class BGWRKRCompare
    {
        /// <summary>
        /// Source root; every occurrence of this text in a source full name is replaced by trg to
        /// form the path that is looked up among the target files.
        /// </summary>
        public string src = "";
        /// <summary>
        /// Target root that replaces src when building the lookup path.
        /// </summary>
        public string trg = "";
        /// <summary>
        /// The source-side lists are parallel: entry i of each describes the same file. They must
        /// be filled in the same order and to the same length before Start, since the comparison
        /// reads each of them at index i.
        /// </summary>
        public ArrayList FilesNameTMP= new ArrayList();
        public ArrayList FilesFullNameTMP = new ArrayList();
        public ArrayList FilesLengthTMP = new ArrayList();
        public ArrayList FilesLastAccessTimeTMP = new ArrayList();
        public ArrayList FilesLastWriteTimeTMP = new ArrayList();
        public ArrayList FilesCreationTimeTMP = new ArrayList();
        /// <summary>
        /// Target-side lists; the comparison reads only FilesFullNameTMP1, to find a match, and
        /// FilesLengthTMP1 at the matched index, so these two must stay aligned.
        /// </summary>
        public ArrayList FilesNameTMP1 = new ArrayList();
        public ArrayList FilesFullNameTMP1 = new ArrayList();
        public ArrayList FilesLengthTMP1 = new ArrayList();
        public ArrayList FilesLastAccessTimeTMP1 = new ArrayList();
        public ArrayList FilesLastWriteTimeTMP1 = new ArrayList();
        public ArrayList FilesCreationTimeTMP1 = new ArrayList();
        /// <summary>
        /// Merged results: unchanged (same length), modified (length differs) and new (no target
        /// path found), filled by Compare directly or by StartComparison from the per-thread lists.
        /// </summary>
        public List<FileSL> FilesN = new List<FileSL>();
        public List<FileSL> FilesNew = new List<FileSL>();
        public List<FileSL> FilesMod = new List<FileSL>();

        /// <summary>
        /// Per-thread partial results, one set for each of Calc1 to Calc4, so no two threads add to
        /// the same List; StartComparison clears them first and appends them to the merged lists
        /// after all threads end.
        /// </summary>
        private List<FileSL> FilesN1 = new List<FileSL>();
        private List<FileSL> FilesNew1 = new List<FileSL>();
        private List<FileSL> FilesMod1 = new List<FileSL>();

        private List<FileSL> FilesN2 = new List<FileSL>();
        private List<FileSL> FilesNew2 = new List<FileSL>();
        private List<FileSL> FilesMod2 = new List<FileSL>();

        private List<FileSL> FilesN3 = new List<FileSL>();
        private List<FileSL> FilesNew3 = new List<FileSL>();
        private List<FileSL> FilesMod3 = new List<FileSL>();

        private List<FileSL> FilesN4 = new List<FileSL>();
        private List<FileSL> FilesNew4 = new List<FileSL>();
        private List<FileSL> FilesMod4 = new List<FileSL>();

        /// <summary>
        /// Cleared at the start of bw_DoWork and set in bw_RunWorkerCompleted, so a caller can poll
        /// it to know when the result lists are final.
        /// </summary>
        public bool completed = false;

        public BackgroundWorker bw;
        /// <summary>
        /// Count of source entries examined so far, reset to 0 when the worker starts; on the multi
        /// path four threads increment it at once, hence the Interlocked calls there.
        /// </summary>
        public int cntr = 0;
        /// <summary>
        /// Set by StartComparison to (count - 1) / 4 and used by Calc1 to Calc4 as the width that
        /// fixes their range bounds.
        /// </summary>
        int cnt = 0;

        /// <summary>
        /// When true the worker uses the four-thread StartComparison path, otherwise the
        /// single-threaded Compare.
        /// </summary>
        public bool multi=false;

        /// <summary>
        /// Returns as soon as the worker is queued. The comparison then runs on a thread-pool
        /// thread reading the public lists, so they must be filled before this call and left
        /// untouched until completed is true.
        /// </summary>
        public void Start(string source, string target)
        {
            src = source;
            trg = target;

            bw = new BackgroundWorker();
            // define the event handlers
            bw.WorkerReportsProgress = true;
            // Cancellation is looked at only once, in bw_DoWork before the comparison begins, so a
            // cancel request after that point does not stop the run.
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            
            
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            
            // Raises DoWork on a thread-pool thread; RunWorkerCompleted follows once it returns.
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Single-threaded path: it walks every source index in order, so each category list keeps
        /// source order; unlike Calc1 to Calc4 it leaves AFSL6CreationTime unset.
        /// </summary>
        public void Compare()
        {
            string fnt = "";
            for (int i = 0; i <= FilesFullNameTMP.Count - 1; i++)
            {
                // A plain increment is enough here because only the worker thread runs this loop.
                cntr = cntr + 1;
                // Maps the source path to the expected target path; for example, src C:\A and trg
                // D:\B turn C:\A\x.txt into D:\B\x.txt. string.Replace is ordinal and
                // case-sensitive, so a path that differs only in letter case is not matched.
                fnt = FilesFullNameTMP[i].ToString().Replace(src, trg);
                // ArrayList.IndexOf does a linear scan using Equals, so each lookup costs one pass
                // over the target list, and -1 means no target file has that exact path.
                int idx = FilesFullNameTMP1.IndexOf((fnt));
                if (idx >= 0)
                {
                    // Only the stored lengths are compared, as text: 1024 and 1024 count as
                    // unchanged even if the write times differ.
                    bool t = FilesLengthTMP[i].ToString() == FilesLengthTMP1[idx].ToString();
                    if (t == false)
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        // DarkOrange marks a modified file; the brush is stored in its text form
                        // because AFSL7Brush is a string.
                        fd.AFSL7Brush = Brushes.DarkOrange.ToString();

                        FilesMod.Add(fd);
                    }
                    else
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        // Black marks a file present on both sides with the same length.
                        fd.AFSL7Brush = Brushes.Black.ToString();

                        FilesN.Add(fd);
                    }
                }
                else
                {
                    FileSL fd = new FileSL();
                    fd.AFSL1Name = FilesNameTMP[i].ToString();
                    fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                    fd.AFSL3Length = FilesLengthTMP[i].ToString();
                    fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                    fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                    // DarkGreen marks a source file with no counterpart at the mapped target path.
                    fd.AFSL7Brush = Brushes.DarkGreen.ToString();

                    FilesNew.Add(fd);
                }
            }
        }



        /// <summary>
        /// Runs on the worker thread; it resets the counter and flag, then does nothing more unless
        /// the source root exists and no cancel is pending.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            { 
            cntr = 0;
            completed=false;
            // If src is missing, no file is classified, yet RunWorkerCompleted still fires and
            // sets completed, leaving the result lists as they were.
            if (Directory.Exists(src) == true)
            {
                if ((bw.CancellationPending == true))
                {
                    return;
                }
                if (multi == false)
                {
                    Compare();
                }
                else
                {
                    StartComparison();

                }
            }
            }
            catch
            {
            
            }
        }

        /// <summary>
        /// Raised by BackgroundWorker after bw_DoWork returns, including after its early returns,
        /// so completed becomes true at the end of the run.
        /// </summary>
        public void bw_RunWorkerCompleted (object sender, RunWorkerCompletedEventArgs e)
        {
            completed = true;
           

        }

        public void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            
        }


        private void Comparison()
        {
        }

        /// <summary>
        /// Four-thread path: it clears the partial lists, splits the source indices into four
        /// contiguous ranges, runs Calc1 to Calc4 at once and merges their output in range order.
        /// </summary>
        private void StartComparison()
        {
            FilesN1.Clear();
            FilesNew1.Clear();
            FilesMod1.Clear();
            FilesN2.Clear();
            FilesNew2.Clear();
            FilesMod2.Clear();
            FilesN3.Clear();
            FilesNew3.Clear();
            FilesMod3.Clear();
            FilesN4.Clear();
            FilesNew4.Clear();
            FilesMod4.Clear();

            // Integer division sets the range width. For example, 10 files give cnt = 9 / 4 = 2,
            // so Calc1 takes indices 0-2, Calc2 3-4, Calc3 5-6 and Calc4 7-9. With no files cnt is
            // 0 and every range is empty.
            cnt = (FilesFullNameTMP.Count-1) / 4;

            // Each range gets its own thread, which writes only its own partial lists and cntr;
            // the shared input lists are only read.
            Thread t1 = new Thread(new ThreadStart(Calc1));
            t1.SetApartmentState(ApartmentState.MTA);
            t1.Start();

            Thread t2 = new Thread(new ThreadStart( Calc2));
            t2.SetApartmentState(ApartmentState.MTA);
            t2.Start();

            
            Thread t3 = new Thread(new ThreadStart(Calc3));
            t3.SetApartmentState(ApartmentState.MTA);
            t3.Start();

            Thread t4 = new Thread(new ThreadStart(Calc4));
            t4.SetApartmentState(ApartmentState.MTA);
            t4.Start();

            // Spins on IsAlive until all four threads have ended, so the merge below never reads a
            // partial list that is still being filled.
            while (t1.IsAlive || t2.IsAlive || t3.IsAlive || t4.IsAlive)
            {
            }
            // Appending lists 1 to 4 in turn keeps each merged list in ascending source-index
            // order, since the ranges are contiguous and each thread walks its range upward.
            FilesN.AddRange(FilesN1);
            FilesN.AddRange(FilesN2);
            FilesN.AddRange(FilesN3);
            FilesN.AddRange(FilesN4);

            FilesMod.AddRange(FilesMod1);
            FilesMod.AddRange(FilesMod2);
            FilesMod.AddRange(FilesMod3);
            FilesMod.AddRange(FilesMod4);

            FilesNew.AddRange(FilesNew1);
            FilesNew.AddRange(FilesNew2);
            FilesNew.AddRange(FilesNew3);
            FilesNew.AddRange(FilesNew4);

        }

        /// <summary>
        /// First range, indices 0 to cnt. The extra i &lt; Count test stops it when the list is
        /// empty, where cnt is 0 but index 0 does not exist.
        /// </summary>
        private void Calc1()
        {
            string fnt = "";

            for (int i = 0; i <= cnt && i < FilesFullNameTMP.Count; i++)
            {
                // Four threads update cntr at once, so the increment must be atomic or counts
                // could be lost.
                Interlocked.Increment(ref cntr);
                fnt = FilesFullNameTMP[i].ToString().Replace(src, trg);
                int idx = FilesFullNameTMP1.IndexOf((fnt));
                if (idx >= 0)
                {
                    bool t = FilesLengthTMP[i].ToString() == FilesLengthTMP1[idx].ToString();
                    if (t == false)
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.DarkOrange.ToString();

                        // Results go only to this thread's lists; FilesN, FilesMod and FilesNew
                        // are filled later by the merge in StartComparison.
                        FilesMod1.Add(fd);
                    }
                    else
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.Black.ToString();

                        FilesN1.Add(fd);
                    }
                }
                else
                {
                    FileSL fd = new FileSL();
                    fd.AFSL1Name = FilesNameTMP[i].ToString();
                    fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                    fd.AFSL3Length = FilesLengthTMP[i].ToString();
                    fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                    fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                    fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                    fd.AFSL7Brush = Brushes.DarkGreen.ToString();

                    FilesNew1.Add(fd);
                }
            }
        }

        /// <summary>
        /// Second range, cnt + 1 to 2 * cnt; when cnt is 0 the start exceeds the end and the loop
        /// does nothing.
        /// </summary>
        private void Calc2()
        {
            string fnt = "";

            for (int i = cnt+1; i <= cnt+cnt; i++)
            {
                Interlocked.Increment(ref cntr);
                fnt = FilesFullNameTMP[i].ToString().Replace(src, trg);
                int idx = FilesFullNameTMP1.IndexOf((fnt));
                if (idx >= 0)
                {
                    bool t = FilesLengthTMP[i].ToString() == FilesLengthTMP1[idx].ToString();
                    if (t == false)
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.DarkOrange.ToString();

                        FilesMod2.Add(fd);
                    }
                    else
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.Black.ToString();

                        FilesN2.Add(fd);
                    }
                }
                else
                {
                    FileSL fd = new FileSL();
                    fd.AFSL1Name = FilesNameTMP[i].ToString();
                    fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                    fd.AFSL3Length = FilesLengthTMP[i].ToString();
                    fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                    fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                    fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                    fd.AFSL7Brush = Brushes.DarkGreen.ToString();

                    FilesNew2.Add(fd);
                }
            }
        }

        /// <summary>
        /// Third range, 2 * cnt + 1 to 3 * cnt; for example, with 10 files and cnt 2 that is
        /// indices 5 and 6.
        /// </summary>
        private void Calc3()
        {
            string fnt = "";

            for (int i = cnt + cnt +1; i <= cnt + cnt+cnt; i++)
            {
                Interlocked.Increment(ref cntr);
                fnt = FilesFullNameTMP[i].ToString().Replace(src, trg);
                int idx = FilesFullNameTMP1.IndexOf((fnt));
                if (idx >= 0)
                {
                    bool t = FilesLengthTMP[i].ToString() == FilesLengthTMP1[idx].ToString();
                    if (t == false)
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.DarkOrange.ToString();

                        FilesMod3.Add(fd);
                    }
                    else
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.Black.ToString();

                        FilesN3.Add(fd);
                    }
                }
                else
                {
                    FileSL fd = new FileSL();
                    fd.AFSL1Name = FilesNameTMP[i].ToString();
                    fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                    fd.AFSL3Length = FilesLengthTMP[i].ToString();
                    fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                    fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                    fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                    fd.AFSL7Brush = Brushes.DarkGreen.ToString();

                    FilesNew3.Add(fd);
                }
            }
        }

        /// <summary>
        /// Last range, from 3 * cnt + 1 to the final index, so it also takes whatever the rounding
        /// in cnt leaves over; for example, it covers indices 1 to 3 when there are 4 files and cnt
        /// is 0.
        /// </summary>
        private void Calc4()
        {
            string fnt = "";

            for (int i = cnt + cnt + cnt+1; i <= FilesFullNameTMP.Count-1; i++)
            {
                Interlocked.Increment(ref cntr);
                fnt = FilesFullNameTMP[i].ToString().Replace(src, trg);
                int idx = FilesFullNameTMP1.IndexOf((fnt));
                if (idx >= 0)
                {
                    bool t = FilesLengthTMP[i].ToString() == FilesLengthTMP1[idx].ToString();
                    if (t == false)
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.DarkOrange.ToString();

                        FilesMod4.Add(fd);
                    }
                    else
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.Black.ToString();

                        FilesN4.Add(fd);
                    }
                }
                else
                {
                    FileSL fd = new FileSL();
                    fd.AFSL1Name = FilesNameTMP[i].ToString();
                    fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                    fd.AFSL3Length = FilesLengthTMP[i].ToString();
                    fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                    fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                    fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                    fd.AFSL7Brush = Brushes.DarkGreen.ToString();

                    FilesNew4.Add(fd);
                }
            }
        }

        private void Calc5()
        {
            string fnt = "";

            for (int i = cnt + cnt + cnt + cnt+1; i <= FilesFullNameTMP.Count - 1; i++)
            {
                cntr = cntr + 1;
                fnt = FilesFullNameTMP[i].ToString().Replace(src, trg);
                int idx = FilesFullNameTMP1.IndexOf((fnt));
                if (idx >= 0)
                {
                    bool t = FilesLengthTMP[i].ToString() == FilesLengthTMP1[idx].ToString();
                    if (t == false)
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.DarkKhaki.ToString();

                        FilesMod.Add(fd);
                    }
                    else
                    {
                        FileSL fd = new FileSL();
                        fd.AFSL1Name = FilesNameTMP[i].ToString();
                        fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                        fd.AFSL3Length = FilesLengthTMP[i].ToString();
                        fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                        fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                        fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                        fd.AFSL7Brush = Brushes.Black.ToString();

                        FilesN.Add(fd);
                    }
                }
                else
                {
                    FileSL fd = new FileSL();
                    fd.AFSL1Name = FilesNameTMP[i].ToString();
                    fd.AFSL2FullName = FilesFullNameTMP[i].ToString();
                    fd.AFSL3Length = FilesLengthTMP[i].ToString();
                    fd.AFSL4LastAccessTime = FilesLastAccessTimeTMP[i].ToString();
                    fd.AFSL5LastWriteTime = FilesLastWriteTimeTMP[i].ToString();
                    fd.AFSL6CreationTime = FilesCreationTimeTMP[i].ToString();
                    fd.AFSL7Brush = Brushes.DarkGreen.ToString();

                    FilesNew.Add(fd);
                }
            }
        }
    }
}
