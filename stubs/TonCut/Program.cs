// A plain stand-in for TonCut, not TonCut itself. "TonCut.exe FILE" prints the file's name, then
// each sheet's name and its rows, cells separated by tabs. "TonCut.exe" installs it: the per-user
// Path becomes its own folder, written as "<folder>/." so that "<Path>\TonCut.exe" finds this file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using MiniExcelLibs;

namespace TonCut
{
    public static class Program
    {
        public static void Main(String[] aArgs)
        {
            if (aArgs.Length == 0)
            {
                String folder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
                Registry.SetValue(@"HKEY_CURRENT_USER\Software\Raltavel\TonCut\8.5", "Path", folder + "/.");
                Console.WriteLine("TonCut installed in " + folder);
                return;
            }
            Console.WriteLine(aArgs[0]);
            foreach (String name in MiniExcel.GetSheetNames(aArgs[0]))
            {
                Console.WriteLine(name);
                foreach (IDictionary<String, object> row in MiniExcel.Query(aArgs[0], false, name).Cast<IDictionary<String, object>>())
                {
                    Console.WriteLine(String.Join("\t", row.Values));
                }
            }
        }
    }
}
