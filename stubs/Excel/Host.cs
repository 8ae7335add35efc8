// A plain stand-in for the Excel program, not Excel itself: it loads an add-in as Excel does, then
// takes typed commands, one a line, and prints the ribbon after loading and after each command:
//   open FILE.xlsx | sheet NAME | chart | select B2:D4 | click LABEL | quit
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace ExcelHost
{
    public class Host : IServiceProvider
    {
        private Application theApplication = new Application();
        private IEntryPoint theAddIn;

        /// <summary>
        /// Loads the add-in of an assembly: its startup object is initialized and bound, its
        /// ribbons are created and loaded, then its initialization is finished, which starts it.
        /// </summary>
        public Host(String aAddInPath)
        {
            Type[] types = Assembly.LoadFrom(aAddInPath).GetTypes();
            theAddIn = (IEntryPoint)Activator.CreateInstance(types.First(t => t.IsDefined(typeof(StartupObjectAttribute), false)));
            theAddIn.Initialize(this);
            theAddIn.InitializeDataBindings();
            foreach (Type type in types.Where(t => t.IsSubclassOf(typeof(OfficeRibbon))))
            {
                OfficeRibbon ribbon = (OfficeRibbon)Activator.CreateInstance(type);
                RibbonReadOnlyCollection.theLoadedRibbons.Add(ribbon);
                ribbon.PerformLoad();
            }
            theAddIn.FinishInitialization();
        }

        public object GetService(Type aServiceType)
        {
            return aServiceType == typeof(Application) ? theApplication : null;
        }

        /// <summary>
        /// Runs one typed command; false once the add-in is shut down.
        /// </summary>
        public Boolean Run(String aCommand)
        {
            String[] words = aCommand.Trim().Split(new[] { ' ' }, 2);
            String argument = words.Length > 1 ? words[1] : "";
            Workbook book = theApplication.ActiveWorkbook;
            switch (words[0])
            {
                case "open":
                    theApplication.Workbooks.Open(argument).Activate();
                    break;
                case "sheet":
                    book.Sheets.theList.First(s => s.Name == argument).Activate();
                    break;
                case "chart":
                    book.Sheets.Add(null, null, 1, XlSheetType.xlChart).Activate();
                    break;
                case "select":
                    String[] cells = argument.Split(':');
                    ((Worksheet)book.ActiveSheet).get_Range(cells[0], cells[cells.Length - 1]).Select();
                    break;
                case "click":
                    Buttons().First(b => b.Label == argument).PerformClick();
                    break;
                case "quit":
                    theAddIn.OnShutdown();
                    return false;
                default:
                    Console.WriteLine("Commands: open FILE.xlsx, sheet NAME, chart, select B2:D4, click LABEL, quit");
                    break;
            }
            return true;
        }

        /// <summary>
        /// The tabs, groups and buttons of the loaded ribbons, each button with its state.
        /// </summary>
        public String Ribbon()
        {
            StringBuilder text = new StringBuilder();
            foreach (RibbonTab tab in RibbonReadOnlyCollection.theLoadedRibbons.SelectMany(r => r.Tabs))
            {
                text.AppendLine(tab.Label);
                foreach (RibbonGroup group in tab.Groups)
                {
                    text.AppendLine("  " + group.Label);
                    foreach (RibbonButton button in group.Items.OfType<RibbonButton>())
                    {
                        text.AppendLine("    " + button.Label + (button.Enabled ? " (enabled)" : " (disabled)"));
                    }
                }
            }
            return text.ToString();
        }

        private RibbonButton[] Buttons()
        {
            return RibbonReadOnlyCollection.theLoadedRibbons.SelectMany(r => r.Tabs).SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<RibbonButton>().ToArray();
        }

        [STAThread]
        public static void Main(String[] aArgs)
        {
            Host host = new Host(aArgs[0]);
            Console.Write(host.Ribbon());
            Boolean running = true;
            while (running)
            {
                String line = Console.ReadLine() ?? "quit";
                try
                {
                    running = host.Run(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
                if (running)
                {
                    Console.Write(host.Ribbon());
                }
            }
        }
    }
}
