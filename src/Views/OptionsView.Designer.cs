namespace SyreVan.Deployment.Client.Views
{
	partial class OptionsView
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView OptionsList;
		private System.Windows.Forms.ColumnHeader NameColumn;
		private System.Windows.Forms.ColumnHeader SizeColumn;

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
			this.OptionsList = new System.Windows.Forms.ListView();
			this.NameColumn = new System.Windows.Forms.ColumnHeader();
			this.SizeColumn = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			//
			// OptionsList
			//
			this.OptionsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.NameColumn,
			this.SizeColumn});
			this.OptionsList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.OptionsList.FullRowSelect = true;
			this.OptionsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.OptionsList.Location = new System.Drawing.Point(0, 0);
			this.OptionsList.Name = "OptionsList";
			this.OptionsList.Size = new System.Drawing.Size(525, 244);
			this.OptionsList.TabIndex = 5;
			this.OptionsList.UseCompatibleStateImageBehavior = false;
			this.OptionsList.View = System.Windows.Forms.View.Details;
			this.OptionsList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OptionsList_KeyDown);
			this.OptionsList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OptionsList_MouseDown);
			//
			// NameColumn
			//
			this.NameColumn.Text = "NAME";
			this.NameColumn.Width = 420;
			//
			// SizeColumn
			//
			this.SizeColumn.Text = "SIZE";
			this.SizeColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// OptionsView
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.OptionsList);
			this.Name = "OptionsView";
			this.Size = new System.Drawing.Size(525, 244);
			this.ResumeLayout(false);
		}
	}
}
