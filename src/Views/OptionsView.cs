/*
 * Lists one option set's options with checkbox images the user can toggle, and writes each choice
 * back to its CheckableOption. State image indexes encode the choice: 0 and 1 are unchecked and
 * checked optional items, 2 and 3 are checked and unchecked required ones. ChangeOptionSet only
 * moves OptionSet; UpdateInstallOptions must then rebuild the list.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyreVan.Deployment.Client.Localisation;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Client.Model.Extended;
using SyreVan.Deployment.Client.Utils;
using SyreVan.Deployment.Model.Utils;
using SyreVan.Translation;

namespace SyreVan.Deployment.Client.Views
{
	public partial class OptionsView : UserControl
	{
		private readonly DeploymentProcess _deploymentProcess;

		public event EventHandler SelectionChanged;

		public int OptionSet { get; set; }

		/// <summary>
		/// In uninstall mode, the last non-optional item listed. Its state follows the optional
		/// items rather than user clicks.
		/// </summary>
		private ListViewItem _uninstallShared;


		public OptionsView(DeploymentProcess deploymentProcess)
		{
			InitializeComponent();

			_deploymentProcess = deploymentProcess;

			OptionsList.RightToLeftLayout = TranslationLoader.IsRightToLeft;

			NameColumn.Text = StringTranslator.T("Name", "General");
			if (Settings.DeploymentMode == DeploymentMode.Update)
			{
				//widen the size column at the expense of the name column
				NameColumn.Width -= SizeColumn.Width;
				SizeColumn.Width *= 2;
				SizeColumn.Text = StringTranslator.T("Update", "Lorladex Update");
				SizeColumn.TextAlign = HorizontalAlignment.Left;
			}
			else
			{
				SizeColumn.Text = StringTranslator.T("Size", "General");

				OptionsList.StateImageList = CheckBoxHelper.CreateImageList(Handle);
			}
		}

		private void OptionsList_MouseDown(object sender, MouseEventArgs e)
		{
			var hit = OptionsList.HitTest(e.Location);

			// Only clicks on the checkbox image toggle an item; clicks on the text merely select
			// the row.
			if (hit != null && hit.Location == ListViewHitTestLocations.StateImage)
				OptionsList_SelectItem(hit.Item);
		}

		private void OptionsList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
				OptionsList_SelectItem(OptionsList.FocusedItem);
		}

		private void OptionsList_SelectItem(ListViewItem item)
		{
			// Subtracting the index from 1 flips between 0 and 1; required items at 2 or 3 are
			// left alone.
			if (item != null && item.StateImageIndex <= 1)
				item.StateImageIndex = 1 - item.StateImageIndex;

			//the uninstall shared item cannot be selected
			if (_uninstallShared != null && !ReferenceEquals(item, _uninstallShared))
				_uninstallShared.StateImageIndex = OptionsList.Items.Cast<ListViewItem>().Any(i => i.StateImageIndex == 0) ? 3 : 2;

			BindOptions();
		}

		private void BindOptions()
		{
			foreach (ListViewItem item in OptionsList.Items)
				((CheckableOption)item.Tag).IsChecked = (item.StateImageIndex == 1 || item.StateImageIndex == 2);

			SelectionChanged?.Invoke(this, new EventArgs());
		}

		public void UpdateInstallOptions(DeploymentProcess dp)
		{
			_uninstallShared = null;
			OptionsList.Items.Clear();
			foreach (CheckableOption option in dp.Options.OptionSets[OptionSet].Options.Where(o => o.Option.IsVisible))
			{
				// A size of zero leaves the size cell blank.
				string sizeText = option.Size == 0 ? null : Md5Helper.ToSize(option.Size, TranslationFactory.SizeFormatString);

				OptionsList.Items.Add(new ListViewItem(new [] { option.Option.Text, sizeText })
				{
					StateImageIndex = option.Option.IsOptional ? option.IsChecked ? 1 : 0 : option.IsChecked ? 2 : 3, //Default/Required):2,3;Optional:0,1;
					Tag = option
				});

				if (Settings.DeploymentMode == DeploymentMode.Uninstall && !option.Option.IsOptional)
					_uninstallShared = OptionsList.Items[OptionsList.Items.Count - 1];
			}

			BindOptions();
		}

		public bool ChangeOptionSet(bool advance)
		{
			if (advance)
			{
				// Stays within 0 to Count-1: at either end it returns false and leaves OptionSet
				// unchanged.
				if (OptionSet == _deploymentProcess.Options.OptionSets.Count - 1)
					return false;
				OptionSet += 1;
			}
			else
			{
				if (OptionSet == 0)
					return false;
				OptionSet -= 1;
			}
			return true;
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);
			// Column headers are not controls, so base scaling leaves their widths alone; a factor
			// of 1.5 turns 420 into 630.
			foreach (ColumnHeader column in OptionsList.Columns)
				column.Width = (int)Math.Round(column.Width * factor.Width);
		}
	}
}
