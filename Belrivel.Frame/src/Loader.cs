using System;
using System.Collections;
using System.Reflection;

using Belrivel.Log;
using Belrivel.Static;

namespace Belrivel.Loader
{
	/// <summary>
	/// Loads plug-in assemblies and keeps their entry classes: each plug-in DLL has a class named
	/// Instance, public or not, with static CreateInstance(UInt64, UInt64), GetClass() and
	/// GetClassService(). The plug-in of a file that holds a document plug-in is made at once.
	/// </summary>
	public static class Loader
	{
		internal static UInt64 RenderHandle = 0;
		static ArrayList Plugins = new ArrayList();

		public static void Startup(UInt64 RenderHandle)
		{
			Loader.RenderHandle = RenderHandle;
		}

		public static void LoadFiles(string[] Files)
		{
			LoadFiles(new ArrayList(Files));
		}

		/// <summary>
		/// Relative names are taken from the bin folder. A file that can't be loaded is reported
		/// in the Messages log and skipped.
		/// </summary>
		public static void LoadFiles(ArrayList Files)
		{
			foreach (string File in Files)
			{
				string FilePath = Tools.ToFullPath(File, Folders.BinFolder);
				try
				{
					Type[] Types = Assembly.LoadFrom(FilePath).GetTypes();
					foreach (Type t in Types)
					{
						if (t.Name == "Instance" && t.GetMethod("CreateInstance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) != null)
						{
							Plugin p = new Plugin(t, FilePath);
							Plugins.Add(p);
							// A document plug-in is made now, so that it hooks itself in.
							if (Array.Exists(Types, d => d.IsSubclassOf(typeof(Belrivel.PluginEx.PluginEx))))
								Belrivel.PluginEx.PluginEx.Plugins.Add(p.CreateInstance(0));
						}
					}
				}
				catch (Exception e)
				{
					Logs.QueryMessageList(Logs.ClassMessages).WriteLine("Unable to load " + FilePath + ": " + e.Message);
				}
			}
		}

		/// <summary>
		/// The loaded plug-ins of that class and service.
		/// </summary>
		public static ArrayList QueryPlugins(string Class, string Service)
		{
			ArrayList Results = new ArrayList();
			foreach (Plugin p in Plugins)
			{
				if (p.GetClass() == Class && p.GetClassService() == Service)
					Results.Add(p);
			}
			return Results;
		}

		/// <summary>
		/// The first loaded plug-in of that class and service, or null.
		/// </summary>
		public static Plugin QueryPlugin(string Class, string Service)
		{
			ArrayList Results = QueryPlugins(Class, Service);
			return Results.Count != 0 ? (Plugin)Results[0] : null;
		}
	}

	public class Plugin
	{
		Type InstanceClass;
		string AssemblyFilePath;

		internal Plugin(Type InstanceClass, string AssemblyFilePath)
		{
			this.InstanceClass = InstanceClass;
			this.AssemblyFilePath = AssemblyFilePath;
		}

		object Call(string Method, params object[] Arguments)
		{
			return InstanceClass.GetMethod(Method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, Arguments);
		}

		/// <summary>
		/// A new plug-in object, made with the studio's render handle and this node handle.
		/// </summary>
		public object CreateInstance(UInt64 NodeHandle)
		{
			return Call("CreateInstance", Loader.RenderHandle, NodeHandle);
		}

		public string GetClass()
		{
			return (string)Call("GetClass");
		}

		public string GetClassService()
		{
			return (string)Call("GetClassService");
		}

		public string GetAssemblyFilePath()
		{
			return AssemblyFilePath;
		}
	}
}
