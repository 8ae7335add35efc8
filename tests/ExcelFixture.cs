using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ExcelHost;
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Xunit;

namespace TonCutExcelAddIn.Tests
{
    [CollectionDefinition("Excel")]
    public class ExcelCollection : ICollectionFixture<ExcelFixture>
    {
    }

    /// <summary>
    /// The add-in, loaded once by the host program as Excel loads it, and what the tests need
    /// around it: workbooks to open, and a TonCut that records the file it is started with.
    /// </summary>
    public class ExcelFixture : IDisposable
    {
        public const String TonCutKey = @"Software\Raltavel\TonCut\8.5";
        public static readonly String Folder = AppDomain.CurrentDomain.BaseDirectory;
        private String theUserPath = GetPath(Registry.CurrentUser);
        private String theMachinePath = GetPath(Registry.LocalMachine);
        private String theTemp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public ExcelFixture()
        {
            Host = new Host(Path.Combine(Folder, "TonCutExcelAddIn.dll"));
        }

        public Host Host { get; private set; }

        public void Dispose()
        {
            Host.Run("quit");
            SetPath(Registry.CurrentUser, theUserPath);
            SetPath(Registry.LocalMachine, theMachinePath);
            Directory.Delete(theTemp, true);
        }

        public static String GetPath(RegistryKey aRoot)
        {
            using (RegistryKey key = aRoot.OpenSubKey(TonCutKey))
            {
                return key == null ? null : (String)key.GetValue("Path");
            }
        }

        /// <summary>
        /// Sets TonCut's Path under a root, or removes it for null.
        /// </summary>
        public static void SetPath(RegistryKey aRoot, String aValue)
        {
            using (RegistryKey key = aRoot.CreateSubKey(TonCutKey))
            {
                if (aValue == null)
                {
                    key.DeleteValue("Path", false);
                }
                else
                {
                    key.SetValue("Path", aValue);
                }
            }
        }

        /// <summary>
        /// An .xlsx with the sheets named, each holding 4 rows by 30 columns: numbers in column A,
        /// text naming the sheet and the cell elsewhere.
        /// </summary>
        public String Workbook(params String[] aSheetNames)
        {
            Workbook book = new Microsoft.Office.Interop.Excel.Application().Workbooks.Add();
            foreach (String name in aSheetNames)
            {
                Worksheet sheet = (Worksheet)book.Sheets.Add(null, null, 1, null);
                sheet.Name = name;
                object[,] values = new object[4, 30];
                for (int row = 0; row < 4; row++)
                {
                    for (int column = 0; column < 30; column++)
                    {
                        values[row, column] = column == 0 ? (object)(row + 1.5) : name + " " + row + "," + column;
                    }
                }
                sheet.get_Range("A1", "AD4").Value2 = values;
            }
            for (int i = 0; i < 3; i++)
            {
                book.Sheets[1].Delete();
            }
            String filename = Path.Combine(theTemp, Guid.NewGuid() + ".xlsx");
            book.SaveAs(filename);
            return filename;
        }

        /// <summary>
        /// A folder holding a TonCut.exe script that writes the file it is started with to "started".
        /// </summary>
        public String Recorder()
        {
            String folder = Directory.CreateDirectory(Path.Combine(theTemp, Guid.NewGuid().ToString())).FullName;
            File.WriteAllText(Path.Combine(folder, "TonCut.exe"), "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/started.tmp\"\nmv \"$(dirname \"$0\")/started.tmp\" \"$(dirname \"$0\")/started\"\n");
            Process.Start("chmod", "+x \"" + Path.Combine(folder, "TonCut.exe") + "\"").WaitForExit();
            return folder;
        }

        /// <summary>
        /// The file that the recorder of a folder was started with, waited for; the record is
        /// removed, so the next start can be waited for.
        /// </summary>
        public static String Started(String aFolder)
        {
            String started = Path.Combine(aFolder, "started");
            for (int i = 0; i < 300 && !File.Exists(started); i++)
            {
                Thread.Sleep(100);
            }
            String filename = File.ReadAllText(started).Trim();
            File.Delete(started);
            return filename;
        }

        /// <summary>
        /// Opens a workbook in the host and runs the commands, none of which may show a box, with a
        /// recorder as the per-user TonCut, and returns the workbook that TonCut was started with.
        /// </summary>
        public Workbook Export(String aFilename, params String[] aCommands)
        {
            String folder = Recorder();
            SetPath(Registry.CurrentUser, folder);
            Host.Run("open " + aFilename);
            foreach (String command in aCommands)
            {
                Assert.Null(CloseBox(command));
            }
            return new Microsoft.Office.Interop.Excel.Application().Workbooks.Open(Started(folder));
        }

        /// <summary>
        /// Runs a command and returns the caption of the message box it shows, closed, or null.
        /// </summary>
        public String CloseBox(String aCommand)
        {
            String caption = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray())
                    {
                        caption = form.Text;
                        form.Close();
                    }
                };
                timer.Start();
                Host.Run(aCommand);
            }
            return caption;
        }

        /// <summary>
        /// The names of a workbook's sheets, in order.
        /// </summary>
        public static String[] Names(Workbook aBook)
        {
            return Enumerable.Range(1, aBook.Sheets.Count).Select(i => aBook.Sheets[i].Name).ToArray();
        }
    }
}
