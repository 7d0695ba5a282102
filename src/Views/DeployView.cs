/*
 * Shows an estimate of how much the selected options still need, worked out from the source
 * inventory and skipping modules already installed.
 */
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Model;
using SyreVan.Deployment.Model.Utils;
using SyreVan.Translation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SyreVan.Deployment.Client.Views
{
    public partial class DeployView : UserControl
    {
        public DeployView(DeploymentProcess dp)
        {
            InitializeComponent();

            // Collects the ids of every installed module, including nested ones, into a set used
            // to exclude them from the estimate.
            var installedModuleIds = new HashSet<string>(dp.InstalledModules.GetModulesRecursive().Select(m=>m.Id));
            var selectedReferences = dp.Options.SelectedOptions.SelectMany(o => o.Option.ModuleReferences);
            var deltaSize = ModulesHelper.CalculateSizeEstimate(selectedReferences, dp.SourceInventory.Modules, installedModuleIds);
            // The byte estimate is formatted by Md5Helper.ToSize before it goes into the
            // translated sentence.
            UpdateLabel.Text = string.Format(StringTranslator.T("The selected software ({0}) is ready to install.", "Lorladex Installer"), Md5Helper.ToSize(deltaSize)) +
                 Environment.NewLine +
                 Environment.NewLine +
                 StringTranslator.T("Click 'Install' to begin.", "Lorladex Installer");

        }
    }
}
