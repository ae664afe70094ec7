/*
 * Runs BGWRKRList scans on a temporary tree. One run checks which files and folders get listed,
 * that the parallel lists agree entry by entry, and the size total. The other run cancels at once
 * and checks that the run still ends. Test parallelization is off for the assembly because the
 * tests share the Data folder that the log goes to.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Folder_Sync_Lord.Classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Folder_Sync_Lord.Tests
{
    public class ScanTests
    {
        [Fact]
        public void ScanListsMatchingFilesAndFoldersButNotTheOtherFolder()
        {
            using (TempTree tree = new TempTree())
            {
                tree.File("a.txt", "abc");
                tree.File("b.log", "not listed");
                tree.File(Path.Combine("sub", "c.txt"), "12345");
                tree.File(Path.Combine("sub", "c.dat"), "1234567");
                tree.File(Path.Combine("sub", "deeper", "d.txt"), "1");
                tree.File(Path.Combine("target", "e.txt"), "inside the other folder");
                tree.Folder(Path.Combine("target", "inner"));

                BGWRKRList scanner = new BGWRKRList();
                // c.txt matches both filters and is listed once.
                TempTree.Run(() => scanner.Start(new ArrayList { "*.txt", "c*" }, tree.Root, Path.Combine(tree.Root, "target")),
                    () => scanner.completed);

                // The names are sorted so the check does not depend on scan order. b.log matches
                // neither filter, and nothing under target is listed.
                Assert.Equal(new[] { "a.txt", "c.dat", "c.txt", "d.txt" }, scanner.FilesName.Cast<string>().OrderBy(n => n));
                Assert.Equal(4, scanner.FilesFullName.Count);
                for (int i = 0; i < scanner.FilesFullName.Count; i++)
                {
                    FileInfo fi = new FileInfo((string)scanner.FilesFullName[i]);
                    Assert.Equal(fi.Name, scanner.FilesName[i]);
                    Assert.Equal(fi.Length.ToString(), scanner.FilesLength[i].ToString());
                    Assert.Equal(fi.LastAccessTime, scanner.FilesLastAccessTime[i]);
                    Assert.Equal(fi.LastWriteTime, scanner.FilesLastWriteTime[i]);
                    Assert.Equal(fi.CreationTime, scanner.FilesCreationTime[i]);
                }
                // These are the byte counts of a.txt, c.txt, c.dat and d.txt. c.txt adds 5 only
                // once, even though it matches both filters.
                Assert.Equal(3 + 5 + 7 + 1, scanner.tmpsize);
                // target and target\inner are missing from the lists: the excluded folder is
                // neither listed nor entered.
                Assert.Equal(new[] { "deeper", "sub" }, scanner.FoldersName.Cast<string>().OrderBy(n => n));
                Assert.Equal(new[] { Path.Combine(tree.Root, "sub"), Path.Combine(tree.Root, "sub", "deeper") },
                    scanner.FoldersFullName.Cast<string>().OrderBy(n => n));
            }
        }

        [Fact]
        public void CancelledScanStopsEarlyAndStillReportsCompleted()
        {
            using (TempTree tree = new TempTree())
            {
                // 300 folders give the scan enough loop turns for a cancel sent right after Start
                // to be seen before the scan ends.
                for (int i = 0; i < 300; i++)
                {
                    tree.File(Path.Combine("f" + i, "x.txt"), "x");
                }

                BGWRKRList scanner = new BGWRKRList();
                TempTree.Run(() =>
                {
                    // Root plus "-target" lies beside the root, not inside it, so this scan
                    // excludes nothing.
                    scanner.Start(new ArrayList { "*.*" }, tree.Root, tree.Root + "-target");
                    scanner.bw.CancelAsync();
                }, () => scanner.completed);

                // Fewer than 300 files shows that the scan stopped early. The wait on completed
                // passing shows that a cancelled run still sets completed.
                Assert.True(scanner.FilesName.Count < 300);
            }
        }
    }
}
