using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Folder_Sync_Lord.Tests
{
    /// <summary>
    /// A temporary folder for one test, and the Data folder that Logger writes into.
    /// </summary>
    public class TempTree : IDisposable
    {
        public string Root = Path.Combine(Path.GetTempPath(), "fsl-" + Guid.NewGuid().ToString("N"));

        public TempTree()
        {
            Directory.CreateDirectory(Root);
            Directory.CreateDirectory(Application.StartupPath + @"\Data");
        }

        public string File(string relative, string content)
        {
            string path = Path.Combine(Root, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, content);
            return path;
        }

        public string Folder(string relative)
        {
            return Directory.CreateDirectory(Path.Combine(Root, relative)).FullName;
        }

        /// <summary>
        /// Starts a worker off the test's synchronization context, so its completed handler runs
        /// on the thread pool, and waits for completed as the windows do.
        /// </summary>
        public static void Run(Action start, Func<bool> completed)
        {
            Task.Run(start).Wait();
            Assert.True(SpinWait.SpinUntil(completed, 30000));
        }

        public static string Log()
        {
            return System.IO.File.ReadAllText(Application.StartupPath + @"\Data\log.txt");
        }

        public void Dispose()
        {
            Directory.Delete(Root, true);
        }
    }
}
