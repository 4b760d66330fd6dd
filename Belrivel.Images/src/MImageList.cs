using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace Belrivel.Images 
{
	/// <summary>
	/// Base for the per-screen image lists. Each subclass keeps one static ImageList built on first
	/// use, and its index enum position n maps to the nth file in its array.
	/// </summary>
	public abstract class MImageList
	{
		protected static Bitmap LoadBitmap(Type assemblyType, string imageName, bool makeTransparent, Color TransparentColor)
		{
			Assembly ass = Assembly.GetAssembly(assemblyType);
			// Resource names are the default namespace plus the folder path, so "Images.Plus.bmp"
			// resolves to "Belrivel.Images.Images.Plus.bmp".
			Stream s = ass.GetManifestResourceStream("Belrivel.Images." + imageName);
			Bitmap bitmap = new Bitmap(s, true);
			if (makeTransparent)
			{
				// Pixels of the given colour become fully transparent before the bitmap reaches
				// the list.
				bitmap.MakeTransparent(TransparentColor);
			}
			// The stream is closed only after the bitmap has been built and made transparent; if
			// the constructor throws, it is left open.
			s.Close();
			return bitmap;
		}

		public static ImageList Construct(string[] files, bool bAutoadapt)
		{
			return MImageList.Construct(files, bAutoadapt, false);
		}

		/// <summary>
		/// bAutoadapt sizes the list from the first bitmap that loads; otherwise every image is
		/// scaled to 16x16. bDiableAutoTransparent keeps the bitmaps' own alpha (used by the PNG
		/// sets) instead of keying out Fuchsia.
		/// </summary>
		public static ImageList Construct(string[] files, bool bAutoadapt, bool bDiableAutoTransparent)
		{
			Type AssemblyType = typeof(MImageList);
			ImageList list = new ImageList();
			// 32-bit depth keeps the alpha channel of PNG images and of pixels keyed out by
			// MakeTransparent.
			list.ColorDepth = ColorDepth.Depth32Bit;
			if (!bAutoadapt)
			{
				list.ImageSize = new Size(16,16);
			}

			if (!bDiableAutoTransparent)
			{
				// Fuchsia is the key colour the BMP icons use for their background; it is also
				// passed to LoadBitmap as the colour to clear.
				list.TransparentColor = Color.Fuchsia;
			}

			int cpt = 0;
			foreach (string file in files)
			{
				try
				{
					Bitmap bitmap;
					if (bDiableAutoTransparent)
					{
						bitmap = LoadBitmap(AssemblyType, "Images." + file, false, list.TransparentColor);
					}
					else
					{
						bitmap = LoadBitmap(AssemblyType, "Images." + file, true , list.TransparentColor);
					}

					// ImageSize can only be set while the list is empty, so only the first loaded
					// bitmap sets it. With bAutoadapt off, cpt never increments, but the inner
					// check makes that harmless.
					if (cpt == 0)
					{
						// Every later image is scaled to this size, so a 45x45 first bitmap makes
						// all entries 45x45.
						if (bAutoadapt)
						{
							list.ImageSize = new Size(bitmap.Width, bitmap.Height);
							cpt++;
						}
					}

					list.Images.Add(bitmap);
				}
				catch (Exception exception)
				{
					// A missing or unreadable resource is reported and a blank image takes its
					// slot, so the images after it keep the enum indices.
					MessageBox.Show(file + "\n" + exception.ToString());
					list.Images.Add(new Bitmap(list.ImageSize.Width, list.ImageSize.Height));
				}
			}
			
			return list;
		}
	}


	/// <summary>
	/// The enum order must match the files array entry for entry; for example, index.light is slot
	/// 5, "sun16.bmp".
	/// </summary>
	public class MImageList_PHXboxlevel1 : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {create, primitive, rprimitive, properties, display, light, joint, arrowgreenright, googleearth, relation, add, del, _event, device, devicecrossgreen, plugin,
						   motor, gearbox, lastgear, reorder, misc, screen, screenred};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
					string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"NewElement16.bmp",
					"Primitives.bmp",
					"RPrimitives.bmp",
					"Properties16.bmp",
					"screen16.bmp",
					"sun16.bmp",
					"diagram16.bmp",
					"Arrow16GreenRight.bmp",
					"googleearth.bmp",
					"Relation16.bmp",
					"Plus.bmp",
					"Less.bmp",
					"Event16.bmp",
					"Device16.bmp",
					"DeviceGreen16.bmp",
					"Plugin16.bmp",
					"Motor16.bmp",
					"GearBox.bmp",
					"LastGear.bmp",
					"ReOrder16.bmp",
					"Content16.bmp",
					"Screen216.bmp",
					"Screen216_red.bmp"
				};
				// With bAutoadapt off, the list is forced to 16x16 whatever the source bitmap
				// sizes are.
				imageList = MImageList.Construct(files, false);
			}
			return imageList;
		}
	}

	public class MImageList_PHXDevices3216 : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {beforegearbox, aftergearbox};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"BeforeGearBox32.bmp",
					"AfterGearBox32.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}


	/// <summary>
	/// Properties16, NewElement16 and CrossBlack16 also appear in other sets, and each set loads
	/// its own copy.
	/// </summary>
	public class MImageList_SolurionTreeExplorer : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {openfolder, closefolder, project, phxform, documentgeom, properties, openfoldergrey, closefoldergrey, openproject, delete, openfile, newelement,
			element, badfile, configuration, newfolder, phxdocumentfolder, worlddocumentfolder, configurationdocumentfolder};
		
		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"FolderOpen16.bmp",
					"FolderClose16.bmp",
					"Project16.bmp",
					"Form116.bmp",
					"DocumentGeom16.bmp",
					"Properties16.bmp",
					"FolderOpenGrey16.bmp",
					"FolderCloseGrey16.bmp",
					"ProjectOpen16.bmp",
					"CrossBlack16.bmp",
					"OpenFile16.bmp",
					"NewElement16.bmp",
					"Element16.bmp",
					"BadFile16.bmp",
					"Configuration.bmp",
					"NewFolder16.bmp",
					"DocumentPHX.bmp",
					"DocumentWORLD.bmp",
					"DocumentCONFIGURATION.bmp"
				};
				imageList = MImageList.Construct(files, false);
			}
			return imageList;
		}
	}
	public class MImageList_LinkForm : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {link};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"link.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}
	/// <summary>
	/// automatic = 0 makes automatic an alias of box, so both select "boite.bmp". The list holds
	/// only four images.
	/// </summary>
	public class MImageList_Inertia : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {box, capsule, cylinder, sphere, automatic = 0}

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"boite.bmp",
					"capsule.bmp",
					"cylinder.bmp",
					"sphere.bmp"

				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}


	/// <summary>
	/// Images are sized from the first file, "boite45.bmp", so every entry shares its dimensions.
	/// </summary>
	public class MImageList_SupportedEntities : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {box, capsule, cylinder, sphere, pyramid, tube, phx, body, jointball, jointhinge, jointhinge2, jointslider, jointfixed, ray, teapot, 
		                   jointuniversal, zone, viewpoint, ramp, cone, heightfield, rectangle2D};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"boite45.bmp",
					"capsule45.bmp",
					"cylinder45.bmp",
					"sphere45.bmp",
					"pyramid45.bmp",
					"tube45.bmp",
					"Phx45.bmp",
					"link45.bmp",
					"join-ball45.bmp",
					"join-hinge45.bmp",
					"join-hinge245.bmp",
					"join-slider45.bmp",
					"join-fixed45.bmp",
					"axis45.bmp",
					"teapot45.bmp",
					"join-universal45.bmp",
					"Zone45.bmp",
					"Viewpoint45.bmp",
					"ramp45.bmp",
					"Cone45.bmp",
					"HeightField45.bmp",
					"rectangle2D45.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}


	/// <summary>
	/// Transparency keying is off, so these PNGs rely on their own alpha channel.
	/// </summary>
	public class MImageList_SupportedEntities32 : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {box, rbox, sphere, rsphere, ray, cylinder, rcylinder, capsule, rcapsule, rplane, rmesh, rlight, rviewpoint, heightfield};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"box_32.png",
					"box_32_red.png",
					"circle_32.png",
					"circle_32_red.png",
					"radius_32.png",
					"cylinder_32.png",
					"cylinder_32_red.png",
					"capsule_32.png",
					"capsule_32_red.png",
					"rPlane_32_red.png",
					"rmesh_32.png",
					"light_32.png",
					"ViewPoint_32.png",
					"heighfield_32.png"
				};
				imageList = MImageList.Construct(files, true, true);
			}
			return imageList;
		}
	}

	/// <summary>
	/// entityrigidbody maps to "Body_16.png" and coredevice to "event_16.png"; the enum name and
	/// file name differ, but the position decides which image is used.
	/// </summary>
	public class MImageList_SupportedEntities16 : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {entitymesh, entitynative, entityphx, entityrigidbody, entityjoint, box, sphere, ray, cylinder, capsule, boxred, spherered, rayred, cylinderred, capsulered1, planered, 
						   mesh, rmesh, zone, viewpoint, light, tube, ramp, pyramid, cone, heightfield, heightfieldred, ball, hinge, hinge2, universal, _fixed, slider, phx, coredevice, rectangle2D};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"EntityMesh.bmp",
					"EntityNative.bmp",
					"EntityPhx.bmp",
					"Body_16.png",
					"EntityJoint.bmp",
					"box_16.png",
					"circle_16.png",
					"radius_16.png",
					"cylinder_16.png",
					"capsule_16.png",
					"box_16_red.png",
					"circle_16_red.png",
					"radius_16_red.png",
					"cylinder_16_red.png",
					"capsule_16_red.png",
					"rPlane_16_red.png",
					"pmesh_16.png",
					"rmesh_16.png",
					"zone_16.png",
					"ViewPoint_16.png",
					"light_16.png",
					"Tube_16.png",	
					"Ramp_16.png",
					"pyramide_16.png",
					"cone_16.png",
					"heighfield_16.png",
					"heighfield_16_red.png",
					"ball_16.png",
					"hinge_16.png",
					"hinge2_16.png",
					"universal_16.png",
					"fixed_16.png",
					"slider_16.png",
					"phx_16.png",
					"event_16.png",
					"rectangle2D_16.png"
				};
				imageList = MImageList.Construct(files, true, true);
			}
			return imageList;
		}
	}


	/// <summary>
	/// Unlike MImageList_Inertia, automatic here is its own fifth entry, "Auto25.bmp".
	/// </summary>
	public class MImageList_SupportedInertia : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {box, capsule, cylinder, sphere, automatic};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"boite25.bmp",
					"capsule25.bmp",
					"cylinder25.bmp",
					"sphere25.bmp",
					"Auto25.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}

	/// <summary>
	/// Fifty entries. Inserting one in the middle of the array without the same insertion in the
	/// enum shifts every later icon.
	/// </summary>
	public class MImageList_IHM : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {newproject, newfile, openproject, closeproject, save, saveall, copy, cut, paste, undo, redo, _delete, newfolder, opendocument,
		properties, properties2, crossgreen, crossgreenrectblue, openfolder, runsimulation, matrixidentity, matrixrotationidentity, tools, arrangeicons, arrangebigicons,
		arrangesmallicons, geomparent, geomchilds, samelength, samewidth, sameheight, samesize, refresh, autorb, alignhorz, alignvert, link, unlink, togglelink, samex, samey, 
		samez, samexyz, samespacing, helpindex, helptoc, helpsearch, clearall, post, scale};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"NewProject16.bmp",
					"NewFile16_2.bmp",
					"ProjectOpen16.bmp",
					"CloseProject16.bmp",
					"Save16.bmp",
					"SaveAll16.bmp",
					"Copy16.bmp",
					"Cut16.bmp",
					"Paste16.bmp",
					"Undo16.bmp",
					"Redo16.bmp",
					"CrossBlack16.bmp",
					"NewFolder16.bmp",
					"OpenDocument16.bmp",
					"Properties16.bmp",
					"Properties216.bmp",
					"crossGreen16.bmp",
					"crossGreenRectBlue16.bmp",
					"FolderOpen216.bmp",
					"Arrow16GreenRightSimple.bmp",
					"MatrixIdentity.bmp",
					"MatrixRotationIdentity.bmp",
					"Tools16.bmp",
					"ArrangeIcons.bmp",
					"ArrangeBigIcons.bmp",
					"ArrangeSmallIcons.bmp",
					"GeomParent.bmp",
					"GeomChilds.bmp",
					"SameLength.bmp",
					"SameWidth.bmp",
					"SameHeight.bmp",
					"SameSize.bmp",
					"Refresh16.bmp",
					"AutoRB.bmp",
					"AlignHorz.bmp",
					"AlignVert.bmp",
					"Link.bmp",
					"Unlink.bmp",
					"ToggleLink.bmp",
					"SameX.bmp",
					"SameY.bmp",
					"SameZ.bmp",
					"SameXYZ.bmp",
					"SameSpacing.bmp",
					"HelpIndex.bmp",
					"HelpToc.bmp",
					"HelpSearch.bmp",
					"ClearAll16.bmp",
					"post16.bmp",
					"Scale16.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}

	/// <summary>
	/// runsimulation reuses the arrow bitmap that MImageList_IHM also loads, in a separate list.
	/// </summary>
	public class MImageList_EXEC : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {runsimulation, pausesimulation, stepsimulation, displaycontactpoint, cursor, picture, cd, cdpause, cdstop};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"Arrow16GreenRightSimple.bmp",
					"Pause.bmp",
					"StepInto.bmp",
					"DisplayContactPoint.bmp",
					"Select16.bmp",
					"Picture16.bmp",
					"CD16.bmp",
					"CDPause16.bmp",
					"CDStop16.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}

	public class MImageList_LOGO : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {logo};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"xkodelogo2.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}

	public class MImageList_ModifyRender : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {crossgreen};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"crossGreen16.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}

	/// <summary>
	/// The enum names describe the views; the image actually shown is whichever file sits at the
	/// same position.
	/// </summary>
	public class MImageList_PHXView : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {one, twoh, twov, four, move, rotate, select, moverelative, moveabsolute};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"Border1_16.bmp",
					"Border2h_16.bmp",
					"Border2v_16.bmp",
					"Border4_16.bmp",
					"Move16.bmp",
					"Rotate16.bmp",
					"Select16.bmp",
					"Relative16.bmp",
					"Absolute16.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}




	/// <summary>
	/// Sized from "axisred3232.bmp"; every later axis image is scaled to match it.
	/// </summary>
	public class MImageList_Axis32 : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {hred, vgreen, blue, ball, _fixed};
		
		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"axisred3232.bmp",
					"axisgreen3232.bmp",
					"axisblue3232.bmp",
					"axisball3232.bmp",
					"axisfixed3232.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}


	/// <summary>
	/// The order here differs from the joint order in MImageList_SupportedEntities, so indices from
	/// one enum must not be used with the other list.
	/// </summary>
	public class MImageList_JointExplain64 : MImageList
	{
		/* Ajoutez les éléments les uns à la suite des autres dans cet ordre */
		public enum index {hinge, hinge2, slider, ball, _fixed, universal};

		private static ImageList imageList;
		public static ImageList GetImageList()
		{
			if (imageList == null)
			{
				string[] files = new string[]{
					/* Ajoutez les éléments les uns à la suite des autres dans cet ordre et en raport avec l'énumération index*/
					"join-hingeexplain64.bmp",
					"join-hinge2explain64.bmp",
					"join-sliderexplain64.bmp",
					"join-ballexplain64.bmp",
					"join-fixedexplain64.bmp",
					"join-universalexplain64.bmp"
				};
				imageList = MImageList.Construct(files, true);
			}
			return imageList;
		}
	}						   
}
