namespace ADSync.Config
{
  using System;
  using System.Windows.Forms;
  using StringTables;

  public partial class AccessLevelPanel
  {
    private bool individualAllowed;
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.GroupBox groupBoxAccessLevelSelection;
    private System.Windows.Forms.Label labelHeader;
    private System.Windows.Forms.RadioButton radioButtonIndividualAccessLevels;
    private System.Windows.Forms.RadioButton radioButtonGlobalAccessLevels;
    private System.Windows.Forms.Panel panelCompareMode;

    private System.Windows.Forms.Label labelCheckHash;
    private System.Windows.Forms.Label labelCheckAccessLevel;
    private System.Windows.Forms.RadioButton radioButtonHash;
    private System.Windows.Forms.RadioButton radioButtonDiff;

    public event Net2MgrBase.Controller.BoolValueChangeHandler ChangeHandler;

    public bool GlobalAccess
    {
      get
      {
        return radioButtonGlobalAccessLevels.Checked;
      }
      set
      {
        if (IndividualAllowed)
        {
          radioButtonGlobalAccessLevels.Checked = value;
          panelCompareMode.Enabled = !value;
        }
        else
        {
          radioButtonGlobalAccessLevels.Checked = true;
          radioButtonIndividualAccessLevels.Checked = false;
          panelCompareMode.Enabled = false;
        }
      }
    }

    public bool IndividualAccess
    {
      get
      {
        return radioButtonIndividualAccessLevels.Checked;
      }
      set
      {
        try
        {
          if (IndividualAllowed)
          {
            radioButtonIndividualAccessLevels.Checked = value;
            panelCompareMode.Enabled = value;
          }
          else
          {
            radioButtonIndividualAccessLevels.Checked = false;
            radioButtonGlobalAccessLevels.Checked = true;
            panelCompareMode.Enabled = false;
          }
        }
        catch (Exception ex)
        {
          Log.Error(string.Format(StringPool.GetString138(), ex));
        }
      }
    }

    public bool IndividualAllowed
    {
      set
      {
        individualAllowed = value;
        panelCompareMode.Enabled = false;
        radioButtonGlobalAccessLevels.Checked = true;
        radioButtonIndividualAccessLevels.Enabled = value;
      }
      get
      {
        return individualAllowed;
      }
    }

    public bool HashCheck
    {
      get
      {
        return radioButtonHash.Checked;
      }
      set
      {
        radioButtonHash.Checked = value;
      }
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.groupBoxAccessLevelSelection = new System.Windows.Forms.GroupBox();
      this.panelCompareMode = new System.Windows.Forms.Panel();
      this.labelCheckHash = new System.Windows.Forms.Label();
      this.labelCheckAccessLevel = new System.Windows.Forms.Label();
      this.radioButtonHash = new System.Windows.Forms.RadioButton();
      this.radioButtonDiff = new System.Windows.Forms.RadioButton();
      this.radioButtonIndividualAccessLevels = new System.Windows.Forms.RadioButton();
      this.radioButtonGlobalAccessLevels = new System.Windows.Forms.RadioButton();
      this.labelHeader = new System.Windows.Forms.Label();
      this.groupBoxAccessLevelSelection.SuspendLayout();
      this.panelCompareMode.SuspendLayout();
      this.SuspendLayout();
      // 
      // groupBoxAccessLevelSelection
      // 
      this.groupBoxAccessLevelSelection.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.groupBoxAccessLevelSelection.Controls.Add(this.panelCompareMode);
      this.groupBoxAccessLevelSelection.Controls.Add(this.radioButtonIndividualAccessLevels);
      this.groupBoxAccessLevelSelection.Controls.Add(this.radioButtonGlobalAccessLevels);
      this.groupBoxAccessLevelSelection.Location = new System.Drawing.Point(19, 116);
      this.groupBoxAccessLevelSelection.Name = StringPool.GetString139();
      this.groupBoxAccessLevelSelection.Size = new System.Drawing.Size(537, 178);
      this.groupBoxAccessLevelSelection.TabIndex = 0;
      this.groupBoxAccessLevelSelection.TabStop = false;
      this.groupBoxAccessLevelSelection.Text = StringPool.GetString140();
      // 
      // panelCompareMode
      // 
      this.panelCompareMode.Controls.Add(this.labelCheckHash);
      this.panelCompareMode.Controls.Add(this.labelCheckAccessLevel);
      this.panelCompareMode.Controls.Add(this.radioButtonHash);
      this.panelCompareMode.Controls.Add(this.radioButtonDiff);
      this.panelCompareMode.Enabled = false;
      this.panelCompareMode.Location = new System.Drawing.Point(6, 93);
      this.panelCompareMode.Name = StringPool.GetString141();
      this.panelCompareMode.Size = new System.Drawing.Size(525, 79);
      this.panelCompareMode.TabIndex = 2;
      // 
      // labelCheckHash
      // 
      this.labelCheckHash.Location = new System.Drawing.Point(253, 4);
      this.labelCheckHash.Name = StringPool.GetString142();
      this.labelCheckHash.Size = new System.Drawing.Size(243, 68);
      this.labelCheckHash.TabIndex = 3;
      this.labelCheckHash.Text = StringPool.GetString143();
      this.labelCheckHash.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelCheckHash.Click += new System.EventHandler(this.labelCheckHash_Click);
      // 
      // labelCheckAccessLevel
      // 
      this.labelCheckAccessLevel.Location = new System.Drawing.Point(3, 4);
      this.labelCheckAccessLevel.Name = StringPool.GetString144();
      this.labelCheckAccessLevel.Size = new System.Drawing.Size(213, 68);
      this.labelCheckAccessLevel.TabIndex = 2;
      this.labelCheckAccessLevel.Text = StringPool.GetString145();
      this.labelCheckAccessLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.labelCheckAccessLevel.Click += new System.EventHandler(this.labelCheckAccessLevel_Click);
      // 
      // radioButtonHash
      // 
      this.radioButtonHash.AutoSize = true;
      this.radioButtonHash.Location = new System.Drawing.Point(502, 32);
      this.radioButtonHash.Name = StringPool.GetString146();
      this.radioButtonHash.Size = new System.Drawing.Size(14, 13);
      this.radioButtonHash.TabIndex = 1;
      this.radioButtonHash.UseVisualStyleBackColor = true;
      // 
      // radioButtonDiff
      // 
      this.radioButtonDiff.AutoSize = true;
      this.radioButtonDiff.Checked = true;
      this.radioButtonDiff.Location = new System.Drawing.Point(222, 32);
      this.radioButtonDiff.Name = StringPool.GetString147();
      this.radioButtonDiff.Size = new System.Drawing.Size(14, 13);
      this.radioButtonDiff.TabIndex = 0;
      this.radioButtonDiff.TabStop = true;
      this.radioButtonDiff.UseVisualStyleBackColor = true;
      // 
      // radioButtonIndividualAccessLevels
      // 
      this.radioButtonIndividualAccessLevels.AutoSize = true;
      this.radioButtonIndividualAccessLevels.Location = new System.Drawing.Point(155, 64);
      this.radioButtonIndividualAccessLevels.Name = StringPool.GetString148();
      this.radioButtonIndividualAccessLevels.Size = new System.Drawing.Size(229, 23);
      this.radioButtonIndividualAccessLevels.TabIndex = 1;
      this.radioButtonIndividualAccessLevels.Text = StringPool.GetString149();
      this.radioButtonIndividualAccessLevels.UseVisualStyleBackColor = true;
      // 
      // radioButtonGlobalAccessLevels
      // 
      this.radioButtonGlobalAccessLevels.AutoSize = true;
      this.radioButtonGlobalAccessLevels.Checked = true;
      this.radioButtonGlobalAccessLevels.Location = new System.Drawing.Point(155, 26);
      this.radioButtonGlobalAccessLevels.Name = StringPool.GetString150();
      this.radioButtonGlobalAccessLevels.Size = new System.Drawing.Size(208, 23);
      this.radioButtonGlobalAccessLevels.TabIndex = 0;
      this.radioButtonGlobalAccessLevels.TabStop = true;
      this.radioButtonGlobalAccessLevels.Text = StringPool.GetString151();
      this.radioButtonGlobalAccessLevels.UseVisualStyleBackColor = true;
      this.radioButtonGlobalAccessLevels.CheckedChanged += new System.EventHandler(this.radioButtonGlobalAccessLevels_CheckedChanged);
      // 
      // labelHeader
      // 
      this.labelHeader.AutoSize = true;
      this.labelHeader.Font = new System.Drawing.Font(StringPool.GetString7(), 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelHeader.Location = new System.Drawing.Point(12, 4);
      this.labelHeader.Name = StringPool.GetString152();
      this.labelHeader.Size = new System.Drawing.Size(529, 42);
      this.labelHeader.TabIndex = 35;
      this.labelHeader.Text = StringPool.GetString153();
      // 
      // AccessLevelPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 19F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.labelHeader);
      this.Controls.Add(this.groupBoxAccessLevelSelection);
      this.Font = new System.Drawing.Font(StringPool.GetString7(), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = StringPool.GetString154();
      this.Size = new System.Drawing.Size(574, 388);
      this.groupBoxAccessLevelSelection.ResumeLayout(false);
      this.groupBoxAccessLevelSelection.PerformLayout();
      this.panelCompareMode.ResumeLayout(false);
      this.panelCompareMode.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
