namespace SyreVan.Deployment.Client.Views
{
	partial class PromptView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton RadioInstallCustom;
		private System.Windows.Forms.RadioButton RadioInstallDefault;
		private System.Windows.Forms.RadioButton RadioInstallAll;
		private System.Windows.Forms.FlowLayoutPanel FlowPanel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.RadioInstallCustom = new System.Windows.Forms.RadioButton();
			this.RadioInstallDefault = new System.Windows.Forms.RadioButton();
			this.RadioInstallAll = new System.Windows.Forms.RadioButton();
			this.FlowPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.FlowPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// RadioInstallCustom
			//
			this.RadioInstallCustom.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.RadioInstallCustom.AutoSize = true;
			this.RadioInstallCustom.Location = new System.Drawing.Point(3, 57);
			this.RadioInstallCustom.Name = "RadioInstallCustom";
			this.RadioInstallCustom.Size = new System.Drawing.Size(298, 21);
			this.RadioInstallCustom.TabIndex = 11;
			this.RadioInstallCustom.Text = "LET ME CONFIGURE THE INSTALLATION";
			this.RadioInstallCustom.UseVisualStyleBackColor = true;
			this.RadioInstallCustom.CheckedChanged += new System.EventHandler(this.RadioInstall_CheckedChanged);
			//
			// RadioInstallDefault
			//
			this.RadioInstallDefault.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.RadioInstallDefault.AutoSize = true;
			this.RadioInstallDefault.Checked = true;
			this.RadioInstallDefault.Location = new System.Drawing.Point(3, 3);
			this.RadioInstallDefault.Name = "RadioInstallDefault";
			this.RadioInstallDefault.Size = new System.Drawing.Size(298, 21);
			this.RadioInstallDefault.TabIndex = 10;
			this.RadioInstallDefault.TabStop = true;
			this.RadioInstallDefault.Text = "INSTALL WITH DEFAULT OPTIONS";
			this.RadioInstallDefault.UseVisualStyleBackColor = true;
			this.RadioInstallDefault.CheckedChanged += new System.EventHandler(this.RadioInstall_CheckedChanged);
			//
			// RadioInstallAll
			//
			this.RadioInstallAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.RadioInstallAll.AutoSize = true;
			this.RadioInstallAll.Location = new System.Drawing.Point(3, 30);
			this.RadioInstallAll.Name = "RadioInstallAll";
			this.RadioInstallAll.Size = new System.Drawing.Size(298, 21);
			this.RadioInstallAll.TabIndex = 10;
			this.RadioInstallAll.Text = "INSTALL WITH ALL OPTIONS";
			this.RadioInstallAll.UseVisualStyleBackColor = true;
			this.RadioInstallAll.CheckedChanged += new System.EventHandler(this.RadioInstall_CheckedChanged);
			//
			// FlowPanel
			//
			this.FlowPanel.Controls.Add(this.RadioInstallDefault);
			this.FlowPanel.Controls.Add(this.RadioInstallAll);
			this.FlowPanel.Controls.Add(this.RadioInstallCustom);
			this.FlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.FlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
			this.FlowPanel.Location = new System.Drawing.Point(0, 0);
			this.FlowPanel.Name = "FlowPanel";
			this.FlowPanel.Size = new System.Drawing.Size(525, 244);
			this.FlowPanel.TabIndex = 12;
			//
			// PromptView
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.FlowPanel);
			this.Name = "PromptView";
			this.Size = new System.Drawing.Size(525, 244);
			this.FlowPanel.ResumeLayout(false);
			this.FlowPanel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
