/*
 * Prints visitor badges. CreateDocument returns a PrintDocument wired to OnPrintPage, which lays
 * out the template text as horizontally centred lines starting at the top margin. Any line can
 * carry a font directive, matched by fontRegex, that replaces the default font for that line, and
 * date and code tokens are substituted before drawing. When useCode is false, a line containing
 * the code token becomes a QR code of code, sized from the space left once every text line has
 * been measured; when it is true, the token is printed as text instead. All layout values are
 * fields set once by the constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;

using QR.Helper;

using CoreFiles;

namespace App.Visitors
{
    public class BadgePrinter
    {
        #region FIELDS

        private const string CodeTag = "[CODE]";
        private const string TimeTag = "[TIME]";
        private const string EndTimeTag = "[ENDTIME]";
        private const string DateTag = "[DATE]";
        private const string EndDateTag = "[ENDDATE]";

        private const string FontPattern = @"^\[FONT:(.+)\]";

        /// <summary>
        /// Separator used to split textToPrint; each resulting element becomes one printed row.
        /// </summary>
        private static readonly string[] LineSeparators = new string[] { Caching.StringTable.Text011() };

        private PageSettings pageSettings;
        private string code;
        private bool useCode;
        private Font font;
        private string textToPrint;
        private int codeHeightPercent;

        /// <summary>
        /// Built from a table string in the constructor; group 1 of a match holds the font
        /// description handed to FontConverter.
        /// </summary>
        private Regex fontRegex;

        private DateTime startDate;
        private DateTime endDate;
        private bool useOneDateFormat;
        private string dateFormat;

        #endregion

        #region CTOR

        /// <summary>
        /// Hidden so every instance is created with the full set of layout values.
        /// </summary>
        private BadgePrinter() {}

        public BadgePrinter(PageSettings pageSettings, string code, bool useCode, Font font, string textToPrint, int codeHeightPercent, DateTime startDate, DateTime endDate, bool useOneDateFormat, string dateFormat)
        {
            this.pageSettings = pageSettings;
            this.code = code;
            this.useCode = useCode;
            this.font = font;
            this.textToPrint = textToPrint;
            this.codeHeightPercent = codeHeightPercent;

            fontRegex = new Regex(Caching.StringTable.Text002());

            this.startDate = startDate;
            this.endDate = endDate;
            this.useOneDateFormat = useOneDateFormat;
            this.dateFormat = dateFormat;
        }

        #endregion

        #region OPERATIONS

        /// <summary>
        /// Each call creates a new document. The printer name is copied from the page settings' own
        /// printer settings so the document targets the printer those page settings describe.
        /// </summary>
        public PrintDocument CreateDocument()
        {
            PrintDocument pd = new PrintDocument
            {
                DefaultPageSettings = pageSettings,
                PrinterSettings = { PrinterName = pageSettings.PrinterSettings.PrinterName },
            };

            pd.PrintPage += OnPrintPage;

            return pd;
        }
        #endregion

        #region HELPERS

        /// <summary>
        /// Makes two passes over the same lines. The first totals the height of the text lines so
        /// the code size is known. The second draws from the top margin downward, advancing top by
        /// each row's height. A null textToPrint leaves the page blank.
        /// </summary>
        private void OnPrintPage(
            object sender,
            PrintPageEventArgs e)
        {
            if (textToPrint == null)
                return;

            int top, centerX;
            string[] lines;

            {
                top = e.MarginBounds.Y;
                centerX = e.MarginBounds.X + e.MarginBounds.Width / 2;

                // StringSplitOptions.None keeps empty entries, so blank template lines still take
                // up one line of height.
                lines = textToPrint.Split(LineSeparators, StringSplitOptions.None);

                int textHeight = 0;
                foreach (string line in lines)
                {
                    // Lines that will become the barcode are left out of the text height; with
                    // useCode set, every line counts as text.
                    if (useCode || !line.Contains(Caching.StringTable.Text003()))
                    {
                        Font lineFont = font;
                        Match match = fontRegex.Match(line);
                        if (match.Success)
                        {
                            string fontText = match.Groups[1].Value;

                            try
                            {
                                // If the description cannot be converted, the exception is
                                // swallowed and the default font is kept.
                                lineFont = new FontConverter().ConvertFromInvariantString(fontText) as Font;
                            }
                            catch (Exception) { }
                        }

                        // Height is measured on a fixed reference string rather than the line
                        // itself, so each line counts as one row in its font whatever its content.
                        SizeF size = e.Graphics.MeasureString(Caching.StringTable.Text004(), lineFont);
                        textHeight += (int)Math.Ceiling(size.Height);
                    }
                }

                int codeSize;
                {
                    int availableWidth = e.MarginBounds.Width;
                    // The code area is square, so its side is the smaller of the margin width and
                    // the height the text leaves over. Example: a margin 400 wide by 600 high with
                    // 150 of text gives availableHeight 450 and codeSize 400.
                    int availableHeight = e.MarginBounds.Height - textHeight;

                    codeSize = availableWidth > availableHeight ? availableHeight : availableWidth;
                }

                foreach (string line in lines)
                {
                    if (!useCode && line.Contains(Caching.StringTable.Text003()))
                    {
                        // The drawn code is scaled by the percentage, but the full codeSize square
                        // is reserved. With codeSize 400 and 80 percent, the code fits in 320,
                        // sits at the centre of a 400-high row, and top advances by 400.
                        int barcodeSize = codeSize * codeHeightPercent / 100;
                        Point center = new Point(centerX, top + codeSize / 2);
                        DrawBarcode(e.Graphics, center, barcodeSize);
                        top += codeSize;
                    }
                    else
                    {
                        string text = line;
                        Font lineFont = font;

                        if (useCode && text.Contains(Caching.StringTable.Text003()))
                        {
                            text = text.Replace(Caching.StringTable.Text003(), code);
                        }
                        // These start and end tokens both use a fixed table format, while the two
                        // tokens after them use the configurable dateFormat through FormatDate.
                        if (text.Contains(Caching.StringTable.Text005()))
                        {
                            text = text.Replace(Caching.StringTable.Text005(), startDate.ToString(Caching.StringTable.Text006()));
                        }
                        if (text.Contains(Caching.StringTable.Text007()))
                        {
                            text = text.Replace(Caching.StringTable.Text007(), endDate.ToString(Caching.StringTable.Text006()));
                        }
                        if (text.Contains(Caching.StringTable.Text008()))
                        {
                            text = text.Replace(Caching.StringTable.Text008(), FormatDate(startDate));
                        }
                        if (text.Contains(Caching.StringTable.Text009()))
                        {
                            text = text.Replace(Caching.StringTable.Text009(), FormatDate(endDate));
                        }

                        Match match = fontRegex.Match(text);
                        if (match.Success)
                        {
                            string fontText = match.Groups[1].Value;

                            try
                            {
                                lineFont = new FontConverter().ConvertFromInvariantString(fontText) as Font;
                            }
                            catch (Exception) { }

                            // Once its font has been read, the matched directive is replaced in
                            // the printed text with a table string.
                            text = fontRegex.Replace(text, Caching.StringTable.Text010());
                        }

                        SizeF size;

                        // Whitespace-only lines are measured with the reference string so they
                        // still advance by a full line height.
                        if (String.IsNullOrWhiteSpace(text))
                        {
                            size = e.Graphics.MeasureString(Caching.StringTable.Text004(), lineFont);
                        }
                        else
                        {
                            size = e.Graphics.MeasureString(text, lineFont);
                        }

                        // The rectangle is centred on centerX using the measured width, then
                        // widened by 10% so DrawString has slack and does not wrap the measured
                        // text inside the box.
                        var rect = new Rectangle(
                            (int)(centerX - size.Width / 2),
                            top,
                            (int)(size.Width * 1.1),
                            (int)size.Height);

                        DrawText(e.Graphics, text, rect, lineFont);
                        top += (int)size.Height;
                    }
                }
            }
        }

        /// <summary>
        /// Near alignment starts the text at the left edge of a rectangle that the caller has
        /// already centred; the text is always black.
        /// </summary>
        private void DrawText(
            Graphics graphics,
            string text,
            Rectangle rect,
            Font font)
        {
            StringFormat sf = new StringFormat { Alignment = StringAlignment.Near, };

            graphics.DrawString(text, font, Brushes.Black, rect, sf);
        }

        /// <summary>
        /// Draws the QR code of code at the largest integer scale whose image fits within
        /// containerSize in both dimensions, centred on location. Scale rises from 1 until an image
        /// exceeds the container. For example, if scale 3 fits a 320 container and scale 4 does
        /// not, the scale 3 image is drawn. If even scale 1 is too large, or any exception occurs,
        /// nothing is drawn and the reserved space stays blank.
        /// </summary>
        private void DrawBarcode(Graphics graphics, Point location, int containerSize)
        {
            try
            {
                var factory = BarcodeHelper.GetFactory(BarcodeSymbology.CodeQr);

                Image img = null;
                {
                    int scale = 1;

                    while (true)
                    {
                        Image drawn = factory.Draw(code, 100, scale);

                        if (drawn.Width > containerSize || drawn.Height > containerSize)
                            break;

                        img = drawn;

                        scale += 1;
                    }
                }

                if (img != null)
                {
                    var rect = new Rectangle(
                        location.X - img.Width / 2,
                        location.Y - img.Height / 2,
                        img.Width,
                        img.Height);

                    graphics.DrawImage(img, rect);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Formats with the configurable dateFormat supplied to the constructor.
        /// </summary>
        private string FormatDate(DateTime dt)
        {
            return dt.ToString(dateFormat);
        }

        #endregion
    }
}
