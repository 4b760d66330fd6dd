/*
 * Registers ten project-wizard categories with a plugin host and, when the user picks one, writes
 * a starter project and solution for Visual C++ 6.0, Visual Studio .NET 2003 or Visual Studio
 * 2005. OnLoad builds the category objects and keeps them in fields, and GetCategories hands those
 * same objects to the host. ChooseCategory later receives one of them back, compares it by
 * reference against the fields and either calls the matching Do method or, for one category, shows
 * a message box. Before that dispatch, ChooseCategory may append the project name to the target
 * folder, so every Do method works from the adjusted Location. Each Do method follows one
 * sequence: create a project and a solution through Statics, queue template files, folders and
 * references, add the project to the solution, generate the project, generate the solution, then
 * report success. OnLoad must run before GetCategories or ChooseCategory, because until then every
 * category field is null.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace WizardModa
{
    /// <summary>
    /// Wizard plugin that overrides the five host entry points used here: OnLoad, GetSettingsUC,
    /// GetSettingsString, GetCategories and ChooseCategory.
    /// </summary>
    public class WizardModa : Belrivel.PluginAutoSettings.WizardAutoSettings
    {
        /// <summary>
        /// Each field holds one category object created in OnLoad. ChooseCategory identifies the
        /// user's pick by comparing the received object to these fields with ==, so the objects
        /// handed out by GetCategories must be the ones stored here.
        /// </summary>
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForVC6_C_CONSOLE;
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForVC6_CPP_CONSOLE;
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForVC6_CPP_MFC;
        /// <summary>
        /// The 2005 native console, VC6 console and 2003 console categories all carry the label
        /// "Console C++ Application". Only the field they are stored in tells them apart during
        /// dispatch.
        /// </summary>
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForDotNet2005_CPP_CONSOLE;
        /// <summary>
        /// CPPM marks the CLR (managed) C++ console category, which DoModa2005CPPMConsole handles.
        /// </summary>
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForDotNet2005_CPPM_CONSOLE;
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForDotNet2005_CS_CONSOLE;
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForDotNet2005_CS_FORMS;
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForDotNet2005_CPP_MFC;
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForDotNet2003_CPP_CONSOLE;
        private Belrivel.PluginAutoSettings.WizardAutoSettingsCategory _ModaForDotNet2003_CPP_MFC;

        /// <summary>
        /// Creates all ten categories. Each constructor receives this plugin as owner, a display
        /// label, a description, a semicolon-separated string whose last part names the Visual
        /// Studio generation, and a Resource1 entry. Calling OnLoad again replaces every field with
        /// a new object. After that, any category obtained from an earlier GetCategories call no
        /// longer matches any field in ChooseCategory, and choosing it would do nothing.
        /// </summary>
        public override void OnLoad()
        {
            // Create VisualC++ projects
            _ModaForVC6_CPP_CONSOLE = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "Console C++ Application",
                "Moda C++ application (.exe), Console design",
                "Application;Moda;Visual C++ 6.0",
                Resource1.WIN32ConsolleApplication
                );
            // Every category created here gets this flag set to true. ChooseCategory then reads
            // the matching CreateSolutionDirectory flag from the startup parameters to decide
            // whether to nest the project in its own folder.
            _ModaForVC6_CPP_CONSOLE.CreatesolutionDirectoryEnabled = true;

            // Create VisualC++ projects
            _ModaForVC6_C_CONSOLE = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "Console C Application",
                "Moda C application (.exe), Console design",
                "Application;Moda;Visual C++ 6.0",
                Resource1.WIN32CConsolleApplication
                );
            _ModaForVC6_C_CONSOLE.CreatesolutionDirectoryEnabled = true;

            // The three "MFC C++ Application" categories (VC6, 2005, 2003) use the same label,
            // description and Resource1.MFCApplication entry. They differ only in the fourth
            // string.
            _ModaForVC6_CPP_MFC = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "MFC C++ Application",
                "Moda C++ application (.exe), MFC design",
                "Application;Moda;Visual C++ 6.0",
                Resource1.MFCApplication
                );
            _ModaForVC6_CPP_MFC.CreatesolutionDirectoryEnabled = true;

            // Create Visual.Net 2005 projects
            _ModaForDotNet2005_CS_CONSOLE = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "Console C# Application",
                "Moda C# application, Console design",
                "Application;Moda;Visual .Net 2005",
                Resource1.ConsoleApplicationCS
                );
            _ModaForDotNet2005_CS_CONSOLE.CreatesolutionDirectoryEnabled = true;

            _ModaForDotNet2005_CS_FORMS = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "C# Forms Application",
                "Moda C# application, Forms design",
                "Application;Moda;Visual .Net 2005",
                Resource1.CSAPP
                );
            _ModaForDotNet2005_CS_FORMS.CreatesolutionDirectoryEnabled = true;

            // The CLR C++ console category reuses the same Resource1 entry as the native VC6 and
            // 2005 C++ console categories. Only its label, description and fourth string set it
            // apart.
            _ModaForDotNet2005_CPPM_CONSOLE = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "Console CLR C++ Application",
                "Moda CLR C++ application, Console design",
                "Application;Moda;Visual .Net 2005",
                Resource1.WIN32ConsolleApplication
                );
            _ModaForDotNet2005_CPPM_CONSOLE.CreatesolutionDirectoryEnabled = true;

            // The label matches the VC6 console category, but the description omits "(.exe)" and
            // the fourth string names the 2005 group.
            _ModaForDotNet2005_CPP_CONSOLE = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "Console C++ Application",
                "Moda C++ application, Console design",
                "Application;Moda;Visual .Net 2005",
                Resource1.WIN32ConsolleApplication
                );
            _ModaForDotNet2005_CPP_CONSOLE.CreatesolutionDirectoryEnabled = true;

            _ModaForDotNet2005_CPP_MFC = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "MFC C++ Application",
                "Moda C++ application (.exe), MFC design",
                "Application;Moda;Visual .Net 2005",
                Resource1.MFCApplication
                );
            _ModaForDotNet2005_CPP_MFC.CreatesolutionDirectoryEnabled = true;
            
            // Create Visual.Net 2003 projects
            _ModaForDotNet2003_CPP_CONSOLE = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "Console C++ Application",
                "Moda C++ application, Console design",
                "Application;Moda;Visual .Net 2003",
                Resource1.WIN32ConsolleApplication2003
                );
            _ModaForDotNet2003_CPP_CONSOLE.CreatesolutionDirectoryEnabled = true;

            // Last category created. GetCategories lists the categories in a different order from
            // this creation order.
            _ModaForDotNet2003_CPP_MFC = new Belrivel.PluginAutoSettings.WizardAutoSettingsCategory
                (
                this,
                "MFC C++ Application",
                "Moda C++ application (.exe), MFC design",
                "Application;Moda;Visual .Net 2003",
                Resource1.MFCApplication
                );
            _ModaForDotNet2003_CPP_MFC.CreatesolutionDirectoryEnabled = true;
        }

        /// <summary>
        /// This plugin offers no settings page, so the host receives null instead of a control.
        /// </summary>
        public override UserControl GetSettingsUC()
        {
            return null;
        }
        /// <summary>
        /// Returns an empty string because this plugin keeps no settings text of its own.
        /// </summary>
        public override string GetSettingsString()
        {
            return "";
        }

        /// <summary>
        /// Builds a new ArrayList on every call, grouped VC6, then 2003, then 2005. The list holds
        /// the exact field objects, so ChooseCategory can match them by reference. If this runs
        /// before OnLoad, the list holds ten null entries.
        /// </summary>
        public override ArrayList GetCategories()
        {
            // A non-generic ArrayList is used because the base class's override signature returns
            // ArrayList.
            ArrayList Result = new ArrayList();

            // The C console entry is listed before the C++ console entry, although OnLoad creates
            // them in the opposite order. The host sees this list order.
            Result.Add(_ModaForVC6_C_CONSOLE);
            Result.Add(_ModaForVC6_CPP_CONSOLE);
            Result.Add(_ModaForVC6_CPP_MFC);

            // The 2003 entries sit between the VC6 and 2005 groups in the returned list.
            Result.Add(_ModaForDotNet2003_CPP_CONSOLE);
            Result.Add(_ModaForDotNet2003_CPP_MFC);

            // Both C# entries come before the C++ entries in the 2005 group.
            Result.Add(_ModaForDotNet2005_CS_CONSOLE);
            Result.Add(_ModaForDotNet2005_CS_FORMS);
            Result.Add(_ModaForDotNet2005_CPPM_CONSOLE);
            Result.Add(_ModaForDotNet2005_CPP_CONSOLE);
            Result.Add(_ModaForDotNet2005_CPP_MFC);

            return Result;
        }

        /// <summary>
        /// Called by the host with one of the categories from GetCategories and the values the user
        /// entered. It first adjusts Parameters.Location in place, then runs the single handler
        /// whose field equals Category. Because the same Parameters object is passed on, every
        /// handler sees the adjusted Location.
        /// </summary>
        public override bool ChooseCategory(Belrivel.PluginAutoSettings.AutoSettingsCategory Category, Belrivel.PluginAutoSettings.AutoSettingsCategoryStartupParameters Parameters)
        {
            // The as cast yields null when Parameters is not a WizardCategoryStartupParameters, so
            // this method expects the host to always pass that subtype. The next line dereferences
            // the result without a check.
            Belrivel.PluginAutoSettings.WizardCategoryStartupParameters CParameters = Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters;

            // When the user asked for a solution directory, the project name becomes a subfolder
            // of the chosen location. The change is written back into the caller's Parameters
            // object, not into a copy.
            if (CParameters.CreateSolutionDirectory)
            {
                // Avoids a doubled separator. With Location "C:\Work\" and Name "Demo", the result
                // is "C:\Work\Demo".
                if (CParameters.Location.EndsWith("\\"))
                {
                    CParameters.Location = CParameters.Location + CParameters.Name;
                }
                else
                {
                    // With Location "C:\Work" and Name "Demo", a backslash is inserted, giving
                    // "C:\Work\Demo". Only backslash counts as a trailing separator here, so a
                    // location ending in "/" still gets "\" appended.
                    CParameters.Location = CParameters.Location + "\\" + CParameters.Name;
                }
            }

            if (Category == _ModaForVC6_C_CONSOLE)
                System.Windows.Forms.MessageBox.Show("Not yet implemented ... You can use C++ project instead.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            // Each test is a separate if, not else-if. The ten fields are distinct objects,
            // though, so at most one branch runs. A category that matches no field runs no
            // handler, and the method still returns true.
            if (Category == _ModaForVC6_CPP_CONSOLE)
                DoModaVC6CPPConsole(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            // Both arguments are recast with as for the typed handler signatures. Parameters was
            // already cast above, so this produces the same object as CParameters.
            if (Category == _ModaForVC6_CPP_MFC)
                DoModaVC6CPPMFC(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            // This is the 2005 console entry. It shares its label with the VC6 and 2003 console
            // entries but is a different object, so only this branch fires for it.
            if (Category == _ModaForDotNet2005_CPP_CONSOLE)
                DoModa2005CPPConsole(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            if (Category == _ModaForDotNet2005_CPPM_CONSOLE)
                DoModa2005CPPMConsole(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            if (Category == _ModaForDotNet2005_CS_CONSOLE)
                DoModa2005CSConsole(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            if (Category == _ModaForDotNet2005_CS_FORMS)
                DoModa2005CSForms(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            if (Category == _ModaForDotNet2005_CPP_MFC)
                DoModa2005MFC(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            // The 2003 handlers come last in the chain. Their position does not matter, because
            // only one comparison can be true.
            if (Category == _ModaForDotNet2003_CPP_CONSOLE)
                DoModa2003CPPConsole(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            if (Category == _ModaForDotNet2003_CPP_MFC)
                DoModa2003CPPMFC(Category as Belrivel.PluginAutoSettings.WizardAutoSettingsCategory, Parameters as Belrivel.PluginAutoSettings.WizardCategoryStartupParameters);

            // Returns true in every case, including when no handler ran. Any exception from a
            // handler leaves this method before the return.
            return true;
        }

        // Visual C++ 6.0 Wizards

        public void DoModaVC6CPPMFC(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            // Handles the VC6 MFC category. The project and solution are both created from the
            // already adjusted Location and the same Name. This handler queues no template files
            // or source references itself; it only sets build folders and libraries on top of what
            // Statics.CreateVC6MFCCPPProject produced.
            Belrivel.Compilers.VC6Project Project = Statics.CreateVC6MFCCPPProject(Parameters.Location, Parameters.Name);
            Belrivel.Compilers.VC6Solution Solution = Statics.CreateVC6Solution(Parameters.Location, Parameters.Name);

            // QueryConfiguration retrieves the Release and Debug configurations from the project
            // Statics returned. Nothing is added to Project.Configurations here, unlike the 2003
            // and 2005 MFC handlers.
            Belrivel.Compilers.Configuration Release = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);

            Belrivel.Compilers.Configuration Debug = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            // The $(MARILOU_INSTALL_DIR_SDKS) macro is written literally into the project, so the
            // SDK root is resolved at build time, not when the wizard runs. Both the Commons and
            // Moda subfolders are searched for headers and libraries.
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            // Release links the VC6-specific builds of the two SDK libraries (suffix "vc6") plus
            // the Windows socket library wsock32.lib.
            Release.LibrariesReferences.Add("modastdvc6.lib");
            Release.LibrariesReferences.Add("xklibvc6.lib");
            Release.LibrariesReferences.Add("wsock32.lib");

            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            // Debug uses the same libraries with a trailing "d" before the extension, for example
            // modastdvc6.lib becomes modastdvc6d.lib. wsock32.lib is the same in both
            // configurations.
            Debug.LibrariesReferences.Add("modastdvc6d.lib");
            Debug.LibrariesReferences.Add("xklibvc6d.lib");
            Debug.LibrariesReferences.Add("wsock32.lib");

            // The project is attached to the solution before either is generated. Every handler
            // keeps this order: add, then Project.Generate, then Solution.Generate.
            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            // Reached only if both Generate calls return without throwing, so the box confirms
            // that both steps finished. Category.Description supplies the text shown between the
            // quotes.
            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Handles the VC6 C++ console category. It has the same configuration and library setup as
        /// the VC6 MFC handler, plus one template source file.
        /// </summary>
        public void DoModaVC6CPPConsole(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            Belrivel.Compilers.VC6Project Project = Statics.CreateVC6ConsoleCPPProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VC6Solution Solution = Statics.CreateVC6Solution(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.Configuration Release = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);

            Belrivel.Compilers.Configuration Debug = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            Release.LibrariesReferences.Add("modastdvc6.lib");
            Release.LibrariesReferences.Add("xklibvc6.lib");
            Release.LibrariesReferences.Add("wsock32.lib");

            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            Debug.LibrariesReferences.Add("modastdvc6d.lib");
            Debug.LibrariesReferences.Add("xklibvc6d.lib");
            Debug.LibrariesReferences.Add("wsock32.lib");

            // Copies the ModaVC6CPP.cpp template from the Wizards\Files\Moda folder under
            // VersionFolder into the project as Main.cpp. Only this copy passes a fourth argument
            // (true) to the FilesToCopy constructor.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\ModaVC6CPP.cpp", "Main.cpp", true));
            // Copying a file and listing it are separate steps. This reference is what puts
            // Main.cpp among the project's source files, and it must use the destination name
            // given to FilesToCopy.
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Main.cpp"));

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // Visual.Net 2005 Wizards

        public void DoModa2005MFC(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            // Handles the 2005 MFC category. Unlike the console handlers, it creates its own
            // Release and Debug configurations and adds them to the project, then copies a full
            // MFC dialog application template set from the Moda2005MFC folder.
            Belrivel.Compilers.VisualDotNet2005Project Project = Statics.Create2005MFCCPPProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VisualDotNetSolution Solution = Statics.CreateDotNet2005Solution(Parameters.Location, Parameters.Name);

            // CreateConfiguration builds a configuration object. The two Add calls below attach
            // the Release and Debug configurations to Project.Configurations before folders and
            // libraries are set on them.
            Belrivel.Compilers.Configuration Release = Project.CreateConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);

            Belrivel.Compilers.Configuration Debug = Project.CreateConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            Project.Configurations.Add(Release);
            Project.Configurations.Add(Debug);

            // Each FilesToCopy pairs a full template path under VersionFolder with a destination
            // name relative to the project. Most copies are followed by a matching FileReference
            // so the file appears in the project.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFC.cpp", "ModaMFC.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFC.h", "ModaMFC.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFC.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFC.rc", "ModaMFC.rc"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFC.rc"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFCDlg.cpp", "ModaMFCDlg.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFCDlg.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFCDlg.h", "ModaMFCDlg.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFCDlg.h"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ReadMe.txt", "ReadMe.txt"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ReadMe.txt"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\resource.h", "resource.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "resource.h"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\stdafx.cpp", "stdafx.cpp"));
            // stdafx.cpp is kept in its own variable so it can be flagged with
            // UsedForPrecompiedHeaders before being added. Every other reference is added as
            // created.
            Belrivel.Compilers.FileReference StdAfx = new Belrivel.Compilers.FileReference(Project, "stdafx.cpp");
            StdAfx.UsedForPrecompiedHeaders = true;
            Project.SourceFilesReferences.Add(StdAfx);
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\stdafx.h", "stdafx.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "stdafx.h"));
            // Destination names keep the res\ subfolder, so the icon and .rc2 file land in a res
            // folder under the project, and their references use the same relative path.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\res\\ModaMFC.ico", "res\\ModaMFC.ico"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "res\\ModaMFC.ico"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\res\\ModaMFC.rc2", "res\\ModaMFC.rc2"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "res\\ModaMFC.rc2"));

            // The 2005 handlers set the same four folders as the VC6 ones. Only the library names
            // differ.
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            // The 2005 MFC Release configuration links modastd.lib and xklib.lib with no toolset
            // suffix, and no wsock32.lib.
            Release.LibrariesReferences.Add("modastd.lib");
            Release.LibrariesReferences.Add("xklib.lib");

            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            // Debug again appends "d": modastdd.lib and xklibd.lib.
            Debug.LibrariesReferences.Add("modastdd.lib");
            Debug.LibrariesReferences.Add("xklibd.lib");

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // Visual.Net 2003 Wizards

        public void DoModa2003CPPMFC(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            // Handles the 2003 MFC category with the same steps and file list as the 2005 MFC
            // handler, creating and adding its own Release and Debug configurations. It uses the
            // .NET 2003 project and solution factories and the vc2003 library builds.
            Belrivel.Compilers.VisualDotNet2003Project Project = Statics.Create2003MFCCPPProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VisualDotNetSolution Solution = Statics.CreateDotNet2003Solution(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.Configuration Release = Project.CreateConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);

            Belrivel.Compilers.Configuration Debug = Project.CreateConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            Project.Configurations.Add(Release);
            Project.Configurations.Add(Debug);

            // Most templates here are read from the Moda2005MFC folder, as in the 2005 handler.
            // The destination names match the 2005 layout.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFC.cpp", "ModaMFC.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFC.h", "ModaMFC.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFC.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFC.rc", "ModaMFC.rc"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFC.rc"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFCDlg.cpp", "ModaMFCDlg.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFCDlg.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ModaMFCDlg.h", "ModaMFCDlg.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ModaMFCDlg.h"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\ReadMe.txt", "ReadMe.txt"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ReadMe.txt"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\resource.h", "resource.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "resource.h"));
            // The stdafx.cpp and stdafx.h templates are the only ones taken from the Moda2003MFC
            // folder. stdafx.cpp is again flagged for precompiled headers.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2003MFC\\stdafx.cpp", "stdafx.cpp"));
            Belrivel.Compilers.FileReference StdAfx = new Belrivel.Compilers.FileReference(Project, "stdafx.cpp");
            StdAfx.UsedForPrecompiedHeaders = true;
            Project.SourceFilesReferences.Add(StdAfx);
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2003MFC\\stdafx.h", "stdafx.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "stdafx.h"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\res\\ModaMFC.ico", "res\\ModaMFC.ico"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "res\\ModaMFC.ico"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005MFC\\res\\ModaMFC.rc2", "res\\ModaMFC.rc2"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "res\\ModaMFC.rc2"));

            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            // The 2003 libraries carry a "vc2003" suffix. The Debug configuration below adds a
            // "d", as in modastdvc2003d.lib.
            Release.LibrariesReferences.Add("modastdvc2003.lib");
            Release.LibrariesReferences.Add("xklibvc2003.lib");

            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            Debug.LibrariesReferences.Add("modastdvc2003d.lib");
            Debug.LibrariesReferences.Add("xklibvc2003d.lib");

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Handles the native 2005 C++ console category. It copies four templates under fixed
        /// names, lists them as sources, and then configures the Release and Debug configurations
        /// that the project already holds.
        /// </summary>
        public void DoModa2005CPPConsole(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            Belrivel.Compilers.VisualDotNet2005Project Project = Statics.CreateDotNet2005ConsoleCPPProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VisualDotNetSolution Solution = Statics.CreateDotNet2005Solution(Parameters.Location, Parameters.Name);

            // Template file names embed the variant (Moda2005CPP...) but are copied to generic
            // names, so every generated console project has Main.cpp, stdafx.h and stdafx.cpp.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPP.cpp", "Main.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPstdafx.h", "stdafx.h"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPstdafx.cpp", "stdafx.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Readme.txt", "ReadMe.Txt"));

            // The references are added after all copies are queued, unlike the MFC handlers, which
            // interleave each copy with its reference.
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Main.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Stdafx.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Stdafx.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ReadMe.txt"));

            // QueryConfiguration is used here as in the VC6 handlers, so the configurations are
            // not added to Project.Configurations again.
            Belrivel.Compilers.Configuration Release = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);
            Belrivel.Compilers.Configuration Debug = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            // Same library names as the 2005 MFC handler, plus wsock32.lib, which this console
            // handler adds and the MFC one does not.
            Release.LibrariesReferences.Add("modastd.lib");
            Release.LibrariesReferences.Add("xklib.lib");
            Release.LibrariesReferences.Add("wsock32.lib");

            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            Debug.LibrariesReferences.Add("modastdd.lib");
            Debug.LibrariesReferences.Add("xklibd.lib");
            Debug.LibrariesReferences.Add("wsock32.lib");

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Handles the CLR C++ console category. It combines .NET assembly references with the same
        /// native include folders, library folders and libraries as the native 2005 console
        /// handler.
        /// </summary>
        public void DoModa2005CPPMConsole(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            Belrivel.Compilers.VisualDotNet2005Project Project = Statics.CreateDotNet2005ConsoleCPPMProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VisualDotNetSolution Solution = Statics.CreateDotNet2005Solution(Parameters.Location, Parameters.Name);

            // The managed variant copies its own Main.cpp and stdafx pair from the
            // Moda2005CPPManaged templates, plus a shared Readme.txt.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPManaged.cpp", "Main.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPManagedstdafx.h", "stdafx.h"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPManagedstdafx.cpp", "stdafx.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Readme.txt", "Readme.txt"));
            // AssemblyInfo.cpp is the extra file the managed variant has over the native console
            // handler. It is copied here and referenced two lines below.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPManagedAssemblyInfo.cpp", "AssemblyInfo.cpp"));

            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Main.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "AssemblyInfo.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Stdafx.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Stdafx.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ReadMe.txt"));

            // Adds the Commons\Libs folder to the project's assembly search path. The two assembly
            // references below point at Moda\Libs by full macro path.
            Project.AssembliesSearchPath.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");

            Belrivel.Compilers.Configuration Release = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);
            Belrivel.Compilers.Configuration Debug = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            Project.References.Add(new Belrivel.Compilers.AssemblyReference("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Moda.dll", "Belrivel.Moda", "2.0.0.0", Belrivel.Compilers.Processors.AnyCPU));

            Project.References.Add(new Belrivel.Compilers.AssemblyReference("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Commons.dll", "Belrivel.Commons", "2.0", Belrivel.Compilers.Processors.AnyCPU));

            // Besides the assembly references, the project still gets the native include folders,
            // library folders and libraries, identical to the native 2005 console handler,
            // including wsock32.lib.
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            Release.LibrariesReferences.Add("modastd.lib");
            Release.LibrariesReferences.Add("xklib.lib");
            Release.LibrariesReferences.Add("wsock32.lib");

            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            Debug.LibrariesReferences.Add("modastdd.lib");
            Debug.LibrariesReferences.Add("xklibd.lib");
            Debug.LibrariesReferences.Add("wsock32.lib");

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Handles the C# console category. A C# project gets no include folders or native
        /// libraries, only two template files and the two SDK assembly references.
        /// </summary>
        public void DoModa2005CSConsole(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            Belrivel.Compilers.VisualDotNet2005Project Project = Statics.CreateDotNet2005ConsoleCSProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VisualDotNetSolution Solution = Statics.CreateDotNet2005Solution(Parameters.Location, Parameters.Name);

            // Main.cs and AssemblyInfo.cs come from the Moda2005CS templates. Both are then listed
            // as source files so the project compiles them.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CS.cs", "Main.cs"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CSAssemblyInfo.cs", "AssemblyInfo.cs"));

            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Main.cs"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "AssemblyInfo.cs"));

            Belrivel.Compilers.Configuration Release = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);
            Belrivel.Compilers.Configuration Debug = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            // These are the same two assembly references, with the same version strings, as in the
            // CLR C++ handler.
            Project.References.Add(new Belrivel.Compilers.AssemblyReference("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Moda.dll", "Belrivel.Moda", "2.0.0.0", Belrivel.Compilers.Processors.AnyCPU));
            Project.References.Add(new Belrivel.Compilers.AssemblyReference("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Commons.dll", "Belrivel.Commons", "2.0", Belrivel.Compilers.Processors.AnyCPU));

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Handles the C# Forms category. This method queues no template files or source
        /// references; besides what CreateDotNet2005FormsCSProject returns, it only adds the two
        /// SDK assembly references.
        /// </summary>
        public void DoModa2005CSForms(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            Belrivel.Compilers.VisualDotNet2005Project Project = Statics.CreateDotNet2005FormsCSProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VisualDotNetSolution Solution = Statics.CreateDotNet2005Solution(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.Configuration Release = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);
            Belrivel.Compilers.Configuration Debug = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            // Same reference pair as the C# console handler. With no template copies, these two
            // adds are the only project changes this handler makes before generation.
            Project.References.Add(new Belrivel.Compilers.AssemblyReference("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Moda.dll", "Belrivel.Moda", "2.0.0.0", Belrivel.Compilers.Processors.AnyCPU));
            Project.References.Add(new Belrivel.Compilers.AssemblyReference("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs\\Belrivel.Commons.dll", "Belrivel.Commons", "2.0", Belrivel.Compilers.Processors.AnyCPU));

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // Visual.Net 2003 Wizards

        public void DoModa2003CPPConsole(Belrivel.PluginAutoSettings.WizardAutoSettingsCategory Category, Belrivel.PluginAutoSettings.WizardCategoryStartupParameters Parameters)
        {
            // Handles the 2003 C++ console category. It uses the .NET 2003 project and solution
            // factories but otherwise mirrors the native 2005 console handler step by step.
            Belrivel.Compilers.VisualDotNet2003Project Project = Statics.CreateDotNet2003ConsoleCPPProject(Parameters.Location, Parameters.Name);

            Belrivel.Compilers.VisualDotNetSolution Solution = Statics.CreateDotNet2003Solution(Parameters.Location, Parameters.Name);

            // The four templates are the same files the 2005 console handler copies, read from the
            // same Moda2005CPP paths and given the same destination names.
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPP.cpp", "Main.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPstdafx.h", "stdafx.h"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Moda2005CPPstdafx.cpp", "stdafx.cpp"));
            Project.FilesToCopy.Add(new Belrivel.Compilers.FilesToCopy(Project, Belrivel.Static.Folders.VersionFolder + "\\Wizards\\Files\\Moda\\Readme.txt", "ReadMe.Txt"));

            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Main.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Stdafx.cpp"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "Stdafx.h"));
            Project.SourceFilesReferences.Add(new Belrivel.Compilers.FileReference(Project, "ReadMe.txt"));

            // As in the 2005 console handler, the Release and Debug configurations are looked up
            // with QueryConfiguration, not created.
            Belrivel.Compilers.Configuration Release = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Release);
            Belrivel.Compilers.Configuration Debug = Project.QueryConfiguration(Belrivel.Compilers.Configuration.ConfigurationTypes.Debug);

            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Release.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Release.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            // Links the vc2003 builds of the two SDK libraries plus wsock32.lib. Debug below uses
            // the "d"-suffixed vc2003 names, matching the 2003 MFC handler's naming.
            Release.LibrariesReferences.Add("modastdvc2003.lib");
            Release.LibrariesReferences.Add("xklibvc2003.lib");
            Release.LibrariesReferences.Add("wsock32.lib");

            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Includes");
            Debug.IncludeDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Includes");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Commons\\Libs");
            Debug.LibsDirectories.Add("$(MARILOU_INSTALL_DIR_SDKS)\\Moda\\Libs");
            Debug.LibrariesReferences.Add("modastdvc2003d.lib");
            Debug.LibrariesReferences.Add("xklibvc2003d.lib");
            Debug.LibrariesReferences.Add("wsock32.lib");

            Solution.Projects.Add(Project);

            Project.Generate();

            Solution.Generate();

            // Same closing step as every handler: the success box appears only after
            // Project.Generate and Solution.Generate have both returned.
            MessageBox.Show("Operation '" + Category.Description + "' success.", "WizardModa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
