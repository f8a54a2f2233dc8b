using System;
using System.Collections.Generic;
using System.Drawing.Printing;

namespace App.Admin
{
  public class PrinterPaper
  {
    #region Created Page Settings

    public static PageSettings CreatePageSettings(string printerName, string paperName, int leftMargin, int rightMargin, int topMargin, int bottomMargin, bool landscape = false)
    {
      Margins margins = new Margins((int)(leftMargin * 3.937), (int)(rightMargin * 3.937), (int)(topMargin * 3.937), (int)(bottomMargin * 3.937));

      PageSettings pageSettings = new PageSettings()
      {
        PrinterSettings = new PrinterSettings() { PrinterName = printerName },
        PaperSize = FindPaperSize(printerName, paperName),
        Landscape = landscape,
        Margins = margins
      };

      return pageSettings;
    }

    #endregion
    #region Get Information

    public static PaperSize FindPaperSize(string printerName, string paperName)
    {
      PrinterSettings settings = new PrinterSettings() { PrinterName = printerName };
      foreach (System.Drawing.Printing.PaperSize paperSize in settings.PaperSizes)
      {
        if (paperSize.PaperName.Equals(paperName))
          return paperSize;
      }
      return settings.PaperSizes[0];
    }

    /// <summary>
    /// Get list of paper Size for specific printer
    /// </summary>
    public static List<string> ListPaperNames(string printerName)
    {
      List<string> papersizes = new List<string>();
      PrinterSettings settings = new PrinterSettings() { PrinterName = printerName };

      foreach (System.Drawing.Printing.PaperSize paperSize in settings.PaperSizes)
      {
        papersizes.Add(paperSize.PaperName);
      }

      papersizes.Sort();
      return papersizes;

    }
    #endregion
  }


}
