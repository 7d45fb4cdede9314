namespace FenveLia.FA1010.Updater {
	partial class MainForm {
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		private void InitializeComponent() {
			System.Windows.Forms.Label lblAddress;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.tblOptionSlot = new System.Windows.Forms.TableLayoutPanel();
			this.comboOptionType = new System.Windows.Forms.ComboBox();
			this.radioOptionSoft = new System.Windows.Forms.RadioButton();
			this.radioOptionFpga = new System.Windows.Forms.RadioButton();
			this.stsInfo = new System.Windows.Forms.StatusStrip();
			this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.lblProg = new System.Windows.Forms.ToolStripStatusLabel();
			this.prgProg = new System.Windows.Forms.ToolStripProgressBar();
			this.lblBlank = new System.Windows.Forms.ToolStripStatusLabel();
			this.groupTarget = new System.Windows.Forms.GroupBox();
			this.tableTarget = new System.Windows.Forms.TableLayoutPanel();
			this.radioMuSoft = new System.Windows.Forms.RadioButton();
			this.radioMuFpga = new System.Windows.Forms.RadioButton();
			this.radioOptionA = new System.Windows.Forms.RadioButton();
			this.radioOptionB = new System.Windows.Forms.RadioButton();
			this.radioOptionC = new System.Windows.Forms.RadioButton();
			this.radioOptionD = new System.Windows.Forms.RadioButton();
			this.groupOption = new System.Windows.Forms.GroupBox();
			this.checkReboot = new System.Windows.Forms.CheckBox();
			this.radioDccRemote = new System.Windows.Forms.RadioButton();
			this.radioRemote = new System.Windows.Forms.RadioButton();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnRestart = new System.Windows.Forms.Button();
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.txtAddress = new FenveLia.IncProp.Common.Controls.IpTextBox();
			this.lblVersion = new System.Windows.Forms.Label();
			lblAddress = new System.Windows.Forms.Label();
			System.Windows.Forms.Label lblFile = new System.Windows.Forms.Label();
			this.tblOptionSlot.SuspendLayout();
			this.stsInfo.SuspendLayout();
			this.groupTarget.SuspendLayout();
			this.tableTarget.SuspendLayout();
			this.groupOption.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblAddress
			// 
			resources.ApplyResources(lblAddress, "lblAddress");
			lblAddress.Name = "lblAddress";
			// 
			// lblFile
			// 
			resources.ApplyResources(lblFile, "lblFile");
			lblFile.Name = "lblFile";
			// 
			// tblOptionSlot
			// 
			resources.ApplyResources(this.tblOptionSlot, "tblOptionSlot");
			this.tblOptionSlot.Controls.Add(this.comboOptionType, 0, 0);
			this.tblOptionSlot.Controls.Add(this.radioOptionSoft, 0, 1);
			this.tblOptionSlot.Controls.Add(this.radioOptionFpga, 1, 1);
			this.tblOptionSlot.Name = "tblOptionSlot";
			// 
			// comboOptionType
			// 
			resources.ApplyResources(this.comboOptionType, "comboOptionType");
			this.tblOptionSlot.SetColumnSpan(this.comboOptionType, 2);
			this.comboOptionType.DisplayMember = "OptionName";
			this.comboOptionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboOptionType.FormattingEnabled = true;
			this.comboOptionType.Name = "comboOptionType";
			this.comboOptionType.SelectedIndexChanged += new System.EventHandler(this.OptionTypeSelectedIndexChanged);
			// 
			// radioOptionSoft
			// 
			resources.ApplyResources(this.radioOptionSoft, "radioOptionSoft");
			this.radioOptionSoft.Name = "radioOptionSoft";
			this.radioOptionSoft.UseVisualStyleBackColor = true;
			this.radioOptionSoft.CheckedChanged += new System.EventHandler(this.OptionSoftCheckedChanged);
			// 
			// radioOptionFpga
			// 
			resources.ApplyResources(this.radioOptionFpga, "radioOptionFpga");
			this.radioOptionFpga.Name = "radioOptionFpga";
			this.radioOptionFpga.UseVisualStyleBackColor = true;
			this.radioOptionFpga.CheckedChanged += new System.EventHandler(this.OptionFpgaCheckedChanged);
			// 
			// stsInfo
			// 
			this.stsInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.lblStatus,
				this.lblProg,
				this.prgProg,
				this.lblBlank});
			resources.ApplyResources(this.stsInfo, "stsInfo");
			this.stsInfo.Name = "stsInfo";
			this.stsInfo.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.stsInfo.SizingGrip = false;
			// 
			// lblStatus
			// 
			resources.ApplyResources(this.lblStatus, "lblStatus");
			this.lblStatus.Name = "lblStatus";
			// 
			// lblProg
			// 
			this.lblProg.Name = "lblProg";
			resources.ApplyResources(this.lblProg, "lblProg");
			// 
			// prgProg
			// 
			this.prgProg.Name = "prgProg";
			resources.ApplyResources(this.prgProg, "prgProg");
			this.prgProg.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			// 
			// lblBlank
			// 
			this.lblBlank.Name = "lblBlank";
			resources.ApplyResources(this.lblBlank, "lblBlank");
			this.lblBlank.Spring = true;
			// 
			// groupTarget
			// 
			resources.ApplyResources(this.groupTarget, "groupTarget");
			this.groupTarget.Controls.Add(this.tableTarget);
			this.groupTarget.Name = "groupTarget";
			this.groupTarget.TabStop = false;
			// 
			// tableTarget
			// 
			resources.ApplyResources(this.tableTarget, "tableTarget");
			this.tableTarget.Controls.Add(this.radioMuSoft, 0, 0);
			this.tableTarget.Controls.Add(this.radioMuFpga, 0, 1);
			this.tableTarget.Controls.Add(this.radioOptionA, 0, 4);
			this.tableTarget.Controls.Add(this.radioOptionB, 1, 4);
			this.tableTarget.Controls.Add(this.radioOptionC, 0, 5);
			this.tableTarget.Controls.Add(this.radioOptionD, 1, 5);
			this.tableTarget.Controls.Add(this.groupOption, 0, 6);
			this.tableTarget.Controls.Add(this.checkReboot, 0, 7);
			this.tableTarget.Controls.Add(this.radioDccRemote, 0, 3);
			this.tableTarget.Controls.Add(this.radioRemote, 0, 2);
			this.tableTarget.Name = "tableTarget";
			// 
			// radioMuSoft
			// 
			resources.ApplyResources(this.radioMuSoft, "radioMuSoft");
			this.tableTarget.SetColumnSpan(this.radioMuSoft, 2);
			this.radioMuSoft.Name = "radioMuSoft";
			this.radioMuSoft.UseVisualStyleBackColor = true;
			// 
			// radioMuFpga
			// 
			resources.ApplyResources(this.radioMuFpga, "radioMuFpga");
			this.tableTarget.SetColumnSpan(this.radioMuFpga, 2);
			this.radioMuFpga.Name = "radioMuFpga";
			this.radioMuFpga.UseVisualStyleBackColor = true;
			// 
			// radioOptionA
			// 
			resources.ApplyResources(this.radioOptionA, "radioOptionA");
			this.radioOptionA.Name = "radioOptionA";
			this.radioOptionA.UseVisualStyleBackColor = true;
			// 
			// radioOptionB
			// 
			resources.ApplyResources(this.radioOptionB, "radioOptionB");
			this.radioOptionB.Name = "radioOptionB";
			this.radioOptionB.UseVisualStyleBackColor = true;
			// 
			// radioOptionC
			// 
			resources.ApplyResources(this.radioOptionC, "radioOptionC");
			this.radioOptionC.Name = "radioOptionC";
			this.radioOptionC.UseVisualStyleBackColor = true;
			// 
			// radioOptionD
			// 
			resources.ApplyResources(this.radioOptionD, "radioOptionD");
			this.radioOptionD.Name = "radioOptionD";
			this.radioOptionD.UseVisualStyleBackColor = true;
			// 
			// groupOption
			// 
			resources.ApplyResources(this.groupOption, "groupOption");
			this.tableTarget.SetColumnSpan(this.groupOption, 2);
			this.groupOption.Controls.Add(this.tblOptionSlot);
			this.groupOption.Name = "groupOption";
			this.groupOption.TabStop = false;
			// 
			// checkReboot
			// 
			resources.ApplyResources(this.checkReboot, "checkReboot");
			this.tableTarget.SetColumnSpan(this.checkReboot, 2);
			this.checkReboot.Name = "checkReboot";
			this.checkReboot.UseVisualStyleBackColor = true;
			// 
			// radioDccRemote
			// 
			resources.ApplyResources(this.radioDccRemote, "radioDccRemote");
			this.tableTarget.SetColumnSpan(this.radioDccRemote, 2);
			this.radioDccRemote.Name = "radioDccRemote";
			this.radioDccRemote.UseVisualStyleBackColor = true;
			// 
			// radioRemote
			// 
			resources.ApplyResources(this.radioRemote, "radioRemote");
			this.tableTarget.SetColumnSpan(this.radioRemote, 2);
			this.radioRemote.Name = "radioRemote";
			this.radioRemote.UseVisualStyleBackColor = true;
			// 
			// txtFile
			// 
			resources.ApplyResources(this.txtFile, "txtFile");
			this.txtFile.Name = "txtFile";
			// 
			// btnBrowse
			// 
			resources.ApplyResources(this.btnBrowse, "btnBrowse");
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.UseVisualStyleBackColor = true;
			this.btnBrowse.Click += new System.EventHandler(this.BrowseButtonClick);
			// 
			// btnUpdate
			// 
			resources.ApplyResources(this.btnUpdate, "btnUpdate");
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.UseVisualStyleBackColor = true;
			this.btnUpdate.Click += new System.EventHandler(this.UpdateButtonClick);
			// 
			// btnRestart
			// 
			resources.ApplyResources(this.btnRestart, "btnRestart");
			this.btnRestart.Name = "btnRestart";
			this.btnRestart.UseVisualStyleBackColor = true;
			this.btnRestart.Click += new System.EventHandler(this.RestartButtonClick);
			// 
			// dlgOpen
			// 
			this.dlgOpen.DefaultExt = "ais";
			// 
			// txtAddress
			// 
			this.txtAddress.IpAddress = ((System.Net.IPAddress)(resources.GetObject("txtAddress.IpAddress")));
			resources.ApplyResources(this.txtAddress, "txtAddress");
			this.txtAddress.Name = "txtAddress";
			// 
			// lblVersion
			// 
			resources.ApplyResources(this.lblVersion, "lblVersion");
			this.lblVersion.Name = "lblVersion";
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(lblAddress);
			this.Controls.Add(this.txtAddress);
			this.Controls.Add(this.groupTarget);
			this.Controls.Add(lblFile);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.btnUpdate);
			this.Controls.Add(this.btnRestart);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.stsInfo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormClosing);
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.tblOptionSlot.ResumeLayout(false);
			this.tblOptionSlot.PerformLayout();
			this.stsInfo.ResumeLayout(false);
			this.stsInfo.PerformLayout();
			this.groupTarget.ResumeLayout(false);
			this.groupTarget.PerformLayout();
			this.tableTarget.ResumeLayout(false);
			this.tableTarget.PerformLayout();
			this.groupOption.ResumeLayout(false);
			this.groupOption.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.StatusStrip stsInfo;
		private System.Windows.Forms.ToolStripStatusLabel lblStatus;
		private FenveLia.IncProp.Common.Controls.IpTextBox txtAddress;
		private System.Windows.Forms.GroupBox groupTarget;
		private System.Windows.Forms.RadioButton radioMuFpga;
		private System.Windows.Forms.RadioButton radioMuSoft;
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnRestart;
		private System.Windows.Forms.OpenFileDialog dlgOpen;
		private System.Windows.Forms.ToolStripStatusLabel lblProg;
		private System.Windows.Forms.ToolStripProgressBar prgProg;
		private System.Windows.Forms.ToolStripStatusLabel lblBlank;
		private System.Windows.Forms.CheckBox checkReboot;
		private System.Windows.Forms.RadioButton radioRemote;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.RadioButton radioOptionSoft;
		private System.Windows.Forms.RadioButton radioOptionFpga;
		private System.Windows.Forms.ComboBox comboOptionType;
		private System.Windows.Forms.RadioButton radioOptionB;
		private System.Windows.Forms.RadioButton radioOptionA;
		private System.Windows.Forms.RadioButton radioOptionC;
		private System.Windows.Forms.RadioButton radioOptionD;
		private System.Windows.Forms.GroupBox groupOption;
		private System.Windows.Forms.TableLayoutPanel tableTarget;
		private System.Windows.Forms.TableLayoutPanel tblOptionSlot;
		private System.Windows.Forms.RadioButton radioDccRemote;
	}
}
