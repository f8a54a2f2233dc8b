/*
 * Holds the controls of one detection loop row: a name label, a reader label, a drop-down list
 * filled with the given I/O entries and a panel of four radio buttons whose index is the action
 * number. LoopTable places these controls into its cells, while DoorPanel wires their events and
 * reads the row back through SubAddress, SelectRadio, ClearRadios and GetSelectedRadio.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;



namespace ParkingControls
{
  internal class LoopRow
  {
    /// <summary>
    /// Stored as passed in; DoorSection passes 1 or 2, and DoorPanel.GetSubAddress returns it.
    /// </summary>
    public int SubAddress;
    public Panel RadioPanel;
    public Label NameLabel;
    public Label ReaderLabel;
    ComboBox readerCombo;
    /// <summary>
    /// Fixed at four; a radio's array index is the action id used by SelectRadio and
    /// GetSelectedRadio.
    /// </summary>
    public RadioButton[] Radios = new RadioButton[4];

    public ComboBox ReaderCombo
    {
      get { return readerCombo; }
      set { readerCombo = value; }
    }

    public void SelectRadio(int actionId)
    {
      // actionId must be 0 to 3, otherwise the array access throws IndexOutOfRangeException; the
      // four radios share RadioPanel, so checking one unchecks the others.
      Radios[actionId].Checked = true;
    }

    public void ClearRadios()
    {
      for (int i = 0; i < 4; i++)
      {
        // Each radio that was checked raises CheckedChanged as it is cleared.
        Radios[i].Checked = false;
      }
    }

    /// <summary>
    /// Returns the index of the first checked radio, or -1 when none is checked, as after
    /// ClearRadios.
    /// </summary>
    public int GetSelectedRadio()
    {
      for (int i = 0; i < 4; i++)
      {
        if (Radios[i].Checked)
        {
          return i;
        }
      }
      return -1;
    }

    public LoopRow(string peripheralDoorText, string ioDoorFixedText, List<a.ComboItem> ioDevices, int rowTop, int subAddress)
    {
      //sub-address
      SubAddress = subAddress;
      //i/o enabled?
      bool containsText = !string.IsNullOrWhiteSpace(ioDoorFixedText);

      //set layout panel
      NameLabel = new Label();
      NameLabel.Name = UniqueNameGenerator.Next();
      NameLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      NameLabel.Text = peripheralDoorText;
      NameLabel.AutoSize = false;
      NameLabel.Location = new Point(3, 34 + rowTop);
      NameLabel.Margin = new Padding(3, 5, 3, 0);
      NameLabel.Size = new Size(94, 19);
      // The labels and combo are disabled when the second constructor argument is null, empty or
      // whitespace; the radio panel is not affected here.
      NameLabel.Enabled = containsText;

      ReaderLabel = new Label();
      ReaderLabel.Name = UniqueNameGenerator.Next();
      ReaderLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      ReaderLabel.Text = ioDoorFixedText;
      ReaderLabel.AutoSize = false;
      ReaderLabel.Location = new Point(143, 34 + rowTop);
      ReaderLabel.Margin = new Padding(3, 5, 3, 0);
      ReaderLabel.Size = new Size(155, 19);
      ReaderLabel.Enabled = containsText;

      ReaderCombo = new ComboBox();
      ReaderCombo.Name = UniqueNameGenerator.Next();
      // DropDownList stops free typing, so every selection is one of the ioDevices items.
      ReaderCombo.DropDownStyle = ComboBoxStyle.DropDownList;
      ReaderCombo.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      ReaderCombo.FormattingEnabled = true;
      ReaderCombo.Location = new Point(311, 28 + rowTop);
      ReaderCombo.Margin = new Padding(0);
      ReaderCombo.Size = new Size(155, 27);
      ReaderCombo.Items.AddRange(ioDevices.ToArray());
      ReaderCombo.Enabled = containsText;

      RadioPanel = new Panel();
      RadioPanel.Name = UniqueNameGenerator.Next();
      RadioPanel.BackColor = Color.Cornsilk;
      // The radios sit 22 px apart inside the 88 px panel; CreateRadio adds 6 to the y offset, so
      // each sits at y 8.
      Radios[0] = CreateRadio(3, 2);
      Radios[1] = CreateRadio(25, 2);
      Radios[2] = CreateRadio(47, 2);
      Radios[3] = CreateRadio(69, 2);

      RadioPanel.Controls.Add(Radios[0]);
      RadioPanel.Controls.Add(Radios[1]);
      RadioPanel.Controls.Add(Radios[2]);
      RadioPanel.Controls.Add(Radios[3]);

      RadioPanel.Location = new Point(446, 28 + rowTop);
      RadioPanel.Margin = new Padding(5, 0, 0, 0);
      RadioPanel.Size = new Size(88, 27);
    }

    private RadioButton CreateRadio(int x, int yOffset)
    {
      return new RadioButton()
      {
        Name = UniqueNameGenerator.Next(),
        AutoSize = true,
        Location = new Point(x, 6 + yOffset),
        Size = new Size(14, 13),
        TabStop = true,
        UseVisualStyleBackColor = true,
      };
    }

  }
}
