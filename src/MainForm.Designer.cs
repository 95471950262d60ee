using System;
namespace esp_tool
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.lbl_EclipsePath = new System.Windows.Forms.Label();
			this.tbx_EclipsePath = new System.Windows.Forms.TextBox();
			this.cbx_tip = new System.Windows.Forms.CheckBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_SelectEclipse = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lbl_IDFPath = new System.Windows.Forms.Label();
			this.btn_SelectIDF = new System.Windows.Forms.Button();
			this.tbx_IDF = new System.Windows.Forms.TextBox();
			this.lbl_commpany = new System.Windows.Forms.Label();
			this.lbl_Error = new System.Windows.Forms.Label();
			this.lbl_CygwinPath = new System.Windows.Forms.Label();
			this.btn_SelectCygwin = new System.Windows.Forms.Button();
			this.tbx_CygwinPath = new System.Windows.Forms.TextBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			
			resources.ApplyResources(this.lbl_EclipsePath, "lbl_EclipsePath");
			this.lbl_EclipsePath.Name = "lbl_EclipsePath";
			// 
			// tbx_EclipsePath
			// 
			this.tbx_EclipsePath.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.tbx_EclipsePath, "tbx_EclipsePath");
			this.tbx_EclipsePath.Name = "tbx_EclipsePath";
			// 
			// cbx_tip
			// 
			resources.ApplyResources(this.cbx_tip, "cbx_tip");
			this.cbx_tip.Name = "cbx_tip";
			this.cbx_tip.UseVisualStyleBackColor = true;
			this.cbx_tip.CheckedChanged += new System.EventHandler(this.Cbx_tipCheckedChanged);
			// 
			// btn_OK
			// 
			resources.ApplyResources(this.btn_OK, "btn_OK");
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.Btn_OKClick);
			// 
			// btn_SelectEclipse
			// 
			resources.ApplyResources(this.btn_SelectEclipse, "btn_SelectEclipse");
			this.btn_SelectEclipse.Name = "btn_SelectEclipse";
			this.btn_SelectEclipse.UseVisualStyleBackColor = true;
			this.btn_SelectEclipse.Click += new System.EventHandler(this.Button_SelectClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lbl_IDFPath);
			this.groupBox1.Controls.Add(this.btn_SelectIDF);
			this.groupBox1.Controls.Add(this.tbx_IDF);
			this.groupBox1.Controls.Add(this.lbl_commpany);
			this.groupBox1.Controls.Add(this.lbl_Error);
			this.groupBox1.Controls.Add(this.lbl_CygwinPath);
			this.groupBox1.Controls.Add(this.btn_SelectCygwin);
			this.groupBox1.Controls.Add(this.tbx_CygwinPath);
			this.groupBox1.Controls.Add(this.cbx_tip);
			this.groupBox1.Controls.Add(this.lbl_EclipsePath);
			this.groupBox1.Controls.Add(this.btn_SelectEclipse);
			this.groupBox1.Controls.Add(this.tbx_EclipsePath);
			this.groupBox1.Controls.Add(this.btn_OK);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// lbl_IDFPath
			// 
			resources.ApplyResources(this.lbl_IDFPath, "lbl_IDFPath");
			this.lbl_IDFPath.Name = "lbl_IDFPath";
			// 
			// btn_SelectIDF
			// 
			resources.ApplyResources(this.btn_SelectIDF, "btn_SelectIDF");
			this.btn_SelectIDF.Name = "btn_SelectIDF";
			this.btn_SelectIDF.UseVisualStyleBackColor = true;
			this.btn_SelectIDF.Click += new System.EventHandler(this.Button_SelectClick);
			// 
			// tbx_IDF
			// 
			this.tbx_IDF.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.tbx_IDF, "tbx_IDF");
			this.tbx_IDF.Name = "tbx_IDF";
			// 
			// lbl_commpany
			// 
			resources.ApplyResources(this.lbl_commpany, "lbl_commpany");
			this.lbl_commpany.Name = "lbl_commpany";
			this.lbl_commpany.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lbl_commpany.Click += new System.EventHandler(this.Lbl_commpanyClick);
			// 
			// lbl_Error
			// 
			resources.ApplyResources(this.lbl_Error, "lbl_Error");
			this.lbl_Error.ForeColor = System.Drawing.Color.OrangeRed;
			this.lbl_Error.Name = "lbl_Error";
			// 
			// lbl_CygwinPath
			// 
			resources.ApplyResources(this.lbl_CygwinPath, "lbl_CygwinPath");
			this.lbl_CygwinPath.Name = "lbl_CygwinPath";
			// 
			// btn_SelectCygwin
			// 
			resources.ApplyResources(this.btn_SelectCygwin, "btn_SelectCygwin");
			this.btn_SelectCygwin.Name = "btn_SelectCygwin";
			this.btn_SelectCygwin.UseVisualStyleBackColor = true;
			this.btn_SelectCygwin.Click += new System.EventHandler(this.Button_SelectClick);
			// 
			// tbx_CygwinPath
			// 
			this.tbx_CygwinPath.BackColor = System.Drawing.SystemColors.Control;
			resources.ApplyResources(this.tbx_CygwinPath, "tbx_CygwinPath");
			this.tbx_CygwinPath.Name = "tbx_CygwinPath";
			// 
			// MainForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFormFormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainFormFormClosed);
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.TextBox tbx_IDF;
		private System.Windows.Forms.Button btn_SelectIDF;
		private System.Windows.Forms.Label lbl_IDFPath;
		private System.Windows.Forms.Label lbl_commpany;
		private System.Windows.Forms.Label lbl_Error;
		private System.Windows.Forms.TextBox tbx_CygwinPath;
		private System.Windows.Forms.Button btn_SelectCygwin;
		private System.Windows.Forms.Label lbl_CygwinPath;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button btn_SelectEclipse;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.CheckBox cbx_tip;
		private System.Windows.Forms.TextBox tbx_EclipsePath;
		private System.Windows.Forms.Label lbl_EclipsePath;
	}
}
