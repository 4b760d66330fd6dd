using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belrivel.Material
{
	/// <summary>
	/// MaterialEdit: edits what a material saves, one row each. OK writes the rows into the
	/// material, which the caller then saves; Cancel leaves it as it was.
	/// </summary>
	public class MaterialEdit : Belrivel.Controls.RowsDialog
	{
		private Material _Material;
		private TextBox MaterialName;
		private ComboBox Categories;
		private ComboBox SubCategories;
		private TextBox Picture;
		private NumericUpDown Restitution;
		private NumericUpDown FrictionMU;
		private NumericUpDown FrictionCFM;
		private NumericUpDown IRReflexion;
		private CheckBox IRPassThrough;
		private NumericUpDown IRNoise;
		private NumericUpDown USReflexion;
		private CheckBox USPassThrough;
		private NumericUpDown USNoise;
		private NumericUpDown LAZReflexion;
		private CheckBox LAZPassThrough;
		private NumericUpDown LAZNoise;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="MaterialToEdit">The material to edit</param>
		/// <param name="bEdit">True for a material that exists, false for a new one</param>
		public MaterialEdit(Material MaterialToEdit, bool bEdit)
			: base(bEdit ? "Material Properties" : "New Material")
		{
			_Material = MaterialToEdit;
			MaterialName = AddTextBox("Name:", _Material.Name);

			// A category or subcategory is chosen among those of the materials, or typed.
			Categories = AddRow("Category:", new ComboBox());
			foreach (Category c in Statics.Materials.Categories)
			{
				Categories.Items.Add(c.Name);
			}
			Categories.Text = _Material.Category;
			Categories.TextChanged += new EventHandler(Categories_TextChanged);
			SubCategories = AddRow("Sub category:", new ComboBox());
			Categories_TextChanged(null, null);
			SubCategories.Text = _Material.SubCategory;

			Picture = AddPicture("Picture:", _Material.ImagePath);

			Restitution = AddNumeric("Restitution:", 0, 1, 2, _Material.ForceRestitution);
			FrictionMU = AddNumeric("Friction (MU):", 0, 1000000, 2, _Material.PAFMU);
			FrictionCFM = AddNumeric("Friction (CFM):", 0, 1000000, 2, _Material.CFMMU);
			IRReflexion = AddNumeric("Infrared reflexion:", 0, 1, 2, _Material.InfraredReflexion);
			IRPassThrough = AddCheckBox("Infrared pass-through", _Material.IRPassThrough);
			IRNoise = AddNumeric("Infrared noise:", 0, 100, 0, _Material.IRNoise);
			USReflexion = AddNumeric("Ultrasound reflexion:", 0, 1, 2, _Material.UltrasoundReflexion);
			USPassThrough = AddCheckBox("Ultrasound pass-through", _Material.USPassThrough);
			USNoise = AddNumeric("Ultrasound noise:", 0, 100, 0, _Material.USNoise);
			LAZReflexion = AddNumeric("Laser reflexion:", 0, 1, 2, _Material.LazerReflexion);
			LAZPassThrough = AddCheckBox("Laser pass-through", _Material.LAZPassThrough);
			LAZNoise = AddNumeric("Laser noise:", 0, 100, 0, _Material.LAZNoise);
		}

		/// <summary>
		/// The subcategories offered are those of the category shown.
		/// </summary>
		private void Categories_TextChanged(object sender, EventArgs e)
		{
			SubCategories.Items.Clear();
			Category Cat = Statics.Materials.QueryCategory(Categories.Text);
			if (Cat != null)
			{
				foreach (Category c in Cat.SubCategories)
				{
					SubCategories.Items.Add(c.Name);
				}
			}
		}

		/// <summary>
		/// A new picture is loaded here, so that the list shows it; the material copies its file
		/// when it is saved.
		/// </summary>
		protected override void Apply()
		{
			_Material.Name = MaterialName.Text;
			_Material.Category = Categories.Text;
			_Material.SubCategory = SubCategories.Text;
			if (Picture.Text != _Material.ImagePath)
			{
				_Material.ImagePath = Picture.Text;
				_Material.Image = (Picture.Text != "") ? Image.FromFile(Belrivel.Static.Tools.ToFullPath(Picture.Text)) : null;
			}
			_Material.ForceRestitution = (float)Restitution.Value;
			_Material.PAFMU = (float)FrictionMU.Value;
			_Material.CFMMU = (float)FrictionCFM.Value;
			_Material.InfraredReflexion = (float)IRReflexion.Value;
			_Material.IRPassThrough = IRPassThrough.Checked;
			_Material.IRNoise = (int)IRNoise.Value;
			_Material.UltrasoundReflexion = (float)USReflexion.Value;
			_Material.USPassThrough = USPassThrough.Checked;
			_Material.USNoise = (int)USNoise.Value;
			_Material.LazerReflexion = (float)LAZReflexion.Value;
			_Material.LAZPassThrough = LAZPassThrough.Checked;
			_Material.LAZNoise = (int)LAZNoise.Value;
		}
	}
}
