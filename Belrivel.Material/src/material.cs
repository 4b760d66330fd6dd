/*
 * Material holds one material's physics coefficients, per-sensor reflexion, pass-through and noise
 * values, category labels and an optional preview image. The constructor sets defaults, and
 * Serialize copies every field to or from a Hashtable under fixed keys. Save ties these together:
 * if ImagePath changed, it copies the image into the pictures folder, makes the path relative to
 * the version folder, serializes into a fresh table and writes it as XML named after the Guid.
 * Dispose releases the image and raises EventOnDisposing. The Image property disposes whatever
 * image it replaces.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

namespace Belrivel.Material
{
	public class Material
	{
		/// <summary>
		/// Raised by Dispose with null event arguments, after the image has already been released.
		/// </summary>
		public event EventHandler EventOnDisposing;

		#region private fields
		private float _ForceRestitution;
		private float _PAFMU;
		private float _CFMMU;

		private float _InfraredReflexion;
		private float _UltrasoundReflexion;
		private float _LazerReflexion;
		
		// we store as Image instance so that we can make preview
		private Image	_Image;	

		private string	_Category;
		private string _SubCategory;
		private string _ImagePath;
		private string	_MaterialPath;
		private string	_Name;
		private string	_Guid;

		private bool	_IRPassThrough;
		private bool	_USPassThrough;
		private bool  _LAZPassThrough;

		private int 	_IRNoise;
		private int 	_USNoise;
		private int   _LAZNoise;

		/// <summary>
		/// Set only by the ImagePath setter when the path really changes. Save clears it, so the
		/// copy step runs once per change.
		/// </summary>
		private bool ImageModified;
		#endregion

		#region constructor
		public Material()
		{
			ImageModified = false;
			// Guid names both the saved XML file and the prefix of the copied image, so set it
			// before calling Save.
			_Guid = System.Guid.Empty.ToString();
			_ForceRestitution = 0.3f;
			_PAFMU = 0.5f;
			_CFMMU = 50.0f;

			_InfraredReflexion = 1.0f;
			_UltrasoundReflexion = 1.0f;
			_LazerReflexion = 1.0f;

			_Image = null;

			_Category = Statics.EmptyCategoryName;
			_SubCategory = Statics.EmptySubCategoryName;
			// Save also writes pictures into the "pictures" subfolder of this folder.
			_MaterialPath = Belrivel.Static.Folders.VersionFolder + @"\Material";
			_Name = "";
			_ImagePath = "";
			_IRPassThrough = false;
			_USPassThrough = false;
			_LAZPassThrough = false;
			_IRNoise = 0;
			_USNoise = 0;
			_LAZNoise = 0;
		}
		#endregion

		#region public members
		/// <summary>
		/// The image is disposed and nulled before the event fires, so handlers see Image as null.
		/// </summary>
		public void Dispose()
		{
			if (_Image != null)
			{
				_Image.Dispose();
			}
			_Image = null;

			// fire event
			if (EventOnDisposing != null)
			{
				EventOnDisposing(this, null);
			}
		}

		/// <summary>
		/// Returns true once the XML file is written. Any exception, from the copy or the write, is
		/// shown in a message box and gives false without being rethrown.
		/// </summary>
		public bool Save()
		{
			bool res = false;

			try
			{
				// was image changed ????
				if (ImageModified == true)
				{
					string MatFolder = _MaterialPath + @"\pictures";
					// not an empty path ???
					if ((_ImagePath != "") && 
						(ImageModified == true) &&
						(Belrivel.Static.Tools.ToFullPath(_ImagePath).ToLower().StartsWith(MatFolder.ToLower()) == false))
					{

						// Copying happens only for a non-empty path whose full form does not
						// already lie under the pictures folder, compared case-insensitively, so
						// an image already stored there is not copied again. Example: Guid "g" and
						// ImagePath "C:\x\wood.png" copy to MatFolder + "\g_wood.png", overwriting
						// any existing file.
						string imageFileName = _Guid + "_" + System.IO.Path.GetFileName(_ImagePath);
						System.IO.File.Copy(Belrivel.Static.Tools.ToFullPath(_ImagePath), MatFolder + @"\" + imageFileName, true);
						// Assigning the field directly, rather than the property, keeps
						// ImageModified from being raised again.
						_ImagePath = MatFolder + @"\" + imageFileName;
					}
					// Cleared even when no copy was needed, for example for an empty path or one
					// already inside the pictures folder.
					ImageModified = false;
				}

				// and make filepath relative
				// based on the version folder so that we can share our mats over the network
				_ImagePath = Belrivel.Static.Tools.FullPathToVersionRelative(_ImagePath);

				// write xml file
				Hashtable hash = new Hashtable();
				// The relative path is what gets written, and the field itself stays relative
				// after Save returns.
				Serialize(hash, true);

				Belrivel.XML.XML.SaveInFile(hash, MaterialFileFullPath, Statics.MaterialDocumentType);

				res = true;
			}
			catch (System.Exception exc)
			{
				MessageBox.Show("Unable to save material cause:\n" + exc.Message, "Material Editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}

			return res;
		}

		/// <summary>
		/// When writing, Hashtable.Add throws if a key already exists, so pass an empty table. When
		/// reading, absent keys leave current values untouched. The casts unbox, so a stored value
		/// of another type, such as a double under "pafMU", throws InvalidCastException.
		/// </summary>
		public void Serialize(Hashtable hash, bool bWrite)
		{
			if (bWrite == true)
			{
				// writing to hash table
				hash.Add("typeof", "material");
				hash.Add("ForceRestitution", _ForceRestitution);
				hash.Add("pafMU", _PAFMU);
				hash.Add("cfmMU", _CFMMU);
				
				hash.Add("InfraredReflexion", _InfraredReflexion);
				hash.Add("UltrasoundReflexion", _UltrasoundReflexion);
				// Key spellings differ from field names ("LaserReflexion", "IRPassthrough" against
				// "LAZPassThrough"). Both branches must use identical strings, because Hashtable
				// keys are case-sensitive.
				hash.Add("LaserReflexion", _LazerReflexion);
				
				hash.Add("Category", _Category);
				hash.Add("SubCategory", _SubCategory);
				hash.Add("ImagePath", _ImagePath);
				hash.Add("Name", _Name);
				hash.Add("Guid", _Guid);

				hash.Add("IRPassthrough", _IRPassThrough);
				hash.Add("USPassthrough", _USPassThrough);
				hash.Add("LAZPassThrough", _LAZPassThrough);

				hash.Add("IRNoise", _IRNoise);
				hash.Add("USNoise", _USNoise);
				hash.Add("LAZNoise", _LAZNoise);
			}
			else
			{
				// reading from hash table
				if (hash.Contains("ForceRestitution") == true) _ForceRestitution = (float) hash["ForceRestitution"];
				if (hash.Contains("pafMU") == true) _PAFMU = (float) hash["pafMU"];
				if (hash.Contains("cfmMU") == true) _CFMMU= (float) hash["cfmMU"];
				
				if (hash.Contains("InfraredReflexion") == true) _InfraredReflexion = (float) hash["InfraredReflexion"];
				if (hash.Contains("UltrasoundReflexion") == true) _UltrasoundReflexion = (float) hash["UltrasoundReflexion"];
				if (hash.Contains("LaserReflexion") == true) _LazerReflexion= (float) hash["LaserReflexion"];

				// Using "as" yields null instead of throwing when a stored value is not a string.
				if (hash.Contains("Category") == true) _Category = hash["Category"] as string;
				if (hash.Contains("SubCategory") == true) _SubCategory= hash["SubCategory"] as string;
				if (hash.Contains("ImagePath") == true) _ImagePath = hash["ImagePath"] as string;
				if (hash.Contains("Name") == true) _Name = hash["Name"] as string;
				if (hash.Contains("Guid") == true) _Guid = hash["Guid"] as string;

				if (hash.Contains("IRPassthrough") == true) _IRPassThrough= (bool) hash["IRPassthrough"];
				if (hash.Contains("USPassthrough") == true) _USPassThrough= (bool) hash["USPassthrough"];
				if (hash.Contains("LAZPassThrough") == true) _LAZPassThrough= (bool) hash["LAZPassThrough"];
				
				if (hash.Contains("IRNoise") == true) _IRNoise = (int) hash["IRNoise"];
				if (hash.Contains("USNoise") == true) _USNoise = (int) hash["USNoise"];
				if (hash.Contains("LAZNoise") == true) _LAZNoise = (int) hash["LAZNoise"];

				// just to be on the safe side, since other apps can cook the files,
				// make sure category and subcategories are not empty strings
				_Name = Belrivel.Static.Tools.NormalizeString(_Name);
				_Category = Belrivel.Static.Tools.NormalizeString(_Category);
				_SubCategory = Belrivel.Static.Tools.NormalizeString(_SubCategory);
			}
		}
		#endregion

		#region public properties
		public string Guid
		{
			get
			{
				return _Guid;
			}
			set
			{
				_Guid = value;
			}
		}

		public string Name
		{
			get
			{
				return _Name;
			}
			set
			{
				_Name = value;
			}
		}

		public string ImagePath
		{
			get
			{
				return _ImagePath;
			}
			set
			{
				// search if it was changed
				if (_ImagePath != value)
				{
					// notifying
					_ImagePath = value;
					// Assigning the same path again leaves the flag alone, so Save does not copy
					// the image.
					ImageModified = true;
				}
			}
		}

		public string MaterialFileFullPath
		{
			get
			{
				// Example: with _MaterialPath "V\Material" and Guid "abc", the result is
				// "V\Material\abc.mat.xml".
				return _MaterialPath + @"\" + _Guid + ".mat.xml";
			}
		}

		public string SubCategory
		{
			get
			{
				return _SubCategory;
			}
			set
			{
				_SubCategory = value;
			}
		}

		public string Category
		{
			get
			{
				return _Category;
			}
			set
			{
				_Category = value;
			}
		}
		
		public float ForceRestitution
		{
			get
			{
				return _ForceRestitution;
			}
			set
			{
				_ForceRestitution = value;
			}
		}

		public float PAFMU
		{
			get
			{
				return _PAFMU;
			}
			set
			{
				_PAFMU = value;
			}
		}

		public float CFMMU
		{
			get
			{
				return _CFMMU;
			}
			set
			{
				_CFMMU = value;
			}
		}

		public float InfraredReflexion
		{
			get
			{
				return _InfraredReflexion;
			}
			set
			{
				_InfraredReflexion = value;
			}
		}

		public float UltrasoundReflexion
		{
			get
			{
				return _UltrasoundReflexion;
			}
			set
			{
				_UltrasoundReflexion = value;
			}
		}
	
		public float LazerReflexion
		{
			get
			{
				return _LazerReflexion;
			}
			set
			{
				_LazerReflexion = value;
			}
		}

		public bool IRPassThrough
		{
			get
			{
				return _IRPassThrough;
			}
			set
			{
				_IRPassThrough = value;
			}
		}

		public bool USPassThrough
		{
			get
			{
				return _USPassThrough;
			}
			set
			{
				_USPassThrough = value;
			}
		}
		
		public bool LAZPassThrough
		{
			get
			{
				return _LAZPassThrough;
			}
			set
			{
				_LAZPassThrough = value;
			}
		}
		
		
		public int IRNoise
		{
			get
			{
				return _IRNoise;
			}
			set
			{
				_IRNoise = value;
			}
		
		}


		public int USNoise
		{
			get
			{
				return _USNoise;
			}
			set
			{
				_USNoise = value;
			}
		
		}
		public int LAZNoise
		{
			get
			{
				return _LAZNoise;
			}
			set
			{
				_LAZNoise = value;
			}
		
		}
		public System.Drawing.Image Image
		{
			get
			{
				return _Image;
			}
			set
			{
				// integrity check
				// did it really change ???
				if (_Image != value)
				{
					// dispose
					if (_Image != null)
					{
						_Image.Dispose();
					}
					_Image = value;
				}
			}
		}
		#endregion
	}
}
