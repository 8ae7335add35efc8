/*
 * Checks how the add-in finds and starts TonCut from registry paths, the error box it shows when
 * it has no program or no workbook, and the removal of exported files when the host quits.
 * Recorder supplies a folder to register as the program path, and Started gives the file whose
 * presence shows an export reached that folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Xunit;

namespace TonCutExcelAddIn.Tests
{
    /// <summary>
    /// Finding and starting TonCut, the error boxes, and the temporary files removed at shutdown.
    /// </summary>
    [Collection("Excel")]
    public class TonCutTests
    {
        private ExcelFixture theFixture;

        public TonCutTests(ExcelFixture aFixture)
        {
            theFixture = aFixture;
        }

        [Fact]
        public void TonCutIsFoundPerUserFirstThenMachineWide()
        {
            theFixture.Host.Run("open " + theFixture.Workbook("North"));
            String user = theFixture.Recorder();
            String machine = theFixture.Recorder();
            ExcelFixture.SetPath(Registry.LocalMachine, machine);
            // A real per-user path wins, while an empty string or null falls back to the
            // machine-wide path set above.
            foreach (String userPath in new[] { user, "", null })
            {
                ExcelFixture.SetPath(Registry.CurrentUser, userPath);
                // The export must finish without a box, and the started file must appear under the
                // folder chosen for this user path.
                Assert.Null(theFixture.CloseBox("click Export All"));
                Assert.True(File.Exists(ExcelFixture.Started(userPath == user ? user : machine)));
            }
        }

        [Fact]
        public void ErrorBoxesShowWithoutTonCutOrWorkbook()
        {
            theFixture.Host.Run("open " + theFixture.Workbook("North"));
            // With both registry paths cleared there is no program to find, so the first click
            // must show the box.
            ExcelFixture.SetPath(Registry.CurrentUser, null);
            ExcelFixture.SetPath(Registry.LocalMachine, null);
            Assert.Equal("Export to TonCut", theFixture.CloseBox("click Export Sheet"));
            // Registering a program again means the second box can come only from there being no
            // workbook.
            ExcelFixture.SetPath(Registry.CurrentUser, theFixture.Recorder());
            Application application = (Application)theFixture.Host.GetService(typeof(Application));
            while (application.ActiveWorkbook != null)
            {
                application.ActiveWorkbook.Close(false);
            }
            Assert.Equal("Export to TonCut", theFixture.CloseBox("click Export All"));
        }

        [Fact]
        public void QuitDeletesTheTemporaryFiles()
        {
            String folder = theFixture.Recorder();
            ExcelFixture.SetPath(Registry.CurrentUser, folder);
            // A separate host process lets quit end it, so the test can check the file afterwards.
            ProcessStartInfo start = new ProcessStartInfo("mono", "Excel.exe TonCutExcelAddIn.dll");
            start.WorkingDirectory = ExcelFixture.Folder;
            start.UseShellExecute = false;
            start.RedirectStandardInput = true;
            start.RedirectStandardOutput = true;
            using (Process host = Process.Start(start))
            {
                host.StandardInput.WriteLine("open " + theFixture.Workbook("North", "South"));
                host.StandardInput.WriteLine("click Export All");
                String exported = ExcelFixture.Started(folder);
                Assert.True(File.Exists(exported));
                host.StandardInput.WriteLine("quit");
                // Reading all output before WaitForExit keeps a full output pipe from blocking the
                // child.
                host.StandardOutput.ReadToEnd();
                host.WaitForExit();
                Assert.False(File.Exists(exported));
            }
        }
    }
}
