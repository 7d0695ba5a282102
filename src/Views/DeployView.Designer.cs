namespace SyreVan.Deployment.Client.Views
{
    partial class DeployView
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
            this.UpdateLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // UpdateLabel
            // 
            this.UpdateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.UpdateLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.UpdateLabel.Location = new System.Drawing.Point(3, 0);
            this.UpdateLabel.Name = "UpdateLabel";
            this.UpdateLabel.Size = new System.Drawing.Size(519, 244);
            this.UpdateLabel.TabIndex = 14;
            this.UpdateLabel.TabStop = true;
            this.UpdateLabel.Text = "UpdateLabel";
            // 
            // DeployView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.UpdateLabel);
            this.Name = "DeployView";
            this.Size = new System.Drawing.Size(525, 244);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label UpdateLabel;
    }
}
