// A plain stand-in for Excel's object model (Microsoft.Office.Interop.Excel), not Excel itself: only
// the members that the add-in and the host program call. Workbooks live in memory; SaveAs writes and
// Workbooks.Open reads a real .xlsx through MiniExcel.
using System;
using System.Collections.Generic;
using System.Linq;
using MiniExcelLibs;

namespace Microsoft.Office.Interop.Excel
{
    public delegate void AppEvents_WorkbookActivateEventHandler(Workbook aWorkbook);

    public delegate void AppEvents_SheetActivateEventHandler(object aSheet);

    public delegate void DocEvents_SelectionChangeEventHandler(Range aTarget);

    public enum XlFileFormat
    {
        xlOpenXMLWorkbook = 51
    }

    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    public enum XlSheetType
    {
        xlChart = -4109
    }

    /// <summary>
    /// The running Excel: its workbooks, the active one and its selection.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;

        public event AppEvents_SheetActivateEventHandler SheetActivate;

        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// The workbook activated last, null when none is.
        /// </summary>
        public Workbook ActiveWorkbook { get; private set; }

        /// <summary>
        /// The selection of the active workbook's active sheet: a range, or a chart sheet's chart.
        /// </summary>
        public object Selection
        {
            get { return ActiveWorkbook == null ? null : ActiveWorkbook.ActiveSheet.theSelection; }
        }

        internal void Activate(Workbook aWorkbook)
        {
            ActiveWorkbook = aWorkbook;
            WorkbookActivate?.Invoke(aWorkbook);
        }

        internal void Activate(Sheet aSheet)
        {
            SheetActivate?.Invoke(aSheet);
        }
    }

    public class Workbooks
    {
        private Application theApplication;
        internal List<Workbook> theList = new List<Workbook>();

        internal Workbooks(Application aApplication)
        {
            theApplication = aApplication;
        }

        /// <summary>
        /// A new workbook with the default sheets, not activated.
        /// </summary>
        public Workbook Add()
        {
            Workbook book = new Workbook(theApplication);
            foreach (String name in new[] { "Sheet1", "Sheet2", "Sheet3" })
            {
                book.Sheets.theList.Add(new Worksheet(book, name));
            }
            book.ActiveSheet = book.Sheets[1];
            theList.Add(book);
            return book;
        }

        /// <summary>
        /// Reads each sheet's name and cells from an .xlsx, as the host opens a file.
        /// </summary>
        public Workbook Open(String aFilename)
        {
            Workbook book = new Workbook(theApplication);
            foreach (String name in MiniExcel.GetSheetNames(aFilename))
            {
                Worksheet sheet = new Worksheet(book, name);
                int row = 1;
                foreach (IDictionary<String, object> cells in MiniExcel.Query(aFilename, false, name).Cast<IDictionary<String, object>>())
                {
                    foreach (KeyValuePair<String, object> cell in cells)
                    {
                        sheet.SetCell(row, Range.ColumnNumber(cell.Key), cell.Value);
                    }
                    row++;
                }
                book.Sheets.theList.Add(sheet);
            }
            book.ActiveSheet = book.Sheets[1];
            theList.Add(book);
            return book;
        }
    }

    public class Workbook
    {
        internal Workbook(Application aApplication)
        {
            Application = aApplication;
            Sheets = new Sheets(this);
        }

        public Application Application { get; private set; }

        public Sheets Sheets { get; private set; }

        public Sheet ActiveSheet { get; internal set; }

        /// <summary>
        /// The worksheets alone, without the chart sheets.
        /// </summary>
        public Sheets Worksheets
        {
            get
            {
                Sheets worksheets = new Sheets(this);
                worksheets.theList.AddRange(Sheets.theList.OfType<Worksheet>());
                return worksheets;
            }
        }

        /// <summary>
        /// Writes the sheets in order, each with its cells from A1, as an .xlsx.
        /// </summary>
        public void SaveAs(String aFilename, params object[] aOptions)
        {
            Dictionary<String, object> sheets = new Dictionary<String, object>();
            foreach (Worksheet sheet in Sheets.theList)
            {
                sheets.Add(sheet.Name, sheet.Rows());
            }
            MiniExcel.SaveAs(aFilename, sheets, false, overwriteFile: true);
        }

        /// <summary>
        /// Takes this workbook out of Workbooks; when it was active, the last one left, if any,
        /// becomes active.
        /// </summary>
        public void Close(params object[] aOptions)
        {
            Application.Workbooks.theList.Remove(this);
            if (Application.ActiveWorkbook == this)
            {
                Application.Activate(Application.Workbooks.theList.LastOrDefault());
            }
        }

        /// <summary>
        /// Makes this the active workbook, as a user does.
        /// </summary>
        public void Activate()
        {
            Application.Activate(this);
        }
    }

    public class Sheets
    {
        private Workbook theWorkbook;
        internal List<Sheet> theList = new List<Sheet>();

        internal Sheets(Workbook aWorkbook)
        {
            theWorkbook = aWorkbook;
        }

        public int Count
        {
            get { return theList.Count; }
        }

        /// <summary>
        /// The sheet at a 1-based index.
        /// </summary>
        public Sheet this[int aIndex]
        {
            get { return theList[aIndex - 1]; }
        }

        /// <summary>
        /// Adds one blank sheet at the end, a chart sheet for xlChart, under the first free default
        /// name.
        /// </summary>
        public Sheet Add(object aBefore, object aAfter, object aCount, object aType)
        {
            Boolean chart = XlSheetType.xlChart.Equals(aType);
            String prefix = chart ? "Chart" : "Sheet";
            int number = 1;
            while (theList.Any(s => s.Name == prefix + number))
            {
                number++;
            }
            Sheet sheet = chart ? (Sheet)new Chart(theWorkbook, prefix + number) : new Worksheet(theWorkbook, prefix + number);
            theList.Add(sheet);
            return sheet;
        }
    }

    /// <summary>
    /// What worksheets and chart sheets share here: a name, a workbook and a selection.
    /// </summary>
    public abstract class Sheet
    {
        internal Workbook theWorkbook;
        internal object theSelection;

        protected Sheet(Workbook aWorkbook, String aName)
        {
            theWorkbook = aWorkbook;
            Name = aName;
        }

        public String Name { get; set; }

        public void Delete()
        {
            theWorkbook.Sheets.theList.Remove(this);
        }

        /// <summary>
        /// Makes this the active sheet of its workbook, as a user does.
        /// </summary>
        public void Activate()
        {
            theWorkbook.ActiveSheet = this;
            theWorkbook.Application.Activate(this);
        }
    }

    /// <summary>
    /// A chart sheet: it holds no cells, and while it is active its chart is the selection.
    /// </summary>
    public class Chart : Sheet
    {
        internal Chart(Workbook aWorkbook, String aName) : base(aWorkbook, aName)
        {
            theSelection = this;
        }
    }

    public class Worksheet : Sheet
    {
        private Dictionary<Tuple<int, int>, object> theCells = new Dictionary<Tuple<int, int>, object>();

        internal Worksheet(Workbook aWorkbook, String aName) : base(aWorkbook, aName)
        {
            theSelection = new Range(this, 1, 1, 1, 1);
        }

        public event DocEvents_SelectionChangeEventHandler SelectionChange;

        /// <summary>
        /// Puts a copy of this sheet before aBefore, in that sheet's workbook, named "Name (2)" when
        /// its name is taken there.
        /// </summary>
        public void Copy(object aBefore)
        {
            Worksheet before = (Worksheet)aBefore;
            List<Sheet> sheets = before.theWorkbook.Sheets.theList;
            String name = Name;
            for (int number = 2; sheets.Any(s => s.Name == name); number++)
            {
                name = Name + " (" + number + ")";
            }
            Worksheet copy = new Worksheet(before.theWorkbook, name);
            copy.theCells = new Dictionary<Tuple<int, int>, object>(theCells);
            sheets.Insert(sheets.IndexOf(before), copy);
        }

        /// <summary>
        /// Saves the workbook that holds this sheet.
        /// </summary>
        public void SaveAs(String aFilename, params object[] aOptions)
        {
            theWorkbook.SaveAs(aFilename);
        }

        /// <summary>
        /// The range between two cells given as "A1".
        /// </summary>
        public Range get_Range(object aCell1, object aCell2)
        {
            Range first = Range.Parse(this, (String)aCell1);
            Range last = Range.Parse(this, (String)aCell2);
            return new Range(this, first.theTop, first.theLeft, last.theTop, last.theLeft);
        }

        internal void Select(Range aRange)
        {
            theSelection = aRange;
            SelectionChange?.Invoke(aRange);
        }

        internal object GetCell(int aRow, int aColumn)
        {
            object value;
            theCells.TryGetValue(Tuple.Create(aRow, aColumn), out value);
            return value;
        }

        internal void SetCell(int aRow, int aColumn, object aValue)
        {
            theCells.Remove(Tuple.Create(aRow, aColumn));
            if (aValue != null)
            {
                theCells.Add(Tuple.Create(aRow, aColumn), aValue);
            }
        }

        /// <summary>
        /// The rows from A1 to the last cell used, each cell under its column number.
        /// </summary>
        internal List<Dictionary<String, object>> Rows()
        {
            int lastRow = theCells.Keys.Select(k => k.Item1).DefaultIfEmpty().Max();
            int lastColumn = theCells.Keys.Select(k => k.Item2).DefaultIfEmpty().Max();
            List<Dictionary<String, object>> rows = new List<Dictionary<String, object>>();
            for (int row = 1; row <= lastRow; row++)
            {
                Dictionary<String, object> cells = new Dictionary<String, object>();
                for (int column = 1; column <= lastColumn; column++)
                {
                    cells.Add(column.ToString(), GetCell(row, column));
                }
                rows.Add(cells);
            }
            return rows;
        }
    }

    public class Range
    {
        private Worksheet theSheet;
        internal int theTop;
        internal int theLeft;
        private int theBottom;
        private int theRight;

        internal Range(Worksheet aSheet, int aTop, int aLeft, int aBottom, int aRight)
        {
            theSheet = aSheet;
            theTop = aTop;
            theLeft = aLeft;
            theBottom = aBottom;
            theRight = aRight;
        }

        public Range Cells
        {
            get { return this; }
        }

        /// <summary>
        /// Counts the rows: the first column of this range.
        /// </summary>
        public Range Rows
        {
            get { return new Range(theSheet, theTop, theLeft, theBottom, theLeft); }
        }

        /// <summary>
        /// Counts the columns: the first row of this range.
        /// </summary>
        public Range Columns
        {
            get { return new Range(theSheet, theTop, theLeft, theTop, theRight); }
        }

        /// <summary>
        /// Overflows, as Excel's does, past the 32-bit range; CountLarge does not.
        /// </summary>
        public int Count
        {
            get { return checked((int)(long)CountLarge); }
        }

        public object CountLarge
        {
            get { return (long)(theBottom - theTop + 1) * (theRight - theLeft + 1); }
        }

        /// <summary>
        /// A cell's value, or for several cells a 1-based array of them; setting it takes such an
        /// array.
        /// </summary>
        public object Value2
        {
            get
            {
                if (Count == 1)
                {
                    return theSheet.GetCell(theTop, theLeft);
                }
                Array values = Array.CreateInstance(typeof(object), new[] { theBottom - theTop + 1, theRight - theLeft + 1 }, new[] { 1, 1 });
                for (int row = theTop; row <= theBottom; row++)
                {
                    for (int column = theLeft; column <= theRight; column++)
                    {
                        values.SetValue(theSheet.GetCell(row, column), row - theTop + 1, column - theLeft + 1);
                    }
                }
                return values;
            }
            set
            {
                Array values = (Array)value;
                for (int row = theTop; row <= theBottom; row++)
                {
                    for (int column = theLeft; column <= theRight; column++)
                    {
                        theSheet.SetCell(row, column, values.GetValue(values.GetLowerBound(0) + row - theTop, values.GetLowerBound(1) + column - theLeft));
                    }
                }
            }
        }

        /// <summary>
        /// Makes this the sheet's selection, as a user does.
        /// </summary>
        public void Select()
        {
            theSheet.Select(this);
        }

        /// <summary>
        /// The 1-based number of column letters: "A" gives 1, "AB" gives 28.
        /// </summary>
        internal static int ColumnNumber(String aLetters)
        {
            int number = 0;
            foreach (char letter in aLetters)
            {
                number = number * 26 + (letter - 'A' + 1);
            }
            return number;
        }

        /// <summary>
        /// The cell of a reference such as "B2".
        /// </summary>
        internal static Range Parse(Worksheet aSheet, String aCell)
        {
            String letters = new String(aCell.ToUpperInvariant().TakeWhile(Char.IsLetter).ToArray());
            int row = int.Parse(aCell.Substring(letters.Length));
            int column = ColumnNumber(letters);
            return new Range(aSheet, row, column, row, column);
        }
    }
}
