/*
 * Builds the four-column TableLayoutPanel for one detection loop section: a header row of four
 * labels followed by one row per LoopRow, each filling the columns with its name label, reader
 * label, combo and radio panel. The constructor attaches the table to the given parent, so the
 * control tree keeps it alive even when the LoopTable object itself is not kept.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;



namespace ParkingControls
{
  /// <summary>
  /// Table layout holding the header and the rows of one detection loop section.
  /// </summary>
  internal class LoopTable
  {
    public TableLayoutPanel Layout;
    public Label DetectionLoopLabel;
    public Label PeripheralLabel;
    public Label IoBoardLabel;
    public Label InputLabel;

    //!constructor
    public LoopTable(Control parent, string doorText, string peripheralText, string ioText, string inputText, List<LoopRow> rows, int width)
    {
      //row height
      int height = (rows.Count + 1) * 28;

      //panel width; subtract frame
      width -= 2;

      //init controls
      DetectionLoopLabel = new Label();
      DetectionLoopLabel.Name = UniqueNameGenerator.Next();
      DetectionLoopLabel.Text = doorText;
      DetectionLoopLabel.Location = new Point(3, 5);
      DetectionLoopLabel.Margin = new Padding(3, 5, 3, 0);
      DetectionLoopLabel.AutoSize = true;

      PeripheralLabel = new Label();
      PeripheralLabel.Name = UniqueNameGenerator.Next();
      PeripheralLabel.Text = peripheralText;
      PeripheralLabel.Location = new Point(103, 5);
      PeripheralLabel.Margin = new Padding(3, 5, 3, 0);
      PeripheralLabel.AutoSize = true;

      IoBoardLabel = new Label();
      IoBoardLabel.Name = UniqueNameGenerator.Next();
      IoBoardLabel.Text = ioText;
      // Scales the designer x of 276 to the actual width, multiplying before dividing to keep
      // integer precision, e.g. width 556 gives 276 and 834 gives 414.
      IoBoardLabel.Location = new Point(276 * width / 556, 5);
      IoBoardLabel.Margin = new Padding(3, 5, 3, 0);
      IoBoardLabel.AutoSize = true;

      InputLabel = new Label();
      InputLabel.Name = UniqueNameGenerator.Next();
      InputLabel.Text = inputText;
      // Same scaling from 449, e.g. width 834 gives 673 after integer truncation.
      InputLabel.Location = new Point(449 * width / 556, 5);
      InputLabel.Margin = new Padding(3, 5, 3, 0);
      InputLabel.AutoSize = true;

      Layout = new TableLayoutPanel();
      Layout.Name = UniqueNameGenerator.Next();
      //add to parent
      parent.Controls.Add(Layout);
      // Height is (rows + 1) * 28, one 28 px row for the header plus one per loop row, e.g. 2 rows
      // give 84, matching the absolute row styles below.
      Layout.Size = new Size(width, height);
      Layout.Location = new Point(1, 25);
      Layout.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      Layout.ColumnCount = 4;
      // The outer columns are fixed at 140 and 94 px; the two middle columns split what remains
      // equally.
      Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140.0F));
      Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
      Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0F));
      Layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 94.0F));
      Layout.RowCount = 1 + rows.Count;
      for (int i = 0; i <= rows.Count; i++)
      {
        Layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28.0F));
      }

      Layout.Controls.Add(DetectionLoopLabel, 0, 0);
      Layout.Controls.Add(PeripheralLabel, 1, 0);
      Layout.Controls.Add(IoBoardLabel, 2, 0);
      Layout.Controls.Add(InputLabel, 3, 0);

      for (int i = 0; i < rows.Count; i++)
      {
        // Row 0 holds the header, so loop row i goes to table row i + 1, with its four controls in
        // columns 0 to 3.
        Layout.Controls.Add(rows[i].NameLabel, 0, i + 1);
        Layout.Controls.Add(rows[i].ReaderLabel, 1, i + 1);
        Layout.Controls.Add(rows[i].ReaderCombo, 2, i + 1);
        Layout.Controls.Add(rows[i].RadioPanel, 3, i + 1);
      }
    }
  }
}
