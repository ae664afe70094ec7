/*
 * Runs BGWRKRSync on a prepared Source and Target pair and checks the copies, deletions and
 * counters. Prepare builds both trees and the file lists. Row makes a FileSL that holds only a
 * name and a full path. Scan runs a real BGWRKRList to the end for the folder lists. The tests
 * cover a merge with and without the delete options, a modified file copied from Target back to
 * Source, and a file that is missing when it is copied.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Folder_Sync_Lord.Classes;
using Folder_Sync_Lord.Data;
using Xunit;

namespace Folder_Sync_Lord.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// Source and Target as a compare leaves them: mod.txt differs, sub\new.txt is only in
        /// Source (Merging has made its folder), only.txt and the onlydir tree only in Target.
        /// The folder lists come from scanning both sides, as MainWindow hands them to Merging.
        /// </summary>
        static BGWRKRSync Prepare(TempTree tree, out string src, out string trg)
        {
            src = tree.Folder("source");
            trg = tree.Folder("target");
            tree.File(Path.Combine("source", "mod.txt"), "new content");
            tree.File(Path.Combine("source", "sub", "new.txt"), "fresh");
            tree.File(Path.Combine("target", "mod.txt"), "old");
            tree.File(Path.Combine("target", "only.txt"), "target only");
            tree.File(Path.Combine("target", "onlydir", "x.txt"), "target only");
            // onlydir\deep holds no file, so it appears only in the folder lists. Folder deletion
            // must remove it, and then onlydir.
            tree.Folder(Path.Combine("target", "onlydir", "deep"));
            // target\sub matches source\sub. The copied new.txt has a folder to land in, and
            // folder deletion keeps target\sub because its Source counterpart exists.
            tree.Folder(Path.Combine("target", "sub"));

            BGWRKRSync sync = new BGWRKRSync();
            // Here both roots have the same length ("source" and "target"). So CopyFile picks the
            // direction by whether the path starts with the Source root, and this row is copied
            // from Source onto Target.
            sync.FilesModCopy.Add(Row(src, "mod.txt"));
            sync.FilesNewCopy.Add(Row(src, Path.Combine("sub", "new.txt")));
            sync.FilesNewDelete.Add(Row(trg, "only.txt"));
            sync.FilesNewDelete.Add(Row(trg, Path.Combine("onlydir", "x.txt")));
            // Each side is scanned with the other as the folder to skip. The sync keeps only the
            // folders under Target that have no Source counterpart: onlydir and onlydir\deep.
            sync.FoldersFullNameTMP = Scan(src, trg);
            sync.FoldersFullNameTMP1 = Scan(trg, src);
            return sync;
        }

        /// <summary>
        /// Fills only the two members the sync reads: the name for the status text, and the full
        /// name, whose root decides where the file goes.
        /// </summary>
        static FileSL Row(string root, string relative)
        {
            FileSL f = new FileSL();
            f.AFSL1Name = Path.GetFileName(relative);
            f.AFSL2FullName = Path.Combine(root, relative);
            return f;
        }

        static ArrayList Scan(string folder, string other)
        {
            BGWRKRList scanner = new BGWRKRList();
            // Waits until the scan sets completed, then returns the scanner's FoldersFullName list
            // as it is.
            TempTree.Run(() => scanner.Start(new ArrayList { "*.*" }, folder, other), () => scanner.completed);
            return scanner.FoldersFullName;
        }

        [Fact]
        public void MergeCopiesModifiedAndNewFilesAndDeletesTargetOnlyOnes()
        {
            using (TempTree tree = new TempTree())
            {
                string src, trg;
                BGWRKRSync sync = Prepare(tree, out src, out trg);
                sync.cDeleteFiles = true;
                sync.cDeleteFolders = true;

                TempTree.Run(() => sync.Start(src, trg), () => sync.completed);

                Assert.Equal("new content", File.ReadAllText(Path.Combine(trg, "mod.txt")));
                Assert.Equal("fresh", File.ReadAllText(Path.Combine(trg, "sub", "new.txt")));
                Assert.False(File.Exists(Path.Combine(trg, "only.txt")));
                Assert.False(Directory.Exists(Path.Combine(trg, "onlydir")));
                Assert.True(Directory.Exists(Path.Combine(trg, "sub")));
                // A copy leaves its source in place: Source still has sub\new.txt.
                Assert.True(File.Exists(Path.Combine(src, "sub", "new.txt")));
                // The two deleted files are only.txt and onlydir\x.txt. The two deleted folders
                // are onlydir\deep and onlydir, removed deepest first.
                Assert.Equal(new[] { 1, 1, 2, 2 }, new[] { sync.filescopiedmod, sync.filescopiednew, sync.filesdeleted, sync.foldersdeleted });
            }
        }

        [Fact]
        public void ModifiedFilesGoTargetToSourceWhileNewFilesGoSourceToTarget()
        {
            using (TempTree tree = new TempTree())
            {
                string src, trg;
                BGWRKRSync sync = Prepare(tree, out src, out trg);
                // Swaps in a Target path for mod.txt. It does not start with the Source root, so
                // the file is copied from Target onto Source.
                sync.FilesModCopy[0] = Row(trg, "mod.txt");
                sync.cDeleteFiles = true;
                sync.cDeleteFolders = true;

                TempTree.Run(() => sync.Start(src, trg), () => sync.completed);

                // Source's mod.txt now holds Target's old content, while the new file still goes
                // from Source to Target.
                Assert.Equal("old", File.ReadAllText(Path.Combine(src, "mod.txt")));
                Assert.Equal("fresh", File.ReadAllText(Path.Combine(trg, "sub", "new.txt")));
                Assert.True(File.Exists(Path.Combine(src, "sub", "new.txt")));
            }
        }

        [Fact]
        public void MergeWithDeleteOptionsOffDeletesNothing()
        {
            using (TempTree tree = new TempTree())
            {
                string src, trg;
                BGWRKRSync sync = Prepare(tree, out src, out trg);

                TempTree.Run(() => sync.Start(src, trg), () => sync.completed);

                Assert.True(File.Exists(Path.Combine(trg, "only.txt")));
                Assert.True(Directory.Exists(Path.Combine(trg, "onlydir", "deep")));
                // The copies still run. With both flags false, both delete passes are skipped and
                // their counters stay at 0.
                Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { sync.filescopiedmod, sync.filescopiednew, sync.filesdeleted, sync.foldersdeleted });
            }
        }

        [Fact]
        public void FileGoneSinceTheScanIsLoggedAndSkipped()
        {
            using (TempTree tree = new TempTree())
            {
                string src, trg;
                BGWRKRSync sync = Prepare(tree, out src, out trg);
                // gone.txt comes first, so its failed copy must not stop the copy of mod.txt after
                // it. Only successful copies add to filescopiedmod.
                sync.FilesModCopy.Insert(0, Row(src, "gone.txt"));

                TempTree.Run(() => sync.Start(src, trg), () => sync.completed);

                Assert.Equal(1, sync.filescopiedmod);
                Assert.Equal("new content", File.ReadAllText(Path.Combine(trg, "mod.txt")));
                // The failure goes to Data\log.txt with the Sync prefix, and the log must name the
                // missing file.
                Assert.Contains("Sync: ", TempTree.Log());
                Assert.Contains("gone.txt", TempTree.Log());
            }
        }
    }
}
