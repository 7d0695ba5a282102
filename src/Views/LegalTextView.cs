/*
 * Shows the legal text's HTML in an embedded browser with navigation and its context menu
 * disabled.
 */
using SyreVan.Deployment.Client.Model;
using SyreVan.UI;
using System.Windows.Forms;

namespace SyreVan.Deployment.Client.Views
{
    public partial class LegalTextView : UserControl
    {
        public LegalTextView(LegalText legalText)
        {
            InitializeComponent();
            browser.DocumentText = legalText.Html;
            // Scales the browser by the DPI ratios.
            browser.Size = new System.Drawing.Size((int)(DpiHelper.XRatio * Size.Width), (int)(DpiHelper.YRatio * Size.Height));
        }
    }
}
