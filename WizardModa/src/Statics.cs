/*
 * Factory methods that create the project and solution objects for each Visual C++ and Visual
 * Studio flavour the wizard targets. Each project factory passes Location, Name and a ProjectTypes
 * value to the matching project class. The console, CLR console and C# projects are then passed
 * through WithConfigurations, while the MFC ones for 2003 and 2005 are returned bare. Solutions
 * are created with no projects and no configurations.
 */
using Belrivel.Compilers;

namespace WizardModa
{
    /// <summary>
    /// The projects and solutions that the wizard generates, each named Name in Location. The
    /// console, Forms and Visual C++ 6.0 projects come with their Release and Debug
    /// configurations; the .Net MFC projects are given theirs by the wizard.
    /// </summary>
    public static class Statics
    {
        /// <summary>
        /// Adds Release before Debug, so Configurations lists them in that order. It returns the
        /// project it was given, which lets each factory wrap its constructor call. Because it is
        /// generic, the caller keeps the concrete project type.
        /// </summary>
        static T WithConfigurations<T>(T Project) where T : Project
        {
            Project.Configurations.Add(Project.CreateConfiguration(Configuration.ConfigurationTypes.Release));
            Project.Configurations.Add(Project.CreateConfiguration(Configuration.ConfigurationTypes.Debug));
            return Project;
        }

        public static VC6Project CreateVC6ConsoleCPPProject(string Location, string Name)
        {
            return WithConfigurations(new VC6Project(Location, Name, ProjectTypes.Console));
        }
        public static VC6Project CreateVC6MFCCPPProject(string Location, string Name)
        {
            return WithConfigurations(new VC6Project(Location, Name, ProjectTypes.MFC));
        }
        /// <summary>
        /// The Visual C++ 6.0 solution has its own class, while 2003 and 2005 share
        /// VisualDotNetSolution.
        /// </summary>
        public static VC6Solution CreateVC6Solution(string Location, string Name)
        {
            return new VC6Solution(Location, Name);
        }

        /// <summary>
        /// No configurations are added here, unlike the console projects below.
        /// </summary>
        public static VisualDotNet2005Project Create2005MFCCPPProject(string Location, string Name)
        {
            return new VisualDotNet2005Project(Location, Name, ProjectTypes.MFC);
        }
        public static VisualDotNet2005Project CreateDotNet2005ConsoleCPPProject(string Location, string Name)
        {
            return WithConfigurations(new VisualDotNet2005Project(Location, Name, ProjectTypes.Console));
        }
        public static VisualDotNet2005Project CreateDotNet2005ConsoleCPPMProject(string Location, string Name)
        {
            return WithConfigurations(new VisualDotNet2005Project(Location, Name, ProjectTypes.ConsoleCLR));
        }
        public static VisualDotNet2005Project CreateDotNet2005ConsoleCSProject(string Location, string Name)
        {
            return WithConfigurations(new VisualDotNet2005Project(Location, Name, ProjectTypes.ConsoleCS));
        }
        public static VisualDotNet2005Project CreateDotNet2005FormsCSProject(string Location, string Name)
        {
            return WithConfigurations(new VisualDotNet2005Project(Location, Name, ProjectTypes.FormsCS));
        }
        public static VisualDotNetSolution CreateDotNet2005Solution(string Location, string Name)
        {
            // The two .NET solution factories differ only in the number passed to
            // VisualDotNetSolution.
            return new VisualDotNetSolution(Location, Name, 2005);
        }

        public static VisualDotNet2003Project Create2003MFCCPPProject(string Location, string Name)
        {
            return new VisualDotNet2003Project(Location, Name, ProjectTypes.MFC);
        }
        public static VisualDotNet2003Project CreateDotNet2003ConsoleCPPProject(string Location, string Name)
        {
            return WithConfigurations(new VisualDotNet2003Project(Location, Name, ProjectTypes.Console));
        }
        public static VisualDotNetSolution CreateDotNet2003Solution(string Location, string Name)
        {
            return new VisualDotNetSolution(Location, Name, 2003);
        }
    }
}
