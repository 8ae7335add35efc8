/*
 * Exports Excel data to an external program located through the registry. Ribbon commands copy the
 * whole workbook, the active worksheet or the selected values into a new workbook, save it as an
 * .xlsx under a unique temporary name, and start TonCut.exe on that file. Startup hooks workbook
 * and sheet activation, and each activation moves a single SelectionChange handler to the newly
 * active worksheet. Every selection check enables or disables the ribbon's Export Selection
 * button. Temporary file paths collect in a list, and shutdown detaches the handlers and then
 * deletes those files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Diagnostics;

namespace TonCutExcelAddIn
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Full paths of every temporary .xlsx written by an export this session;
        /// ThisAddIn_Shutdown deletes them and then sets the list to null.
        /// </summary>
        private List<String> theTempFiles;
        private Excel.Workbook theActiveWorkbook;
        /// <summary>
        /// The one worksheet whose SelectionChange event is currently hooked; null when the active
        /// sheet is not a worksheet, such as a chart sheet, or no workbook is active.
        /// </summary>
        private Excel.Worksheet theActiveWorksheet;
        /// <summary>
        /// The delegates are kept in fields so that -= can remove the exact instances that +=
        /// attached.
        /// </summary>
        private Excel.AppEvents_WorkbookActivateEventHandler theOnWorkbookActivateCb;
        private Excel.AppEvents_SheetActivateEventHandler theOnWorksheetActivateCb;
        private Excel.DocEvents_SelectionChangeEventHandler theOnSelectionChangeCb;


        /// <summary>
        /// The handlers are made once and attached here; ThisAddIn_Shutdown detaches them.
        /// </summary>
        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            theTempFiles = new List<String>();
            theOnWorkbookActivateCb = new Excel.AppEvents_WorkbookActivateEventHandler(OnWorkbookActivate);
            theOnWorksheetActivateCb = new Excel.AppEvents_SheetActivateEventHandler(OnWorksheetActivate);
            theOnSelectionChangeCb = new Excel.DocEvents_SelectionChangeEventHandler(OnSelectionChange);
            Application.WorkbookActivate += theOnWorkbookActivateCb;
            Application.SheetActivate += theOnWorksheetActivateCb;
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            Application.WorkbookActivate -= theOnWorkbookActivateCb;
            Application.SheetActivate -= theOnWorksheetActivateCb;
            // Only the last activated worksheet still carries the selection handler, so it is the
            // only one to detach.
            if (theActiveWorksheet != null)
            {
                theActiveWorksheet.SelectionChange -= theOnSelectionChangeCb;
            }
            theOnWorkbookActivateCb = null;
            theOnWorksheetActivateCb = null;
            theOnSelectionChangeCb = null;

            // Every temporary copy made this session is removed here, including ones whose launch
            // found no install or failed. One that another program still holds open is left.
            foreach (String item in theTempFiles)
            {
                try
                {
                    File.Delete(item);
                }
                catch (IOException)
                {
                }
            }

            theActiveWorksheet = null;
            theActiveWorkbook = null;
            theTempFiles = null;
        }

        /// <summary>
        /// Activating a workbook is treated as activating its active sheet, so the selection hook
        /// and the button state follow the switch.
        /// </summary>
        private void OnWorkbookActivate(Excel.Workbook aWorkbook)
        {
            theActiveWorkbook = aWorkbook;
            if (theActiveWorkbook != null)
            {
                OnWorksheetActivate(theActiveWorkbook.ActiveSheet);
            }
            else
            {
                OnWorksheetActivate(null);
            }
        }

        private void OnWorksheetActivate(object aSheet)
        {
            // Detaching from the previous sheet before attaching to the new one keeps at most one
            // worksheet hooked; without it, earlier sheets would keep calling CheckSelection.
            if (theActiveWorksheet != null)
            {
                theActiveWorksheet.SelectionChange -= theOnSelectionChangeCb;
            }
            // The as cast yields null for chart sheets and for a null argument, which leaves no
            // sheet hooked.
            theActiveWorksheet = aSheet as Excel.Worksheet;
            if (theActiveWorksheet != null)
            {
                theActiveWorksheet.SelectionChange += theOnSelectionChangeCb;
            }
            // Runs on every activation, so the button state is refreshed even when no
            // SelectionChange event follows.
            CheckSelection();
        }

        private void OnSelectionChange(Excel.Range aRange)
        {
            CheckSelection();
        }

        /// <summary>
        /// Enables Export Selection only for a Range of more than one cell: a single cell A1 counts
        /// 1 and disables it, A1:B2 counts 4 and enables it, and a selected shape or chart is not a
        /// Range and disables it.
        /// </summary>
        private void CheckSelection()
        {
            Boolean selectionValid = false;
            Object selection = Application.Selection;
            if (selection is Excel.Range)
            {
                Excel.Range range = selection as Excel.Range;
                // CountLarge is read instead of Count because a selection as large as a whole
                // sheet has more cells than Int32 can hold.
                selectionValid = (Convert.ToInt64(range.Cells.CountLarge) > 1);
            }
            Globals.Ribbons.Ribbon1.bExportSelection.Enabled = selectionValid;
        }

        private void DoExport(String aFilename)
        {
            // The per-user install path is checked first; the machine-wide one is read only when
            // that value is absent or empty.
            string installLocation = (string)Registry.GetValue(@"HKEY_CURRENT_USER\Software\Raltavel\TonCut\8.5", "Path", null);
            if (string.IsNullOrEmpty(installLocation))
            {
                installLocation = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Raltavel\TonCut\8.5", "Path", null);
            }
            if (installLocation != null)
            {
                // The file path is wrapped in quotes so that a temporary folder containing spaces
                // still arrives as a single argument.
                Process.Start(installLocation + "\\TonCut.exe", "\"" + aFilename + "\"");
            }
            else
            {
                MessageBox.Show(Properties.Resources.TonCutNotFound, Properties.Resources.ExportToTonCut, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DoExportWorkbook()
        {

            Excel.Workbook sourceBook = Application.ActiveWorkbook;
            if (sourceBook != null)
            {
                Excel.Workbook destinationBook = Application.Workbooks.Add();
                // Each worksheet is inserted before sheet 1, walking from last to first, so the
                // copies end up in source order ahead of the new workbook's default sheets. For
                // source A,B,C this gives C, then B,C, then A,B,C. Chart sheets hold no cells and
                // are left out.
                for (int i = sourceBook.Sheets.Count; i > 0; i--)
                {
                    Excel.Worksheet sheet = sourceBook.Sheets[i] as Excel.Worksheet;
                    if (sheet != null)
                    {
                        sheet.Copy(destinationBook.Sheets[1]);
                    }
                }
                // Removes the new workbook's default sheets, which sit after the copies: with 3
                // source worksheets and 3 defaults the count is 6, so sheets 6, 5 and 4 are
                // deleted. Worksheets.Count matches the number copied because chart sheets were
                // skipped.
                for (int i = destinationBook.Sheets.Count; i > sourceBook.Worksheets.Count; i--)
                {
                    ((Excel.Worksheet)destinationBook.Sheets[i]).Delete();
                }
                // A new GUID for each export gives every temporary file a distinct name, so
                // repeated exports do not overwrite a file the launched program may still be
                // reading.
                String destinationFilename = Path.GetTempPath() + Guid.NewGuid().ToString() + ".xlsx";
                destinationBook.SaveAs(destinationFilename, Excel.XlFileFormat.xlOpenXMLWorkbook, missing, missing, false, false, Excel.XlSaveAsAccessMode.xlExclusive, missing, missing, missing, missing, missing);
                // Closing without saving again releases the workbook in Excel before its path is
                // handed on.
                destinationBook.Close(false, missing, missing);
                destinationBook = null;
                // Recorded so ThisAddIn_Shutdown deletes it, even when TonCut fails to start.
                theTempFiles.Add(destinationFilename);
                DoExport(destinationFilename);
            }
            else
            {
                MessageBox.Show(Properties.Resources.WorkbookNotFound, Properties.Resources.ExportToTonCut, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void DoExportActiveSheet()
        {
            Excel.Workbook sourceBook = Application.ActiveWorkbook;
            if (sourceBook != null)
            {
                // A chart sheet gives null here and stops the export with a message.
                Excel.Worksheet sheet = sourceBook.ActiveSheet as Excel.Worksheet;
                if (sheet == null)
                {
                    MessageBox.Show(Properties.Resources.NoActiveSheet, Properties.Resources.ExportToTonCut, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                Excel.Workbook destinationBook = Application.Workbooks.Add();
                sheet.Copy(destinationBook.Sheets[1]);
                // Keeps only sheet 1, the copy, which was inserted before the default sheets.
                for (int i = destinationBook.Sheets.Count; i > 1; i--)
                {
                    ((Excel.Worksheet)destinationBook.Sheets[i]).Delete();
                }
                Excel.Worksheet destinationSheet = (Excel.Worksheet)destinationBook.Sheets[1];
                // Gives the single remaining sheet the source sheet's name.
                destinationSheet.Name = sheet.Name;
                String destinationFilename = Path.GetTempPath() + Guid.NewGuid().ToString() + ".xlsx";
                // Worksheet.SaveAs writes the whole containing workbook, which at this point holds
                // only the copied sheet.
                destinationSheet.SaveAs(destinationFilename, Excel.XlFileFormat.xlOpenXMLWorkbook, missing, missing, false, false, false, missing, missing, missing);
                destinationSheet = null;
                destinationBook.Close(false, missing, missing);
                destinationBook = null;
                theTempFiles.Add(destinationFilename);
                DoExport(destinationFilename);
            }
            else
            {
                MessageBox.Show(Properties.Resources.WorkbookNotFound, Properties.Resources.ExportToTonCut, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns a 1-based column number into its letter name in bijective base 26. For 28, modulo
        /// 27 % 26 = 1 gives 'B' and the dividend becomes (28 - 1) / 26 = 1; then modulo 0 gives
        /// 'A' and the dividend becomes 0, so the result is "AB". Zero or a negative number returns
        /// an empty string.
        /// </summary>
        private String GetExcelColumnName(int aColumnNumber)
        {
            int dividend = aColumnNumber;
            String columnName = String.Empty;
            int modulo;

            while (dividend > 0)
            {
                modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }

        /// <summary>
        /// Copies only the selected cell values, not formats or formulas, into a block of the same
        /// size anchored at A1 of a new one-sheet workbook.
        /// </summary>
        private void DoExportSelection()
        {
            Excel.Workbook sourceBook = Application.ActiveWorkbook;
            if (sourceBook != null)
            {
                Object selection = Application.Selection;
                if (!(selection is Excel.Range))
                {
                    // A selection that is not a Range ends the export without any message.
                    return;
                }
                Excel.Range sourceRange = selection as Excel.Range;
                Excel.Worksheet sheet = (Excel.Worksheet)sourceBook.ActiveSheet;
                if (sheet == null)
                {
                    MessageBox.Show(Properties.Resources.NoActiveSheet, Properties.Resources.ExportToTonCut, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Excel.Workbook destinationBook = Application.Workbooks.Add();
                // Ensures the new workbook has at least one sheet, because the steps below read
                // Sheets[1].
                if (destinationBook.Sheets.Count == 0)
                {
                    destinationBook.Sheets.Add(Type.Missing, Type.Missing, 1, Type.Missing);
                }
                for (int i = destinationBook.Sheets.Count; i > 1; i--)
                {
                    ((Excel.Worksheet)destinationBook.Sheets[i]).Delete();
                }
                Excel.Worksheet destinationSheet = (Excel.Worksheet)destinationBook.Sheets[1];
                destinationSheet.Name = sheet.Name;
                int rowCount = sourceRange.Rows.Count;
                int colCount = sourceRange.Columns.Count;
                // Selection C5:E9 has 5 rows and 3 columns, giving end cell "C5" and destination
                // A1:C5, the same shape as the source.
                String destinationRangeEnd = GetExcelColumnName(colCount) + rowCount;
                Excel.Range destinationRange = destinationSheet.get_Range("A1", destinationRangeEnd);
                // Value2 moves the whole block in one call as raw values, so dates arrive as
                // serial numbers and currency as plain doubles.
                destinationRange.Value2 = sourceRange.Value2;
                String destinationFilename = Path.GetTempPath() + Guid.NewGuid().ToString() + ".xlsx";
                destinationSheet.SaveAs(destinationFilename, Excel.XlFileFormat.xlOpenXMLWorkbook, missing, missing, false, false, false, missing, missing, missing);
                destinationSheet = null;
                destinationBook.Close(false, missing, missing);
                destinationBook = null;
                theTempFiles.Add(destinationFilename);
                DoExport(destinationFilename);
            }
            else
            {
                MessageBox.Show(Properties.Resources.WorkbookNotFound, Properties.Resources.ExportToTonCut, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Any exception from the export, including COM errors raised by Excel, is shown in a
        /// message box instead of propagating out of the ribbon click handler.
        /// </summary>
        public void ExportAll()
        {
            try
            {
                DoExportWorkbook();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Same error handling as ExportAll, applied to the active-sheet export.
        /// </summary>
        public void ExportSheet()
        {
            try
            {
                DoExportActiveSheet();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        /// <summary>
        /// Same error handling as ExportAll, applied to the selection export.
        /// </summary>
        public void ExportSelection()
        {
            try
            {
                DoExportSelection();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            // These subscriptions make Startup and Shutdown run ThisAddIn_Startup and
            // ThisAddIn_Shutdown; FinishInitialization calls this method before OnStartup.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
        
        #endregion
    }
}
