namespace SyreVan.Deployment.Client.Views
{
    partial class CompleteView
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompleteView));
            this.TextBoxErrors = new System.Windows.Forms.TextBox();
            this.ResultLabel = new System.Windows.Forms.Label();
            this.AcrobatPanel = new System.Windows.Forms.TableLayoutPanel();
            this.AcrobatLogo = new System.Windows.Forms.PictureBox();
            this.AcrobatButton = new System.Windows.Forms.Button();
            this.AcrobatLabel = new System.Windows.Forms.Label();
            this.AcrobatPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AcrobatLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // TextBoxErrors
            // 
            this.TextBoxErrors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxErrors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TextBoxErrors.Location = new System.Drawing.Point(3, 36);
            this.TextBoxErrors.Multiline = true;
            this.TextBoxErrors.Name = "TextBoxErrors";
            this.TextBoxErrors.ReadOnly = true;
            this.TextBoxErrors.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TextBoxErrors.Size = new System.Drawing.Size(519, 103);
            this.TextBoxErrors.TabIndex = 11;
            this.TextBoxErrors.Visible = false;
            // 
            // ResultLabel
            // 
            this.ResultLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ResultLabel.Location = new System.Drawing.Point(3, 0);
            this.ResultLabel.Name = "ResultLabel";
            this.ResultLabel.Size = new System.Drawing.Size(519, 33);
            this.ResultLabel.TabIndex = 13;
            this.ResultLabel.Text = "PRESS FINISH TO END";
            // 
            // AcrobatPanel
            // 
            this.AcrobatPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AcrobatPanel.AutoSize = true;
            this.AcrobatPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.AcrobatPanel.ColumnCount = 2;
            this.AcrobatPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 13.48748F));
            this.AcrobatPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 86.51253F));
            this.AcrobatPanel.Controls.Add(this.AcrobatLogo, 0, 0);
            this.AcrobatPanel.Controls.Add(this.AcrobatButton, 1, 1);
            this.AcrobatPanel.Controls.Add(this.AcrobatLabel, 1, 0);
            this.AcrobatPanel.Location = new System.Drawing.Point(0, 145);
            this.AcrobatPanel.Name = "AcrobatPanel";
            this.AcrobatPanel.RowCount = 2;
            this.AcrobatPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 66.66666F));
            this.AcrobatPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.AcrobatPanel.Size = new System.Drawing.Size(520, 99);
            this.AcrobatPanel.TabIndex = 15;
            // 
            // AcrobatLogo
            // 
            this.AcrobatLogo.Image = ((System.Drawing.Image)(resources.GetObject("AcrobatLogo.Image")));
            this.AcrobatLogo.Location = new System.Drawing.Point(3, 0);
            this.AcrobatLogo.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.AcrobatLogo.Name = "AcrobatLogo";
            this.AcrobatLogo.Size = new System.Drawing.Size(64, 64);
            this.AcrobatLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.AcrobatLogo.TabIndex = 13;
            this.AcrobatLogo.TabStop = false;
            // 
            // AcrobatButton
            // 
            this.AcrobatButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.AcrobatButton.Location = new System.Drawing.Point(367, 66);
            this.AcrobatButton.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.AcrobatButton.Name = "AcrobatButton";
            this.AcrobatButton.Size = new System.Drawing.Size(150, 30);
            this.AcrobatButton.TabIndex = 15;
            this.AcrobatButton.Text = "INSTALL ACROBAT READER";
            this.AcrobatButton.UseVisualStyleBackColor = true;
            this.AcrobatButton.Click += new System.EventHandler(this.AcrobatButton_Click);
            // 
            // AcrobatLabel
            // 
            this.AcrobatLabel.Location = new System.Drawing.Point(73, 0);
            this.AcrobatLabel.Name = "AcrobatLabel";
            this.AcrobatLabel.Size = new System.Drawing.Size(444, 40);
            this.AcrobatLabel.TabIndex = 16;
            this.AcrobatLabel.Text = "TO VIEW THE HELP FILES FOR SYREVAN PROGRAMS YOU WILL NEED THE ADOBE ACROBAT READER.  IF YOU DO NOT HAVE IT INSTALLED, CLICK ON THE BUTTON BELOW TO LAUNCH THE INSTALLER.";
            // 
            // CompleteView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.AcrobatPanel);
            this.Controls.Add(this.ResultLabel);
            this.Controls.Add(this.TextBoxErrors);
            this.Name = "CompleteView";
            this.Size = new System.Drawing.Size(525, 244);
            this.AcrobatPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AcrobatLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox TextBoxErrors;
        private System.Windows.Forms.Label ResultLabel;
        private System.Windows.Forms.TableLayoutPanel AcrobatPanel;
        private System.Windows.Forms.PictureBox AcrobatLogo;
        private System.Windows.Forms.Button AcrobatButton;
        private System.Windows.Forms.Label AcrobatLabel;
    }
}
