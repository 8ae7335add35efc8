/*
 * Drives the loaded add-in through the fixture's host with text commands such as open, select,
 * sheet and click, then checks the ribbon text or the exported workbook. The exported workbook is
 * compared with the source, opened in a fresh Application, by sheet names and value ranges.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace TonCutExcelAddIn.Tests
{
    /// <summary>
    /// The ribbon and its three exports, through the add-in as the host program loads it.
    /// </summary>
    [Collection("Excel")]
    public class ExportTests
    {
        /// <summary>
        /// Shared by every test class in the Excel collection, which xUnit runs one test at a time.
        /// </summary>
        private ExcelFixture theFixture;

        public ExportTests(ExcelFixture aFixture)
        {
            theFixture = aFixture;
        }

        [Fact]
        public void StartShowsTheTabWithTheLabels()
        {
            // Strips each enabled or disabled suffix so only the tab, group and button labels
            // remain, each level indented two more spaces.
            String labels = Regex.Replace(theFixture.Host.Ribbon(), @" \((en|dis)abled\)", "");
            Assert.Equal("TonCut\n  Export to TonCut\n    Export Sheet\n    Export Selection\n    Export All\n", labels);
        }

        [Fact]
        public void ExportSelectionIsEnabledWhileSeveralCellsAreSelected()
        {
            theFixture.Host.Run("open " + theFixture.Workbook("North", "South"));
            theFixture.Host.Run("select B2");
            // The single cell B2 leaves the button disabled, the block B2:D4 enables it, and
            // switching to South disables it again.
            Assert.Contains("Export Selection (disabled)", theFixture.Host.Ribbon());
            theFixture.Host.Run("select B2:D4");
            Assert.Contains("Export Selection (enabled)", theFixture.Host.Ribbon());
            theFixture.Host.Run("sheet South");
            Assert.Contains("Export Selection (disabled)", theFixture.Host.Ribbon());
        }

        [Fact]
        public void ExportSheetExportsTheActiveSheetUnderItsOwnName()
        {
            String source = theFixture.Workbook("Summary", "Sheet1");
            Workbook exported = theFixture.Export(source, "sheet Sheet1", "click Export Sheet");
            Assert.Equal(new[] { "Sheet1" }, ExcelFixture.Names(exported));
            // Sheets is one-based, so index 2 is Sheet1 in the source.
            Worksheet original = (Worksheet)new Application().Workbooks.Open(source).Sheets[2];
            Assert.Equal(original.get_Range("A1", "AE5").Value2, ((Worksheet)exported.Sheets[1]).get_Range("A1", "AE5").Value2);
        }

        [Fact]
        public void ExportAllExportsEveryWorksheetInOrder()
        {
            String source = theFixture.Workbook("North", "South", "East");
            // The chart command and the switch to South run before the click, yet only the three
            // worksheets are expected, in source order.
            Workbook exported = theFixture.Export(source, "chart", "sheet South", "click Export All");
            Assert.Equal(new[] { "North", "South", "East" }, ExcelFixture.Names(exported));
            Workbook original = new Application().Workbooks.Open(source);
            for (int i = 1; i <= 3; i++)
            {
                Assert.Equal(((Worksheet)original.Sheets[i]).get_Range("A1", "AE5").Value2, ((Worksheet)exported.Sheets[i]).get_Range("A1", "AE5").Value2);
            }
        }

        [Fact]
        public void ExportSelectionPlacesTheValuesFromA1()
        {
            String source = theFixture.Workbook("Wide");
            Workbook exported = theFixture.Export(source, "select B2:AC4", "click Export Selection");
            Assert.Equal(new[] { "Wide" }, ExcelFixture.Names(exported));
            Worksheet original = (Worksheet)new Application().Workbooks.Open(source).Sheets[1];
            Worksheet copy = (Worksheet)exported.Sheets[1];
            // B2:AC4 spans 3 rows by 28 columns, so it should land in A1:AB3.
            Assert.Equal(original.get_Range("B2", "AC4").Value2, copy.get_Range("A1", "AB3").Value2);
            // Column AC and row 4 must stay empty, so nothing was written past the 3 by 28 block.
            Assert.All(((Array)copy.get_Range("AC1", "AC4").Value2).Cast<object>(), Assert.Null);
            Assert.All(((Array)copy.get_Range("A4", "AC4").Value2).Cast<object>(), Assert.Null);
        }
    }
}
