namespace ConfigForms
{
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System;
  using Net2JsonRestServerMgr.Resources;

	public class MonitoredAcuPicker : UserControl
	{
		private System.Windows.Forms.ToolTip toolTip;
		private List<AcuInfo> monACUs;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelContent;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label headLine;
		private CheckedListBox clbMonACUs;


		private event System.EventHandler Changed;
		public void AddChangedHandler(System.EventHandler eh)
		{
			Changed += eh;
		}
		public void RemoveChangedHandler(System.EventHandler eh)
		{
			Changed -= eh;
		}


		public MonitoredAcuPicker(System.Windows.Forms.ToolTip tt)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			InitializeStrings(tt);
			toolTip = tt;
			monACUs = new List<AcuInfo>();
		}

    public void LoadAcus(List<AcuInfo> monACUs)
		{
			clbMonACUs.Items.Clear();
			if (monACUs != null)
			{
        foreach (var acu in monACUs)
				{
					clbMonACUs.Items.Add(acu);
				}
			}
		}

		public void SetCheckedIds(List<int> selected)
		{
			for (int i=0; i<clbMonACUs.Items.Count; i++)
			{
        var acu = clbMonACUs.Items[i] as AcuInfo;
				clbMonACUs.SetItemChecked(i, selected != null && selected.IndexOf(acu.GetID()) >= 0);
			}
		}

		public List<int> GetCheckedIds()
		{
			List<int> ret = new List<int>();
			for (int i=0; i<clbMonACUs.Items.Count; i++)
			{
        AcuInfo item = clbMonACUs.Items[i] as AcuInfo;
				if (clbMonACUs.GetItemChecked(i))
				{
					ret.Add(item.GetID());
				}
			}
			return ret;
		}


    private void InitializeStrings(ToolTip tt)
		{
			this.headLine.Text = Lang.acuMonitoring;
      this.groupBox1.Text = Lang.monitoredACUs;
    }


    private void InvokeChanged()
		{
			if (Changed != null)
			{
        Changed(this, EventArgs.Empty);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.panelContent = new System.Windows.Forms.Panel();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.clbMonACUs = new System.Windows.Forms.CheckedListBox();
      this.headLine = new System.Windows.Forms.Label();
      this.panelContent.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // panelContent
      // 
      this.panelContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panelContent.Controls.Add(this.groupBox1);
      this.panelContent.Controls.Add(this.headLine);
      this.panelContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.panelContent.Location = new System.Drawing.Point(0, 0);
      this.panelContent.Name = "panelContent";
      this.panelContent.Size = new System.Drawing.Size(571, 385);
      this.panelContent.TabIndex = 1;
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Controls.Add(this.panel1);
      this.groupBox1.Location = new System.Drawing.Point(21, 46);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(531, 319);
      this.groupBox1.TabIndex = 37;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Monitored ACUs";
      // 
      // panel1
      // 
      this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.panel1.AutoScroll = true;
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.clbMonACUs);
      this.panel1.Location = new System.Drawing.Point(10, 38);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(515, 275);
      this.panel1.TabIndex = 4;
      // 
      // clbMonACUs
      // 
      this.clbMonACUs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.clbMonACUs.CheckOnClick = true;
      this.clbMonACUs.FormattingEnabled = true;
      this.clbMonACUs.Location = new System.Drawing.Point(3, 3);
      this.clbMonACUs.Name = "clbMonACUs";
      this.clbMonACUs.Size = new System.Drawing.Size(507, 268);
      this.clbMonACUs.TabIndex = 0;
      // 
      // headLine
      // 
      this.headLine.AutoSize = true;
      this.headLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.headLine.Location = new System.Drawing.Point(12, 4);
      this.headLine.Name = "headLine";
      this.headLine.Size = new System.Drawing.Size(243, 42);
      this.headLine.TabIndex = 36;
      this.headLine.Text = "ACU Monitoring";
      // 
      // MonitoredAcuPicker
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelContent);
      this.Name = "ACUSelectionCtrl";
      this.Size = new System.Drawing.Size(574, 388);
      this.panelContent.ResumeLayout(false);
      this.panelContent.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

		}
		#endregion
  }
}
