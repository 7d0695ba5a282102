namespace SyreVan.Deployment.Client.Views
{
    partial class LegalTextView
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
            this.browser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // browser
            // 
            this.browser.AllowNavigation = false;
            this.browser.IsWebBrowserContextMenuEnabled = false;
            this.browser.Location = new System.Drawing.Point(0, 0);
            this.browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.Name = "browser";
            this.browser.Size = new System.Drawing.Size(525, 230);
            this.browser.TabIndex = 15;
            // 
            // LegalTextView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.browser);
            this.Name = "LegalTextView";
            this.Size = new System.Drawing.Size(525, 230);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.WebBrowser browser;
    }
}
