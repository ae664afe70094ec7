/*
 * Checks that AppData comes back with every member after a save and load through XMLMethods. Also
 * checks where FileSize switches from one unit to the next.
 */
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Folder_Sync_Lord.Classes;
using Folder_Sync_Lord.Data;
using Xunit;

namespace Folder_Sync_Lord.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsLoadBackWithEveryMember()
        {
            // Creates the Data folder under the startup path before anything is written there, as
            // TempTree does.
            Directory.CreateDirectory(Application.StartupPath + @"\Data");
            AppData saved = new AppData();
            saved.mTop = 12;
            saved.mLeft = 34;
            saved.mHeigth = 451;
            saved.mWidth = 699;
            saved.mStartUp = true;
            saved.mFirstRun = true;
            saved.mMulti = true;
            saved.mAuto = false;
            saved.mWindowState = true;
            saved.mSources = new ArrayList { @"C:\Source", @"D:\Other" };
            saved.mTargets = new ArrayList { @"E:\Target" };
            saved.mFilters = new ArrayList();
            saved.mLatestSource = @"C:\Source";
            saved.mLatestTarget = @"E:\Target";

            XMLMethods xmlmth = new XMLMethods();
            xmlmth.SerializeToXMLSingle(saved);
            AppData loaded = xmlmth.DeserializeFromXMLSingle();

            // The scalars are boxed into one array, so element Equals compares boxed doubles with
            // boxed doubles. This is why the literals are written as 12.0 rather than 12.
            Assert.Equal(new object[] { 12.0, 34.0, 451.0, 699.0, true, true, true, false, true, @"C:\Source", @"E:\Target" },
                new object[] { loaded.mTop, loaded.mLeft, loaded.mHeigth, loaded.mWidth, loaded.mStartUp, loaded.mFirstRun,
                    loaded.mMulti, loaded.mAuto, loaded.mWindowState, loaded.mLatestSource, loaded.mLatestTarget });
            Assert.Equal(saved.mSources, loaded.mSources);
            Assert.Equal(saved.mTargets, loaded.mTargets);
            // An empty history comes back empty, not missing, since Window_Loaded walks it.
            Assert.Empty(loaded.mFilters);
        }

        [Fact]
        public void FileSizeSwitchesUnitAtEach1024()
        {
            // FileSize formats with ToString("0.00") in the current culture. The invariant culture
            // fixes the decimal separator as a point.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Methods mth = new Methods();

            Assert.Equal("0 B", mth.FileSize(0));
            Assert.Equal("1023 B", mth.FileSize(1023));
            // 1024 is the first value past the bytes branch: 1024 / 1024.0 gives "1.00 KB", and
            // 1536 / 1024.0 gives "1.50 KB".
            Assert.Equal("1.00 KB", mth.FileSize(1024));
            Assert.Equal("1.50 KB", mth.FileSize(1536));
            Assert.Equal("1.00 MB", mth.FileSize(1048576));
            Assert.Equal("1.00 GB", mth.FileSize(1073741824));
            Assert.Equal("1.00 TB", mth.FileSize(1099511627776));
            // 2^50 bytes divided by 1024 four times leaves 1024. The loop stops at TB, the last
            // unit, so the number passes 1024 instead of moving on.
            Assert.Equal("1024.00 TB", mth.FileSize(1125899906842624));
        }
    }
}
