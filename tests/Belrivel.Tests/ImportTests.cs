using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Belrivel.IHM;
using Xunit;

namespace Belrivel.Tests
{
	/// <summary>
	/// File > Import of a Webots world, through the importer and the modeler that the studio loads.
	/// </summary>
	[Collection("Studio")]
	public class ImportTests
	{
		readonly Studio S = Studio.Instance;
		readonly ArrayList FileTypes = new ArrayList();

		/// <summary>
		/// Opens a project in a folder of its own, then imports the file written there with that text,
		/// answering the file dialog and the importer's settings with OK; returns the folder.
		/// </summary>
		string Import(string Name, string Text)
		{
			string Folder = Path.Combine(S.Root, "import" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			string Project = Path.Combine(Folder, "project.mdsp");
			new Belrivel.Project.Project(null).SaveProjectAs(Project);
			File.WriteAllText(Path.Combine(Folder, Name), Text);
			S.Do(() =>
			{
				S.Call("OpenProject", Project);
				S.WhenDialog(d =>
				{
					foreach (ComboBox c in Studio.Find<ComboBox>(d))
					{
						if (c.DropDownStyle == ComboBoxStyle.DropDown)
							c.Text = Path.Combine(Folder, Name);
						foreach (object i in c.Items)
							FileTypes.Add(i.ToString());
					}
					S.WhenDialog(Settings => ((Button)Settings.AcceptButton).PerformClick());
					((Button)d.AcceptButton).PerformClick();
				});
			});
			S.Command("CommandImport");
			return Folder;
		}

		/// <summary>
		/// The first entity whose value under that key ("Name", "Class") is Value.
		/// </summary>
		static Hashtable Find(ArrayList Entities, string Key, string Value)
		{
			foreach (Hashtable e in Entities)
			{
				if ((string)e[Key] == Value)
					return e;
			}
			return null;
		}

		static float[] Translation(Hashtable Entity)
		{
			ArrayList m = (ArrayList)Entity["Matrix"];
			return new[] { (float)Math.Round((float)m[12], 4), (float)Math.Round((float)m[13], 4), (float)Math.Round((float)m[14], 4) };
		}

		static float[] Floats(object List)
		{
			return (float[])((ArrayList)List).ToArray(typeof(float));
		}

		const string World = @"#VRML_SIM V5.0 utf8
WorldInfo {
  info [
    ""Two solids, a light and a servo""
  ]
}
PointLight {
  attenuation 0 0 1
  location 0 2 0
  radius 10
}
DEF BLOCK Solid {
  translation 1 0.5 0
  children [
    Shape {
      appearance Appearance {
        material Material {
          ambientIntensity 0.5
          diffuseColor 1 0 0
        }
      }
      geometry Box {
        size 0.2 0.4 0.6
      }
    }
    Transform {
      translation 0 0.3 0
      children [
        Shape {
          geometry Sphere {
            radius 0.05
          }
        }
      ]
    }
  ]
  boundingObject Box {
    size 0.2 0.4 0.6
  }
}
Solid {
  translation -1 0 0
  rotation 0 1 0 1.5708
  children [
    Servo {
      translation 0 0.25 0
      children [
        Shape {
          geometry Sphere {
            radius 0.1
          }
        }
      ]
      boundingObject Sphere {
        radius 0.1
      }
    }
  ]
  boundingObject Cylinder {
    height 0.5
    radius 0.05
  }
}
";

		[Fact]
		public void ImportBuildsAndSavesADocumentOfBodiesShapesLightAndHingeWhereTheFilePlacesThem()
		{
			string Folder = Import("arena.wbt", World);
			Assert.Contains("Webot files (*.WBT)", FileTypes.ToArray());

			string Saved = Path.Combine(Folder, "arena.mphx");
			Assert.Equal(Saved, Documents.ActiveDocument.FileName);
			Assert.Equal("Import succeeded", S.Get<StatusStrip>("statusStripStatus").Items[0].Text);
			ArrayList Entities = (ArrayList)Belrivel.XML.XML.ReadFromFile(Saved, "PHXDocument")["phx"];
			ArrayList Classes = new ArrayList();
			foreach (Hashtable e in Entities)
				Classes.Add(e["Class"]);
			Classes.Sort();
			Assert.Equal(new[] { "body", "body", "body", "box", "cylinder", "hinge", "rlight", "rsphere", "sphere" }, Classes.ToArray());

			// The block: one physics box with the render box's red and half of it as ambient, its body
			// at its place, and the small sphere hung under the box at its offset.
			Hashtable Box = Find(Entities, "Class", "box");
			Assert.Equal(new[] { 1f, 0.5f, 0f }, Translation(Box));
			Assert.Equal(new[] { 0.2f, 0.4f, 0.6f }, Floats(Box["Scale"]));
			ArrayList Material = (ArrayList)((Hashtable)Box["Shape"])["Material"];
			Assert.Equal(new object[] { System.Drawing.Color.FromArgb(127, 0, 0).ToArgb(), System.Drawing.Color.Red.ToArgb() }, new[] { Material[0], Material[1] });
			Assert.Equal(new[] { 1f, 0.5f, 0f }, Translation(Find(Entities, "Name", (string)Box["Body"])));
			Hashtable Small = Find(Entities, "Class", "rsphere");
			Assert.Equal(Box["Name"], Small["Parent"]);
			Assert.Equal(new[] { 0f, 0.3f, 0f }, Translation(Small));

			// The turned solid: its cylinder, and the servo's sphere moved by the servo's translation;
			// the servo's hinge stands where the servo is attached.
			Assert.Equal(new[] { -1f, 0f, 0f }, Translation(Find(Entities, "Class", "cylinder")));
			Assert.Equal(new[] { 0.1f, 0.1f, 0.5f }, Floats(Find(Entities, "Class", "cylinder")["Scale"]));
			Assert.Equal(new[] { -1f, 0.25f, 0f }, Translation(Find(Entities, "Class", "sphere")));
			Assert.Equal(new[] { -1f, 0f, 0f }, Translation(Find(Entities, "Class", "hinge")));

			// The light at its location, with the file's attenuation and radius.
			Hashtable Light = Find(Entities, "Class", "rlight");
			Assert.Equal(new[] { 0f, 2f, 0f }, Translation(Light));
			float[] l = Floats(Light["Light"]);
			Assert.Equal(new[] { 0f, 0f, 1f, 10f }, new[] { l[1], l[2], l[3], l[7] });
		}

		[Fact]
		public void AFileThatDoesNotParseLeavesNoDocument()
		{
			int Before = Documents.DocumentsAssociations.Count;
			string Folder = Import("broken.wbt", "Solid {\n  translation 1 0 0\n");
			Assert.False(File.Exists(Path.Combine(Folder, "broken.mphx")));
			Assert.Equal(Before, Documents.DocumentsAssociations.Count);
		}
	}
}
