using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Net2JsonRestServerMgr.Resources;
using ScriptEngineHelper = App.ServerHost.ExternalProcess;

namespace ConfigForms
{
	public class ServerScriptingPanel : UserControl
	{
		public System.EventHandler CheckRequested;
		public System.EventHandler ConfigChanged;

		public enum EngineCheckStatus
		{
			Unknown,
			Valid,
			Invalid
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panelContent;
		private System.Windows.Forms.Label headLine;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ComboBox comboBoxScriptingEngine;
		private System.Windows.Forms.Label labelScriptingEngine;
		private System.Windows.Forms.TextBox textBoxScriptFile;
		private System.Windows.Forms.Label labelScriptFile;
		private System.Windows.Forms.TextBox textBoxEngineArguments;
		private System.Windows.Forms.Label labelEngineArguments;
		private System.Windows.Forms.Button btnCheckEngine;
		private System.Windows.Forms.PictureBox pbScriptFileOpen;
		private System.Windows.Forms.TextBox textBoxScriptArguments;
		private System.Windows.Forms.Label labelScriptArguments;
		private System.Windows.Forms.PictureBox pbWorkingDirOpen;
		private System.Windows.Forms.TextBox textBoxWorkingDir;
		private System.Windows.Forms.Label labelWorkingDir;
		private System.Windows.Forms.TextBox textBoxCustomEngine;
		private System.Windows.Forms.Label labelCustomEngine;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Property access methods

		public ScriptEngineHelper.ScriptEngineType GetEngine()
		{
			return (ScriptEngineHelper.ScriptEngineType)((AcuInfo)comboBoxScriptingEngine.SelectedItem).GetID();
		}
		public void SetEngine(ScriptEngineHelper.ScriptEngineType engine)
		{
			int index = 0;
			for (int i=0; i<comboBoxScriptingEngine.Items.Count; i++)
			{
				if ((comboBoxScriptingEngine.Items[i] as AcuInfo).GetID() == (int)engine)
				{
					index = i;
					break;
				}
			}
			comboBoxScriptingEngine.SelectedIndex = index;
		}

		public string GetScriptFile()
		{
			return textBoxScriptFile.Text;
		}
		public void SetScriptFile(string file)
		{
			textBoxScriptFile.Text = file;
		}

		public string GetScriptArguments()
		{
			return textBoxScriptArguments.Text;
		}
		public void SetScriptArguments(string args)
		{
			textBoxScriptArguments.Text = args;
		}

		public string GetWorkingDir()
		{
			return textBoxWorkingDir.Text;
		}
		public void SetWorkingDir(string workingDir)
		{
			textBoxWorkingDir.Text = workingDir;
		}

		public string GetEngineArguments()
		{
			return textBoxEngineArguments.Text;
		}
		public void SetEngineArguments(string args)
		{
			textBoxEngineArguments.Text = args;
		}

		public string GetCustomEngine()
		{
			return textBoxCustomEngine.Text;
		}
		public void SetCustomEngine(string engine)
		{
			textBoxCustomEngine.Text = engine;
		}

		public void UpdateCheckIcon(EngineCheckStatus mode)
		{
			switch (mode)
			{
				case EngineCheckStatus.Valid:
					btnCheckEngine.Image = ImageResources.LoadBitmap7();
					break;
				case EngineCheckStatus.Invalid:
					btnCheckEngine.Image = ImageResources.LoadBitmap6();
					break;
				default:
					btnCheckEngine.Image = ImageResources.LoadBitmap4();
					break;
			}
		}
		#endregion

		public ServerScriptingPanel(ToolTip tt)
		{
			InitializeComponent();
			InitializeStrings(tt);
			comboBoxScriptingEngine.Items.Clear();
			AcuInfo itemNone = new AcuInfo();
			itemNone.SetID((int)ScriptEngineHelper.ScriptEngineType.None);
			itemNone.SetName(Lang.none);
			comboBoxScriptingEngine.Items.Add(itemNone);
			AcuInfo itemNodeJS = new AcuInfo();
			itemNodeJS.SetID((int)ScriptEngineHelper.ScriptEngineType.Builtin);
			itemNodeJS.SetName(Lang.nodeJS);
			comboBoxScriptingEngine.Items.Add(itemNodeJS);
			AcuInfo itemPython = new AcuInfo();
			itemPython.SetID((int)ScriptEngineHelper.ScriptEngineType.Alternate);
			itemPython.SetName(Lang.python);
			comboBoxScriptingEngine.Items.Add(itemPython);
			AcuInfo itemCustom = new AcuInfo();
			itemCustom.SetID((int)ScriptEngineHelper.ScriptEngineType.Custom);
			itemCustom.SetName(Lang.custom);
			comboBoxScriptingEngine.Items.Add(itemCustom);
      comboBoxScriptingEngine.SelectedIndex = 0;
			HandleForm();
		}

    private void InitializeStrings(ToolTip tt)
    {
      this.headLine.Text = Lang.serverScripting;
      this.groupBox1.Text = Lang.serverScriptingSettings;
      this.labelScriptingEngine.Text = Lang.scriptEngine;
      this.btnCheckEngine.Text = Lang.checkScriptEngine; 
      this.labelCustomEngine.Text = Lang.customEngine; 
      this.labelEngineArguments.Text = Lang.engineArguments; 
      this.labelScriptFile.Text = Lang.scriptFile; 
      this.labelScriptArguments.Text = Lang.scriptArguments;
      this.labelWorkingDir.Text = Lang.scriptWorkingDir;

      tt.SetToolTip(this.comboBoxScriptingEngine, Lang.ttScriptEngine);
      tt.SetToolTip(this.btnCheckEngine, Lang.ttCheckScriptEngine);
      tt.SetToolTip(this.textBoxCustomEngine, Lang.ttCustomEngine);
      tt.SetToolTip(this.textBoxEngineArguments, Lang.ttEngineArguments);
      tt.SetToolTip(this.textBoxScriptFile, Lang.ttScriptFile);
      tt.SetToolTip(this.pbScriptFileOpen, Lang.ttScriptFile);
      tt.SetToolTip(this.textBoxScriptArguments, Lang.ttScriptArguments);
      tt.SetToolTip(this.textBoxWorkingDir, Lang.ttScriptWorkingDir);
      tt.SetToolTip(this.pbWorkingDirOpen, Lang.ttScriptWorkingDir);
    }

		private void ScriptFile_OpenDialog(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.FileName = GetScriptFile();
			switch (GetEngine())
			{
				case ScriptEngineHelper.ScriptEngineType.Builtin: openFileDialog.Filter = Lang.nodejsFiles; break;
				case ScriptEngineHelper.ScriptEngineType.Alternate: openFileDialog.Filter = Lang.pythonFiles; break;
				default: openFileDialog.Filter = Lang.scriptFiles; break;
			}
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				SetScriptFile(openFileDialog.FileName);
			}
		}

		private void HandleForm()
		{
			bool enable = GetEngine() != ScriptEngineHelper.ScriptEngineType.None;
			bool enableCustom = GetEngine() == ScriptEngineHelper.ScriptEngineType.Custom;
			btnCheckEngine.Enabled = enable && !enableCustom;
			btnCheckEngine.Visible = !enableCustom;
			textBoxCustomEngine.Enabled = enableCustom;
			textBoxCustomEngine.Visible = enableCustom;
			labelCustomEngine.Visible = enableCustom;
			textBoxEngineArguments.Enabled = enable;
			textBoxScriptFile.Enabled = enable;
			pbScriptFileOpen.Enabled = enable;
			textBoxScriptArguments.Enabled = enable;
			textBoxWorkingDir.Enabled = enable;
			InvokeChanged();
		}

		private void ComboBoxScriptingEngine_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnCheckEngine.Image = ImageResources.LoadBitmap4();
			HandleForm();
		}

		private void BtnCheck_Click(object sender, System.EventArgs e)
		{
			if (CheckRequested != null)
			{
				CheckRequested(this, EventArgs.Empty);
			}
		}

		private void InvokeChanged()
		{
			if (ConfigChanged != null)
			{
				ConfigChanged(this, EventArgs.Empty);
			}
		}

		private void TextBoxScriptFile_TextChanged(object sender, System.EventArgs e)
		{
			InvokeChanged();
		}

		private void PbWorkingDirOpen_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			if (!string.IsNullOrWhiteSpace(textBoxWorkingDir.Text) && Directory.Exists(textBoxWorkingDir.Text))
			{
				folderBrowserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
				folderBrowserDialog.SelectedPath = textBoxWorkingDir.Text;
			}
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				SetWorkingDir(folderBrowserDialog.SelectedPath);
			}
		}

		private void TextBoxWorkingDir_TextChanged(object sender, EventArgs e)
		{
			InvokeChanged();
		}

		private void TextBoxCustomEngine_TextChanged(object sender, EventArgs e)
		{
			InvokeChanged();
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
      this.btnCheckEngine = new System.Windows.Forms.Button();
      this.textBoxCustomEngine = new System.Windows.Forms.TextBox();
      this.labelCustomEngine = new System.Windows.Forms.Label();
      this.pbWorkingDirOpen = new System.Windows.Forms.PictureBox();
      this.textBoxWorkingDir = new System.Windows.Forms.TextBox();
      this.labelWorkingDir = new System.Windows.Forms.Label();
      this.textBoxScriptArguments = new System.Windows.Forms.TextBox();
      this.labelScriptArguments = new System.Windows.Forms.Label();
      this.pbScriptFileOpen = new System.Windows.Forms.PictureBox();
      this.textBoxScriptFile = new System.Windows.Forms.TextBox();
      this.labelScriptFile = new System.Windows.Forms.Label();
      this.textBoxEngineArguments = new System.Windows.Forms.TextBox();
      this.labelEngineArguments = new System.Windows.Forms.Label();
      this.comboBoxScriptingEngine = new System.Windows.Forms.ComboBox();
      this.labelScriptingEngine = new System.Windows.Forms.Label();
      this.headLine = new System.Windows.Forms.Label();
      this.panelContent.SuspendLayout();
      this.groupBox1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbWorkingDirOpen)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbScriptFileOpen)).BeginInit();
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
      this.panelContent.Size = new System.Drawing.Size(574, 388);
      this.panelContent.TabIndex = 9;
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top;
      this.groupBox1.Controls.Add(this.btnCheckEngine);
      this.groupBox1.Controls.Add(this.textBoxCustomEngine);
      this.groupBox1.Controls.Add(this.labelCustomEngine);
      this.groupBox1.Controls.Add(this.pbWorkingDirOpen);
      this.groupBox1.Controls.Add(this.textBoxWorkingDir);
      this.groupBox1.Controls.Add(this.labelWorkingDir);
      this.groupBox1.Controls.Add(this.textBoxScriptArguments);
      this.groupBox1.Controls.Add(this.labelScriptArguments);
      this.groupBox1.Controls.Add(this.pbScriptFileOpen);
      this.groupBox1.Controls.Add(this.textBoxScriptFile);
      this.groupBox1.Controls.Add(this.labelScriptFile);
      this.groupBox1.Controls.Add(this.textBoxEngineArguments);
      this.groupBox1.Controls.Add(this.labelEngineArguments);
      this.groupBox1.Controls.Add(this.comboBoxScriptingEngine);
      this.groupBox1.Controls.Add(this.labelScriptingEngine);
      this.groupBox1.Location = new System.Drawing.Point(20, 62);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(534, 294);
      this.groupBox1.TabIndex = 34;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Server scripting settings";
      // 
      // btnCheckEngine
      // 
      this.btnCheckEngine.Cursor = System.Windows.Forms.Cursors.Hand;
      this.btnCheckEngine.Image = ImageResources.LoadBitmap4();
      this.btnCheckEngine.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.btnCheckEngine.Location = new System.Drawing.Point(204, 65);
      this.btnCheckEngine.Name = "btnCheckEngine";
      this.btnCheckEngine.Size = new System.Drawing.Size(286, 28);
      this.btnCheckEngine.TabIndex = 47;
      this.btnCheckEngine.Text = "Check engine installation";
      this.btnCheckEngine.UseVisualStyleBackColor = true;
      this.btnCheckEngine.Click += new System.EventHandler(this.BtnCheck_Click);
      // 
      // textBoxCustomEngine
      // 
      this.textBoxCustomEngine.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxCustomEngine.Cursor = System.Windows.Forms.Cursors.Default;
      this.textBoxCustomEngine.Enabled = false;
      this.textBoxCustomEngine.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxCustomEngine.Location = new System.Drawing.Point(175, 75);
      this.textBoxCustomEngine.Name = "textBoxCustomEngine";
      this.textBoxCustomEngine.Size = new System.Drawing.Size(345, 27);
      this.textBoxCustomEngine.TabIndex = 41;
      this.textBoxCustomEngine.TextChanged += new System.EventHandler(this.TextBoxCustomEngine_TextChanged);
      // 
      // labelCustomEngine
      // 
      this.labelCustomEngine.AutoSize = true;
      this.labelCustomEngine.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelCustomEngine.Location = new System.Drawing.Point(9, 78);
      this.labelCustomEngine.Name = "labelCustomEngine";
      this.labelCustomEngine.Size = new System.Drawing.Size(110, 19);
      this.labelCustomEngine.TabIndex = 54;
      this.labelCustomEngine.Text = "Custom engine";
      // 
      // pbWorkingDirOpen
      // 
      this.pbWorkingDirOpen.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbWorkingDirOpen.Image = ImageResources.LoadBitmap3();
      this.pbWorkingDirOpen.Location = new System.Drawing.Point(496, 247);
      this.pbWorkingDirOpen.Name = "pbWorkingDirOpen";
      this.pbWorkingDirOpen.Size = new System.Drawing.Size(24, 24);
      this.pbWorkingDirOpen.TabIndex = 53;
      this.pbWorkingDirOpen.TabStop = false;
      this.pbWorkingDirOpen.Click += new System.EventHandler(this.PbWorkingDirOpen_Click);
      // 
      // textBoxWorkingDir
      // 
      this.textBoxWorkingDir.Cursor = System.Windows.Forms.Cursors.Default;
      this.textBoxWorkingDir.Enabled = false;
      this.textBoxWorkingDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxWorkingDir.Location = new System.Drawing.Point(175, 246);
      this.textBoxWorkingDir.Name = "textBoxWorkingDir";
      this.textBoxWorkingDir.Size = new System.Drawing.Size(315, 27);
      this.textBoxWorkingDir.TabIndex = 45;
      this.textBoxWorkingDir.TextChanged += new System.EventHandler(this.TextBoxWorkingDir_TextChanged);
      // 
      // labelWorkingDir
      // 
      this.labelWorkingDir.AutoSize = true;
      this.labelWorkingDir.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelWorkingDir.Location = new System.Drawing.Point(9, 249);
      this.labelWorkingDir.Name = "labelWorkingDir";
      this.labelWorkingDir.Size = new System.Drawing.Size(125, 19);
      this.labelWorkingDir.TabIndex = 52;
      this.labelWorkingDir.Text = "Working directory";
      // 
      // textBoxScriptArguments
      // 
      this.textBoxScriptArguments.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxScriptArguments.Cursor = System.Windows.Forms.Cursors.Default;
      this.textBoxScriptArguments.Enabled = false;
      this.textBoxScriptArguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxScriptArguments.Location = new System.Drawing.Point(175, 203);
      this.textBoxScriptArguments.Name = "textBoxScriptArguments";
      this.textBoxScriptArguments.Size = new System.Drawing.Size(345, 27);
      this.textBoxScriptArguments.TabIndex = 44;
      // 
      // labelScriptArguments
      // 
      this.labelScriptArguments.AutoSize = true;
      this.labelScriptArguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelScriptArguments.Location = new System.Drawing.Point(9, 206);
      this.labelScriptArguments.Name = "labelScriptArguments";
      this.labelScriptArguments.Size = new System.Drawing.Size(122, 19);
      this.labelScriptArguments.TabIndex = 50;
      this.labelScriptArguments.Text = "Script arguments";
      // 
      // pbScriptFileOpen
      // 
      this.pbScriptFileOpen.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pbScriptFileOpen.Image = ImageResources.LoadBitmap3();
      this.pbScriptFileOpen.Location = new System.Drawing.Point(496, 161);
      this.pbScriptFileOpen.Name = "pbScriptFileOpen";
      this.pbScriptFileOpen.Size = new System.Drawing.Size(24, 24);
      this.pbScriptFileOpen.TabIndex = 48;
      this.pbScriptFileOpen.TabStop = false;
      this.pbScriptFileOpen.Click += new System.EventHandler(this.ScriptFile_OpenDialog);
      // 
      // textBoxScriptFile
      // 
      this.textBoxScriptFile.Cursor = System.Windows.Forms.Cursors.Default;
      this.textBoxScriptFile.Enabled = false;
      this.textBoxScriptFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxScriptFile.Location = new System.Drawing.Point(175, 160);
      this.textBoxScriptFile.Name = "textBoxScriptFile";
      this.textBoxScriptFile.Size = new System.Drawing.Size(315, 27);
      this.textBoxScriptFile.TabIndex = 43;
      this.textBoxScriptFile.TextChanged += new System.EventHandler(this.TextBoxScriptFile_TextChanged);
      // 
      // labelScriptFile
      // 
      this.labelScriptFile.AutoSize = true;
      this.labelScriptFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelScriptFile.Location = new System.Drawing.Point(9, 163);
      this.labelScriptFile.Name = "labelScriptFile";
      this.labelScriptFile.Size = new System.Drawing.Size(73, 19);
      this.labelScriptFile.TabIndex = 46;
      this.labelScriptFile.Text = "Script file";
      // 
      // textBoxEngineArguments
      // 
      this.textBoxEngineArguments.BackColor = System.Drawing.SystemColors.Window;
      this.textBoxEngineArguments.Cursor = System.Windows.Forms.Cursors.Default;
      this.textBoxEngineArguments.Enabled = false;
      this.textBoxEngineArguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.textBoxEngineArguments.Location = new System.Drawing.Point(175, 117);
      this.textBoxEngineArguments.Name = "textBoxEngineArguments";
      this.textBoxEngineArguments.Size = new System.Drawing.Size(345, 27);
      this.textBoxEngineArguments.TabIndex = 42;
      // 
      // labelEngineArguments
      // 
      this.labelEngineArguments.AutoSize = true;
      this.labelEngineArguments.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelEngineArguments.Location = new System.Drawing.Point(9, 120);
      this.labelEngineArguments.Name = "labelEngineArguments";
      this.labelEngineArguments.Size = new System.Drawing.Size(130, 19);
      this.labelEngineArguments.TabIndex = 43;
      this.labelEngineArguments.Text = "Engine arguments";
      // 
      // comboBoxScriptingEngine
      // 
      this.comboBoxScriptingEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxScriptingEngine.FormattingEnabled = true;
      this.comboBoxScriptingEngine.Location = new System.Drawing.Point(175, 33);
      this.comboBoxScriptingEngine.Name = "comboBoxScriptingEngine";
      this.comboBoxScriptingEngine.Size = new System.Drawing.Size(345, 27);
      this.comboBoxScriptingEngine.TabIndex = 40;
      this.comboBoxScriptingEngine.SelectedIndexChanged += new System.EventHandler(this.ComboBoxScriptingEngine_SelectedIndexChanged);
      // 
      // labelScriptingEngine
      // 
      this.labelScriptingEngine.AutoSize = true;
      this.labelScriptingEngine.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelScriptingEngine.Location = new System.Drawing.Point(9, 36);
      this.labelScriptingEngine.Name = "labelScriptingEngine";
      this.labelScriptingEngine.Size = new System.Drawing.Size(97, 19);
      this.labelScriptingEngine.TabIndex = 40;
      this.labelScriptingEngine.Text = "Scripting engine";
      // 
      // headLine
      // 
      this.headLine.AutoSize = true;
      this.headLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.headLine.Location = new System.Drawing.Point(12, 4);
      this.headLine.Name = "headLine";
      this.headLine.Size = new System.Drawing.Size(239, 42);
      this.headLine.TabIndex = 32;
      this.headLine.Text = "Server scripting";
      // 
      // ServerScriptingPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panelContent);
      this.Name = "ScriptingDataCtrl";
      this.Size = new System.Drawing.Size(574, 388);
      this.panelContent.ResumeLayout(false);
      this.panelContent.PerformLayout();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbWorkingDirOpen)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbScriptFileOpen)).EndInit();
      this.ResumeLayout(false);

		}
    #endregion
  }
}
