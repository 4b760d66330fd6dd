/*
 * Builds a tree of wizard categories from configurable wizard plugins, lists the templates of the
 * selected category with their icons, and hands the chosen template back to the plugin that owns
 * it. The constructor asks each plugin for its categories, splits each semicolon-separated
 * category path and merges it into Root through QueryWizardCategory, then mirrors Root into the
 * TreeView with each node tagged by its category. Selecting a node fills the ListView. Selecting a
 * template enables only the inputs it needs. Double click or OK checks the required fields and
 * calls ChooseCategory on that template's plugin, closing the dialog when that call returns true.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Belrivel.PluginAutoSettings;
using Belrivel.Loader;

namespace Belrivel
{
	public class DialogWizard : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TreeView WizardTypes;
		private System.Windows.Forms.ListView WizardTemplates;
		private System.Windows.Forms.Label Description;
		private System.Windows.Forms.Button OK;
		private System.Windows.Forms.Button CANCEL;
		private System.Windows.Forms.Label label38;
		private System.Windows.Forms.Label Label39;
		private System.Windows.Forms.TextBox TemplateName;
		private System.Windows.Forms.TextBox TemplateLocation;
		private System.Windows.Forms.Button Browse;
		private System.Windows.Forms.CheckBox checkBoxCreateDirectoryForSolution;
		
		/// <summary>
		/// Holds the merged category hierarchy; the node itself is never displayed, since
		/// CreateTree starts from its children.
		/// </summary>
		private WizardCategory Root;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.WizardTypes = new System.Windows.Forms.TreeView();
			this.WizardTemplates = new System.Windows.Forms.ListView();
			this.Description = new System.Windows.Forms.Label();
			this.OK = new System.Windows.Forms.Button();
			this.CANCEL = new System.Windows.Forms.Button();
			this.label38 = new System.Windows.Forms.Label();
			this.Label39 = new System.Windows.Forms.Label();
			this.TemplateName = new System.Windows.Forms.TextBox();
			this.TemplateLocation = new System.Windows.Forms.TextBox();
			this.Browse = new System.Windows.Forms.Button();
			this.checkBoxCreateDirectoryForSolution = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(5, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Wizard types:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(217, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(59, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Templates:";
			// 
			// WizardTypes
			// 
			this.WizardTypes.Location = new System.Drawing.Point(7, 25);
			this.WizardTypes.Name = "WizardTypes";
			this.WizardTypes.Size = new System.Drawing.Size(210, 285);
			this.WizardTypes.TabIndex = 2;
			this.WizardTypes.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.WizardTypes_AfterSelect);
			// 
			// WizardTemplates
			// 
			this.WizardTemplates.HideSelection = false;
			this.WizardTemplates.Location = new System.Drawing.Point(220, 25);
			this.WizardTemplates.MultiSelect = false;
			this.WizardTemplates.Name = "WizardTemplates";
			this.WizardTemplates.Size = new System.Drawing.Size(372, 285);
			this.WizardTemplates.TabIndex = 3;
			this.WizardTemplates.UseCompatibleStateImageBehavior = false;
			this.WizardTemplates.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.WizardTemplates_MouseDoubleClick);
			this.WizardTemplates.SelectedIndexChanged += new System.EventHandler(this.WizardTemplates_SelectedIndexChanged);
			// 
			// Description
			// 
			this.Description.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Description.Location = new System.Drawing.Point(7, 313);
			this.Description.Name = "Description";
			this.Description.Size = new System.Drawing.Size(585, 17);
			this.Description.TabIndex = 4;
			this.Description.Text = "label3";
			// 
			// OK
			// 
			this.OK.Location = new System.Drawing.Point(440, 424);
			this.OK.Name = "OK";
			this.OK.Size = new System.Drawing.Size(73, 22);
			this.OK.TabIndex = 5;
			this.OK.Text = "&OK";
			this.OK.UseVisualStyleBackColor = true;
			this.OK.Click += new System.EventHandler(this.OK_Click);
			// 
			// CANCEL
			// 
			this.CANCEL.Location = new System.Drawing.Point(519, 424);
			this.CANCEL.Name = "CANCEL";
			this.CANCEL.Size = new System.Drawing.Size(73, 22);
			this.CANCEL.TabIndex = 6;
			this.CANCEL.Text = "&Cancel";
			this.CANCEL.UseVisualStyleBackColor = true;
			this.CANCEL.Click += new System.EventHandler(this.CANCEL_Click);
			// 
			// label38
			// 
			this.label38.AutoSize = true;
			this.label38.Location = new System.Drawing.Point(5, 341);
			this.label38.Name = "label38";
			this.label38.Size = new System.Drawing.Size(38, 13);
			this.label38.TabIndex = 7;
			this.label38.Text = "Name:";
			// 
			// Label39
			// 
			this.Label39.AutoSize = true;
			this.Label39.Location = new System.Drawing.Point(5, 368);
			this.Label39.Name = "Label39";
			this.Label39.Size = new System.Drawing.Size(51, 13);
			this.Label39.TabIndex = 8;
			this.Label39.Text = "Location:";
			// 
			// TemplateName
			// 
			this.TemplateName.Location = new System.Drawing.Point(82, 339);
			this.TemplateName.Name = "TemplateName";
			this.TemplateName.Size = new System.Drawing.Size(431, 20);
			this.TemplateName.TabIndex = 9;
			// 
			// TemplateLocation
			// 
			this.TemplateLocation.Location = new System.Drawing.Point(82, 365);
			this.TemplateLocation.Name = "TemplateLocation";
			this.TemplateLocation.Size = new System.Drawing.Size(431, 20);
			this.TemplateLocation.TabIndex = 10;
			// 
			// Browse
			// 
			this.Browse.Location = new System.Drawing.Point(519, 363);
			this.Browse.Name = "Browse";
			this.Browse.Size = new System.Drawing.Size(73, 22);
			this.Browse.TabIndex = 11;
			this.Browse.Text = "&Browse";
			this.Browse.UseVisualStyleBackColor = true;
			this.Browse.Click += new System.EventHandler(this.Browse_Click);
			// 
			// checkBoxCreateDirectoryForSolution
			// 
			this.checkBoxCreateDirectoryForSolution.AutoSize = true;
			this.checkBoxCreateDirectoryForSolution.Location = new System.Drawing.Point(82, 391);
			this.checkBoxCreateDirectoryForSolution.Name = "checkBoxCreateDirectoryForSolution";
			this.checkBoxCreateDirectoryForSolution.Size = new System.Drawing.Size(154, 17);
			this.checkBoxCreateDirectoryForSolution.TabIndex = 12;
			this.checkBoxCreateDirectoryForSolution.Text = "Create directory for solution";
			this.checkBoxCreateDirectoryForSolution.UseVisualStyleBackColor = true;
			// 
			// DialogWizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(600, 458);
			this.Controls.Add(this.checkBoxCreateDirectoryForSolution);
			this.Controls.Add(this.Browse);
			this.Controls.Add(this.TemplateLocation);
			this.Controls.Add(this.TemplateName);
			this.Controls.Add(this.Label39);
			this.Controls.Add(this.label38);
			this.Controls.Add(this.CANCEL);
			this.Controls.Add(this.OK);
			this.Controls.Add(this.Description);
			this.Controls.Add(this.WizardTemplates);
			this.Controls.Add(this.WizardTypes);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New from Wizard";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public DialogWizard()
		{
			InitializeComponent();

			// With a null category every input is disabled, including the checkbox, until a
			// template is selected.
			EnableItems(false, null);

			// Create wizard catergory tree from Configurable plugins and from
			// all available categories
			Root=new WizardCategory("root");
			ArrayList Plugins=Loader.Loader.QueryPlugins(STDClasses.ClassConfigurablePlugin, STDClasses.ClassServiceConfigurablePluginWizard);
			foreach (Plugin plugin in Plugins)
			{
				// Instances that are not WizardAutoSettings are skipped without any message.
				WizardAutoSettings autoSettings=plugin.CreateInstance(0) as WizardAutoSettings;
				if (autoSettings!=null)
				{
					autoSettings.OnLoad();
					ArrayList Categories=autoSettings.GetCategories();
					foreach (WizardAutoSettingsCategory category in Categories)
					{
						// Decompose categories
						string strCategories=category.Categories;
						// A template with an empty category string is not placed anywhere in the
						// tree. For example, "Robots;Mobile" splits into two names, giving
						// Root/Robots/Mobile, and the template is attached to Mobile.
						if (strCategories.Length!=0)
						{
							string[] DecomposedCategories=strCategories.Split(new char[] {';'});
							// Add new category
							WizardCategory NewCategoryWizard=QueryWizardCategory(Root,DecomposedCategories,0);
							NewCategoryWizard.AddWizardPluginCategory(category);
						}
					}
				}
			}

			CreateTree();

			WizardTypes.ExpandAll();
		}
		/// <summary>
		/// Root's direct children become the top-level nodes of the TreeView.
		/// </summary>
		private void CreateTree()
		{
			ArrayList SubCategories =Root.GetSubCategories();
			foreach (WizardCategory subCategory in SubCategories)
			{
				CreateTree(null, subCategory);
			}
		}
		/// <summary>
		/// Each TreeNode's Tag holds its WizardCategory, which WizardTypes_AfterSelect reads back
		/// to list templates.
		/// </summary>
		private void CreateTree(TreeNode node, WizardCategory c)
		{
			TreeNode newNode;
			if (node==null)
			{
				newNode=new TreeNode(c.GetCategoryName());
				WizardTypes.Nodes.Add(newNode);
			}
			else
			{
				newNode=new TreeNode(c.GetCategoryName());
				node.Nodes.Add(newNode);
			}
			newNode.Tag=c;

			// Sub-Categories
			foreach (WizardCategory subC in c.GetSubCategories())
			{
				CreateTree(newNode, subC );
			}
		}
		/// <summary>
		/// Walks one path segment per call, reusing an existing child of that name or creating it,
		/// and returns the category at the last segment. Because names are reused, two plugins that
		/// both declare "Robots;Mobile" share one Mobile node and both templates attach to it. It
		/// returns null only when StartIndex is already past the end; the constructor passes a
		/// non-empty string, whose Split always yields at least one element.
		/// </summary>
		private WizardCategory QueryWizardCategory(WizardCategory parent, string[] DecomposedCategory, int StartIndex)
		{
			WizardCategory Result=null;
			if (DecomposedCategory.Length>StartIndex)
			{
				string SearchedCategoryName=DecomposedCategory[StartIndex];
				WizardCategory Query=parent.Query(SearchedCategoryName);
				if (Query!=null)
				{
					StartIndex++;
					if (DecomposedCategory.Length==StartIndex) // Quel est la profondeur de l'arbre 'DecomposedCategory' ?
					{
						Result=Query;
					}
					else
					{
						Result=QueryWizardCategory(Query, DecomposedCategory, StartIndex);
					}
				}
				else
				{
					Query=new WizardCategory(SearchedCategoryName);
					parent.Add(Query );
					
					StartIndex++;
					if (DecomposedCategory.Length==StartIndex)  // Quel est la profondeur de l'arbre 'DecomposedCategory' ?
					{
						Result=Query;
					}
					else
					{
						Result=QueryWizardCategory(Query, DecomposedCategory, StartIndex);
					}
				}
			}
			return Result;
		}

		private void WizardTypes_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			TreeNode node=WizardTypes.SelectedNode;
			// Clearing happens first, so the list is also emptied when no node or an untagged node
			// is selected.
			WizardTemplates.Items.Clear();
			if (node!=null)
			{
				// List templates
				WizardCategory category=node.Tag as WizardCategory;
				if (category!=null)
				{
					// A new image list for each selection, so image indexes start again at 0 for
					// the templates now listed; the list it replaces is disposed.
					ImageList imageList=new ImageList();
					imageList.ImageSize=new Size(32, 32);
					imageList.ColorDepth=ColorDepth.Depth24Bit;
					ImageList oldImageList=WizardTemplates.LargeImageList;
					WizardTemplates.LargeImageList=imageList;
					if (oldImageList!=null)
						oldImageList.Dispose();

					ArrayList Categories=category.GetWizardPluginCategories();
					foreach (WizardAutoSettingsCategory subCategory in Categories)
					{
						AddCategoryToTemplate(subCategory);
					}
				}
			}
		}

		/// <summary>
		/// An Icon takes priority over an Image. Since the image is appended just before, its index
		/// is Count-1. With three images already listed, the new one gets index 3. A template with
		/// neither keeps no image index.
		/// </summary>
		private void AddCategoryToTemplate(WizardAutoSettingsCategory c)
		{
			ListViewItem item=new ListViewItem();
			item.Text=c.Name;
			WizardTemplates.Items.Add(item);
			if (c.Icon!=null)
			{
				WizardTemplates.LargeImageList.Images.Add(c.Icon);
				item.ImageIndex=WizardTemplates.LargeImageList.Images.Count-1;
			}
			else
				if (c.Image!=null)
			{
				WizardTemplates.LargeImageList.Images.Add(c.Image);
				item.ImageIndex=WizardTemplates.LargeImageList.Images.Count-1;
			}
			item.Tag=c;
		}

		private void WizardTemplates_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ExecuteTemplateDoubleClick();
		}

		private void ExecuteTemplateDoubleClick()
		{
			// MultiSelect is off, so the first selected item is the only one.
			ListViewItem item=WizardTemplates.SelectedItems[0];
			WizardAutoSettingsCategory category=item.Tag as WizardAutoSettingsCategory;
			if (category!=null)
			{
				bool bExecute=true;
				// The location is checked before the name, so at most one warning is shown per
				// attempt.
				if (category.LocationRequired && TemplateLocation.Text.Length==0)
				{
					bExecute=false;
					MessageBox.Show("Template 'location/directory' is required", "Marilou Wizards ...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
					if (category.NameRequired && TemplateName.Text.Length==0)
					{
						bExecute=false;
						MessageBox.Show("Template 'name' is required", "Marilou Wizards ...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}

				try
				{
					// The checkbox only counts when it is also enabled, so a box left ticked but
					// disabled by the current template is passed as false. If ChooseCategory
					// returns false, the dialog stays open.
					if (bExecute && category.GetAutoSettingsPlugin().ChooseCategory(category, new WizardCategoryStartupParameters(TemplateLocation.Text, TemplateName.Text, checkBoxCreateDirectoryForSolution.Checked && checkBoxCreateDirectoryForSolution.Enabled)))
					{
						Close();
					}
				}
				catch (Exception ex)
				{
					// The full exception text is shown and the dialog stays open so the user can
					// retry.
					MessageBox.Show("Unable to complete operation : \n"+ex.ToString(), "Marilou Wizards ...", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void OK_Click(object sender, System.EventArgs e)
		{
			ExecuteTemplateDoubleClick();
		}

		private void CANCEL_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void WizardTemplates_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// An item without a category tag falls through to the code below, which clears the
			// description and disables the inputs.
			if (WizardTemplates.SelectedItems.Count!=0)
			{
				ListViewItem item=WizardTemplates.SelectedItems[0];
				WizardAutoSettingsCategory category=item.Tag as WizardAutoSettingsCategory;
				if (category!=null)
				{
					Description.Text=category.Description;
					EnableItems(true, category);
					return;
				}
				else
				{
					EnableItems(false, category);
				}
			}
			Description.Text="";
			EnableItems(false, null);
		}

		/// <summary>
		/// With no category, bEnabled applies to all three inputs alike. With a category, each
		/// input also needs that template's flag. The checkbox follows
		/// CreatesolutionDirectoryEnabled whatever bEnabled is.
		/// </summary>
		private void EnableItems(bool bEnabled, WizardAutoSettingsCategory category)
		{
			OK.Enabled=bEnabled;
			if (category==null)
			{
				TemplateLocation.Enabled=bEnabled;
				TemplateName.Enabled=bEnabled;
				Browse.Enabled=bEnabled;
				checkBoxCreateDirectoryForSolution.Enabled=false;
			}
			else
			{
				TemplateLocation.Enabled=bEnabled && category.LocationRequired;
				TemplateName.Enabled=bEnabled && category.NameRequired;
				Browse.Enabled=bEnabled && category.LocationRequired;
				checkBoxCreateDirectoryForSolution.Enabled=category.CreatesolutionDirectoryEnabled;
			}
		}

		private void Browse_Click(object sender, System.EventArgs e)
		{
			// The browser opens at the current location text, and that text is replaced only when
			// the user confirms with OK.
			FolderBrowserDialog dlg=new FolderBrowserDialog();
			dlg.ShowNewFolderButton=true;
			dlg.SelectedPath=TemplateLocation.Text;

			if (dlg.ShowDialog()==DialogResult.OK)
			{
				TemplateLocation.Text=dlg.SelectedPath;
			}
		}
	}
}
