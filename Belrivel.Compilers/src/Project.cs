using System.Collections;
using System.IO;

namespace Belrivel.Compilers
{
	/// <summary>
	/// What a generated project builds.
	/// </summary>
	public enum ProjectTypes
	{
		Console,
		ConsoleCLR,
		MFC,
		ConsoleCS,
		FormsCS
	}

	/// <summary>
	/// The processor that an assembly reference is built for; AnyCPU assemblies are MSIL.
	/// </summary>
	public enum Processors
	{
		AnyCPU
	}

	/// <summary>
	/// One build configuration of a project: its include and library folders and the libraries
	/// that it links.
	/// </summary>
	public class Configuration
	{
		public enum ConfigurationTypes
		{
			Release,
			Debug
		}

		public readonly ConfigurationTypes Type;
		public readonly ArrayList IncludeDirectories = new ArrayList();
		public readonly ArrayList LibsDirectories = new ArrayList();
		public readonly ArrayList LibrariesReferences = new ArrayList();

		public Configuration(ConfigurationTypes Type)
		{
			this.Type = Type;
		}

		public string Name
		{
			get { return Type.ToString(); }
		}

		public bool IsDebug
		{
			get { return Type == ConfigurationTypes.Debug; }
		}
	}

	/// <summary>
	/// A template file that the project's Generate copies into its folder under a relative name
	/// (which may hold a subfolder, such as "res\x.ico"). An existing file is replaced only when
	/// Overwrite is set, as File.Copy does.
	/// </summary>
	public class FilesToCopy
	{
		readonly Project Project;
		readonly string Source;
		readonly string Destination;
		readonly bool Overwrite;

		public FilesToCopy(Project Project, string Source, string Destination) : this(Project, Source, Destination, false)
		{
		}

		public FilesToCopy(Project Project, string Source, string Destination, bool Overwrite)
		{
			this.Project = Project;
			this.Source = Source;
			this.Destination = Destination;
			this.Overwrite = Overwrite;
		}

		internal void Copy()
		{
			string Target = Path.Combine(Project.Location, Destination.Replace('\\', Path.DirectorySeparatorChar));
			Directory.CreateDirectory(Path.GetDirectoryName(Target));
			File.Copy(Source, Target, Overwrite);
		}
	}

	/// <summary>
	/// A file that the project lists, relative to its folder; the one UsedForPrecompiedHeaders
	/// builds the precompiled header.
	/// </summary>
	public class FileReference
	{
		public readonly string RelativePath;
		public bool UsedForPrecompiedHeaders = false;

		public FileReference(Project Project, string RelativePath)
		{
			this.RelativePath = RelativePath;
		}
	}

	/// <summary>
	/// An assembly that a .Net project references, found at Path.
	/// </summary>
	public class AssemblyReference
	{
		public readonly string Path;
		public readonly string Name;
		public readonly string Version;

		public AssemblyReference(string Path, string Name, string Version, Processors Processor)
		{
			this.Path = Path;
			this.Name = Name;
			this.Version = Version;
		}

		public string FullName
		{
			get { return Name + ", Version=" + Version + ", processorArchitecture=MSIL"; }
		}
	}

	/// <summary>
	/// A project named Name in the folder Location. Generate copies its template files there,
	/// then writes its project file in its tool's format.
	/// </summary>
	public abstract class Project
	{
		public readonly string Location;
		public readonly string Name;
		public readonly ProjectTypes Type;
		public readonly ArrayList Configurations = new ArrayList();
		public readonly ArrayList FilesToCopy = new ArrayList();
		public readonly ArrayList SourceFilesReferences = new ArrayList();
		public readonly ArrayList References = new ArrayList();
		public readonly ArrayList AssembliesSearchPath = new ArrayList();

		protected Project(string Location, string Name, ProjectTypes Type)
		{
			this.Location = Location;
			this.Name = Name;
			this.Type = Type;
		}

		/// <summary>
		/// The project file's name, in Location.
		/// </summary>
		public abstract string FileName { get; }

		/// <summary>
		/// A new configuration, which the project lists once it is added to Configurations.
		/// </summary>
		public Configuration CreateConfiguration(Configuration.ConfigurationTypes Type)
		{
			return new Configuration(Type);
		}

		/// <summary>
		/// The listed configuration of that type, or null.
		/// </summary>
		public Configuration QueryConfiguration(Configuration.ConfigurationTypes Type)
		{
			foreach (Configuration c in Configurations)
			{
				if (c.Type == Type)
					return c;
			}
			return null;
		}

		public void Generate()
		{
			Directory.CreateDirectory(Location);
			foreach (FilesToCopy f in FilesToCopy)
				f.Copy();
			Write(Path.Combine(Location, FileName));
		}

		protected abstract void Write(string File);

		/// <summary>
		/// A text file with Windows line ends, which the tools expect.
		/// </summary>
		internal static StreamWriter CreateText(string File)
		{
			StreamWriter w = new StreamWriter(File);
			w.NewLine = "\r\n";
			return w;
		}

		/// <summary>
		/// Each item between Before and After, the items joined by Separator.
		/// </summary>
		internal static string Join(ArrayList Items, string Before, string After, string Separator)
		{
			string[] Parts = new string[Items.Count];
			for (int i = 0; i < Items.Count; i++)
				Parts[i] = Before + Items[i] + After;
			return string.Join(Separator, Parts);
		}
	}

	/// <summary>
	/// A solution named Name in the folder Location, listing its projects.
	/// </summary>
	public abstract class Solution
	{
		public readonly string Location;
		public readonly string Name;
		public readonly ArrayList Projects = new ArrayList();

		protected Solution(string Location, string Name)
		{
			this.Location = Location;
			this.Name = Name;
		}

		public abstract void Generate();
	}
}
