using System;
using System.Collections;
using Belrivel.Static;

namespace Belrivel.Material
{
	/// <summary>
	/// All materials loaded from the version folder's Material directory, plus the category tree
	/// built from them.
	/// </summary>
	public class Materials
	{
		#region Constructors
		public Materials()
		{
			_Materials = new ArrayList();
			_Categories = new ArrayList();

			// always add the empty category
			Category COpenNiteEmpty = new Category(Statics.EmptyCategoryName);
			// The "(none)" category always exists with its "(none)" subcategory, even when the
			// folder is missing or empty.
			_Categories.Add(COpenNiteEmpty);
			COpenNiteEmpty.SubCategories.Add(new Category(Statics.EmptySubCategoryName));
			
			// fill with current folder
			string MaterialFolder = Folders.VersionFolder + @"\Material";
			if (System.IO.Directory.Exists(MaterialFolder) == true)
			{
				string[] MaterialFiles = System.IO.Directory.GetFiles(MaterialFolder, "*.mat.xml");
				foreach (string file in MaterialFiles)
				{
					// A file that throws here stops the whole load; only image loading errors are
					// ignored.
					Hashtable hashMaterial = Belrivel.XML.XML.ReadFromFile(file, Statics.MaterialDocumentType);
					Material newMaterial = new Material();
					newMaterial.Serialize(hashMaterial, false);
					try
					{
						// the path is saved relative to the version folder
						string imgPath = Tools.ToFullPath(newMaterial.ImagePath);
						if (imgPath != "")
						{
							newMaterial.Image = System.Drawing.Image.FromFile(imgPath);
						}
					}
					catch (System.Exception)
					{
						// nothing if we don't get the image
					}
					AddMaterial(newMaterial);
				}
			}
		} 
		#endregion

		#region Public Utils
		/// <summary>
		/// True only when both the material's category and its subcategory are already in the tree.
		/// </summary>
		public bool QueryCategory(Material m)
		{
			bool res = false;

			Category catParent = QueryCategory(m.Category);

			// found ?
			if ((catParent != null) && (catParent.Query(m.SubCategory) != null))
			{
				res = true;
			}

			return res;
		}

		public Category QueryCategory(string Name)
		{
			Category res = null;

			// browse all categories
			foreach(Category c in _Categories)
			{
				// match ???
				if (c.Name == Name)
				{
					res = c;
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Names need not be unique; the first match in load order wins.
		/// </summary>
		public Material QueryMaterial(string Name)
		{
			Material res = null;

			// browse all material
			foreach(Material m in _Materials)
			{
				// match ???
				if (m.Name == Name)
				{
					res = m;
					break;
				}
			}

			return res;
		}

		public Material QueryMaterialByGuid(string Guid)
		{
			Material res = null;

			// browse all material
			foreach(Material m in _Materials)
			{
				// match ???
				if (m.Guid == Guid)
				{
					res = m;
					break;
				}
			}

			return res;
		}
		#endregion

		#region Public Properties
		public ArrayList Categories
		{
			get
			{
				return _Categories;
			}
		}

		public ArrayList MaterialsArray
		{
			get
			{
				return _Materials;
			}
		} 
		#endregion

		#region Public Adders/Removers
		public void RemoveMaterial(Material m)
		{
			// found
			if (_Materials.Contains(m) == true)
			{
				// dispose
				m.Dispose();
				// remove
				_Materials.Remove(m);
			}
		}

		/// <summary>
		/// The category tree grows with each material but is never pruned on removal.
		/// </summary>
		public void AddMaterial(Material m)
		{
			// detect sub/category
			AddMaterialCategory(m);
			// add
			_Materials.Add(m);
		}

		public void AddMaterialCategory(Material m)
		{
			// detects if category exists, if not, creates it
			Category cat = QueryCategory(m.Category);
			// not found ???
			if (cat == null)
			{
				// create category
				cat = new Category(m.Category);
				_Categories.Add(cat);
				// add the empty sub category if the material has another one
				if (m.SubCategory != Statics.EmptySubCategoryName)
				{
					cat.SubCategories.Add(new Category(Statics.EmptySubCategoryName));
				}
			}

			// search the category in already the category list
			if (cat.Query(m.SubCategory) == null)
			{
				Category cSub = new Category(m.SubCategory);
				cat.SubCategories.Add(cSub);
			}
		} 
		#endregion

		#region Private Attributes
		ArrayList _Materials;
		ArrayList _Categories; 
		#endregion
	}
}
