using System.Collections.Generic;
using System.Management;
using System.Runtime.InteropServices;
using App.Strings;

namespace App.Admin
{
  public static class PrinterHelper
  {
    [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern bool SetDefaultPrinter(string Name);


    public static IEnumerable<string> GetPrinterNames()
    {
      List<string> printers = new List<string>();

      ManagementObjectSearcher searcher = new ManagementObjectSearcher(new ObjectQuery(StringTable.GetString132()));
      ManagementObjectCollection objectCollection = searcher.Get();

      try
      {
        foreach (ManagementObject printer in objectCollection)
        {
          printers.Add(printer[StringTable.GetString133()].ToString());
        }
      }
      catch
      {

      }

      return printers;
    }
    public static bool PrinterExists(string PrinterName)
    {
      foreach (string printer in GetPrinterNames())
      {
        if (printer.Equals(PrinterName))
          return true;
      }
      return false;
    }
  }
}
