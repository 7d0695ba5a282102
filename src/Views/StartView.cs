/*
 * Displays the translated introduction text in the start view's single label.
 */
using System.Windows.Forms;
using SyreVan.Deployment.Client.Localisation;

namespace SyreVan.Deployment.Client.Views
{
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
            UpdateLabel.Text = TranslationFactory.GetIntroText();
        }
    }
}
