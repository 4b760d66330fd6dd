/*
 * Main window of a project-based editor with a 3D view. Main first checks the native 3D layer,
 * sets static folders from the install root and reads the /li and /project: switches before
 * running the form. The constructor reserves a named event slot, builds the designer controls and
 * starts a helper process; OnLoad then creates the docking panels, logs, licence check and 3D
 * engine, and OnFirstShown loads plugins, builds commands and menus, reads the editor
 * configuration and opens a project. Commands built in PrepareMenus come back through
 * OnCommandClick, which compares them by reference. The single Project field is kept in step with
 * the recent-projects menu and EditorConfig.CurrentProject by OpenProject, CreateProject and
 * CloseProject.
 */
namespace Belrivel
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using System.Threading;

	using Crownwood.DotNetMagic.Docking;

	using Belrivel.IHM;
	using Belrivel.Loader;
	using Belrivel.PluginAutoSettings;
	using Belrivel.CStoCPP3D;
	using Belrivel.Log;
	using Belrivel.Static;
	using Belrivel.CommonsManaged;
    using Belrivel.Images;

	#region Form1 class

	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region Members 

		/// <summary>
		/// Document tab area. The constructor restyles it after InitializeComponent, and OnLoad
		/// passes it twice to the IHM manager.
		/// </summary>
		Crownwood.DotNetMagic.Controls.TabControl DocumentsTab;

		/// <summary>
		/// Designer component container; Dispose releases it only when disposing is true.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Marilou IHM visual manager
		/// </summary>
		Belrivel.IHM.Manager IHMManager;

		/// <summary>
		/// dockable panel for output logs
		/// </summary>
		Belrivel.IHM.DockingPanel OutputsPanel, OutputsMessagesPanel;

		/// <summary>
		/// dockable panels
		/// </summary>
		Belrivel.IHM.DockingPanel AddPanel, ModifyPanel, DisplayPanel, ExplorerPanel;

		/// <summary>
		/// Marilou Menu
		/// </summary>
		private MenuStrip menuControl1;

        /// <summary>
        /// Open document menu entry
        /// </summary>
        private ToolStripMenuItem menuFile;

		/// <summary>
		/// Marilou project
		/// </summary>
		Belrivel.Project.Project Project;

		/// <summary>
		/// 3D Engine
		/// </summary>
		Belrivel.CStoCPP3D.Engine Engine;
		/// <summary>
		/// Handle returned by Engine.Startup in OnLoad. Zero means the engine did not start, and
		/// WndProc skips its device check while it is zero.
		/// </summary>
		private UInt64 RenderHandle;


		/// <summary>
		/// all output log file
		/// </summary>
		Belrivel.Log.Logs Logs;

		/// <summary>
		/// Detecter of active IHM part
		/// </summary>
		Belrivel.IHM.ActiveIHMParts IHMActiveParts;
		/// <summary>
		/// Part reported by the last activation event, or null after NoActiveIHMPart fires.
		/// </summary>
		private ActiveIHMPart LastIHMActivePart = null;


		/// <summary>
		/// the main log output
		/// </summary>
		Belrivel.Log.MessageList LogOutput;

		/// <summary>
		/// Toolstrip
		/// </summary>
		private System.Windows.Forms.ToolStripContainer toolStripContainer1;
		/// <summary>
		/// General toolbar. PrepareMenus fills it with Save, Save All, Open Project, clipboard and
		/// undo/redo buttons, and OpenProject moves it back to (3, 0) after each open.
		/// </summary>
		private System.Windows.Forms.ToolStrip toolStripGeneral;

        /// <summary>
        /// the extra log output
        /// </summary>
        Belrivel.Log.MessageList LogMessages;


		/// <summary>
		/// Each command below is created in PrepareMenus and identified in OnCommandClick by
		/// reference equality, so a command must be both built there and tested there to do
		/// anything.
		/// </summary>
		private Belrivel.IHM.Command CommandCopy;
		private Belrivel.IHM.Command CommandCut;
		private Belrivel.IHM.Command CommandPaste;
		private Belrivel.IHM.Command CommandSelectAll;
		private Belrivel.IHM.Command CommandUndo;
		private Belrivel.IHM.Command CommandRedo;
		private Belrivel.IHM.Command CommandDelete;
		private Belrivel.IHM.Command CommandProperties;
		private Belrivel.IHM.Command CommandSave;
		private Belrivel.IHM.Command CommandSaveAll;
		private Belrivel.IHM.Command CommandSaveAs;
		private Belrivel.IHM.Command CommandOpenProject;
		private Belrivel.IHM.Command CommandCloseDocument;
		private Belrivel.IHM.Command CommandNewProject;
		private Belrivel.IHM.Command CommandCloseProject;
		private Belrivel.IHM.Command CommandExit;
		private Belrivel.IHM.Command CommandImport;
		private Belrivel.IHM.Command CommandStatusProgress;
		private Belrivel.IHM.Command CommandStatusLabel;
		private Belrivel.IHM.Command CommandNewFromWizard;
		private Belrivel.IHM.Command CommandHelpLanguage;
		private Belrivel.IHM.Command CommandHelpTOC;
		private Belrivel.IHM.Command CommandHelpINDEX;
		private Belrivel.IHM.Command CommandHelpSEARCH;
		private Belrivel.IHM.Command CommandContactSupport;
		private Belrivel.IHM.Command CommandGoForum;
		private Belrivel.IHM.Command CommandAbout;
        private Belrivel.IHM.Command CommandLicenceManager;
        private Belrivel.IHM.Command CommandDevicesSettings;

        /// <summary>
        /// Create new project menu entry
        /// </summary>
        private ToolStripMenuItem menuFileNew;

        /// <summary>
        /// the drop down for "recently used projects" menu item
        /// </summary>
        private ToolStripMenuItem menuFileRecentProjects;
        /// <summary>
        /// Status strip that receives the label and progress bar built from CommandStatusLabel and
        /// CommandStatusProgress.
        /// </summary>
        private StatusStrip statusStripStatus;
		/// <summary>
		/// Edit menu built in PrepareMenus. It is disabled whole when no IHM part is active.
		/// </summary>
		private Belrivel.IHM.Menu menuEdit;
		private Belrivel.IHM.Menu menuHelp;

		/// <summary>
		/// IHM support commands
		/// </summary>
		Interface InterfaceClass;

		#endregion

		#region Startup trial

		/// <summary>
		/// Set by ExitNoSavingConfig so that Form1_FormClosing skips EditorConfig.Save when startup
		/// is abandoned.
		/// </summary>
		bool _bDoNotSaveConfig;
		/// <summary>
		/// Named event claimed by PreInit for this running instance, or null if every slot was
		/// taken. Both Dispose and Form1_FormClosing release it through CloseHandles.
		/// </summary>
		private System.Threading.EventWaitHandle MarilouEvent;
        /// <summary>
        /// Result of the file check made on DragEnter, reused by DragOver and DragDrop for the rest
        /// of the same drag.
        /// </summary>
        private bool _bCurrentDragIsAllowed;
	
        /// <summary>
        /// Looks for the first free slot among ten named events whose names end in a two-digit
        /// index from 00 to 09, and creates an auto-reset event in that slot. A slot counts as
        /// taken when OpenExisting returns a handle; that probe handle is closed and the next index
        /// is tried. For example, if other instances hold slots 00 and 01, this instance creates
        /// 02. If all ten are taken, MarilouEvent stays null.
        /// </summary>
        void PreInit()
		{
    		MarilouEvent = null;
            _bCurrentDragIsAllowed = false;

			for (int i = 0; i < 10; i++)
			{
				// D2 pads the index to two digits, so i = 3 gives the suffix "03".
				string sEventID = "MARILOU_RUNNINGEVENT_" + i.ToString("D2");

				EventWaitHandle h = null;

				try

				{
					// Throws when no event has this name. The exception is swallowed and h stays
					// null, which marks the slot as free.
					h = EventWaitHandle.OpenExisting(sEventID);
				}
				catch (Exception)
				{
				}

				if (h == null)
				{
					MarilouEvent = new EventWaitHandle(false, EventResetMode.AutoReset, sEventID);
					break;
				}

				// close handle and retry
				h.Close();
			}
		}

		/// <summary>
		/// Can be called more than once, from Dispose and from FormClosing. Nulling the field after
		/// Close makes the second call do nothing.
		/// </summary>
		void CloseHandles()
		{
			if (MarilouEvent != null)
			{
				MarilouEvent.Close();
				MarilouEvent = null;
			}
		}
		#endregion

		#region Construction and initialisation

		/// <summary>
		/// basic constructor for form
		/// </summary>
		public Form1()
		{
			// Runs before InitializeComponent, so the instance slot is claimed even when a later
			// step closes the form.
			PreInit();

			// init startup states
			_bDoNotSaveConfig = false;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //
            // drag and drop stuff
            //
            this.AllowDrop = true;

			//
			// May be your langage is not english
			//
			Strings.ChooseLangage(Langage.EN);

			// The instance is created and then discarded; only the constructor's own work is kept.
			new Belrivel.CommonsManaged.Version();

			//
			// Allocate debug console ?
			//
			if (EditorConfig.ReadAllocConsole())
				Engine.AllocConsole();

			//
			// must have if you want tabs to have the same visual style that Marilou
			//
			DocumentsTab.Dock = DockStyle.Fill;
			DocumentsTab.PositionTop = true;
			DocumentsTab.Visible = true;
			// Copies the shared IHM visual style over the IDE2005 style that InitializeComponent
			// set.
			DocumentsTab.Style = Manager.GlobalVisualStyle;

            this.Icon = Belrivel.Properties.Resources.App;

            // Starts the helper executable from the bin folder with no window. Both a false return
            // from Start and a thrown exception end in ExitNoSavingConfig, which calls Close from
            // inside the constructor so the configuration is not saved.
            System.Diagnostics.Process PluginProcess = new System.Diagnostics.Process();
            
            try
            {
                PluginProcess.StartInfo.FileName = Belrivel.Static.Folders.BinFolder + "\\BelrivelNL.exe";
                PluginProcess.StartInfo.Verb = "";
                PluginProcess.StartInfo.CreateNoWindow = true;

                if (!PluginProcess.Start())
                {
                    MessageBox.Show("Error : Unable to start MarilouNL.exe", "Marilou", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    ExitNoSavingConfig();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error : Unable to start " + PluginProcess.StartInfo.FileName + "\nCause " + e.ToString(), "Marilou", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ExitNoSavingConfig();
            }
        }

        /// <summary>
        /// Decides whether a drag of files may drop on the form. On DragEnter (bDragEnter true),
        /// the file list is checked once and the result is cached in _bCurrentDragIsAllowed.
        /// DragOver and DragDrop reuse that cached answer instead of checking the files again.
        /// Returns true only when the drop is accepted.
        /// </summary>
        bool DoDragDropAllowed(DragEventArgs e, bool bDragEnter)
        {
            bool bResult = false;

            // DragOver and DragDrop call with bDragEnter false. When the DragEnter check refused
            // the files, they return false at once and leave e.Effect as it is.
            if (!bDragEnter && !_bCurrentDragIsAllowed)
                return false;

            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
                if (bDragEnter)
                    _bCurrentDragIsAllowed = false;
            }
            else
            {
                if (bDragEnter)
                {
                    bool bValid = true;

                    // Every dropped path must have the .mdsp extension, compared in lowercase. One
                    // other extension, or a path that GetExtension rejects, refuses the whole
                    // drop. For example, "a.MDSP" plus "b.txt" gives None.
                    string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];

                    foreach (string s in files)
                    {
                        try
                        {
                            string sExt = System.IO.Path.GetExtension(s).ToLower();

                            if (sExt != ".mdsp")
                            {
                                bValid = false;
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            bValid = false;
                        }

                        if (!bValid)
                            break;
                    }

                    if (bValid)
                    {
                        e.Effect = DragDropEffects.Copy;
                        _bCurrentDragIsAllowed = true;
                        bResult = true;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                        _bCurrentDragIsAllowed = false;
                        bResult = false;
                    }
                }
                else
                {
                    // After an accepted DragEnter, later events only restore the Copy effect and
                    // do not look at the file list again.
                    e.Effect = DragDropEffects.Copy;
                    bResult = true;
                }
            }

            return bResult;
        }

        protected override void OnDragEnter(DragEventArgs e)
        {

            DoDragDropAllowed(e, true);

            base.OnDragEnter(e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            DoDragDropAllowed(e, false);   

            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            // Only the first .mdsp path in the drop is opened. Any further project files are
            // skipped, because OpenProject would close the one just opened.
            if( DoDragDropAllowed(e, false))
            {       
                bool bOpenedProject = false;

                string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];

                foreach (string s in files)
                {
                    string sExt = System.IO.Path.GetExtension(s).ToLower();

                    if (!bOpenedProject)
                    {
                        if (sExt == ".mdsp")
                        {  
                            OpenProject(s);
                            bOpenedProject = true;
                        }
                    }
                }
            }
        
            base.OnDragDrop(e);
        }

        /// <summary>
        /// Marks the configuration as not to be saved before Close, so that Form1_FormClosing,
        /// which runs during Close, sees the flag.
        /// </summary>
        void ExitNoSavingConfig()
        {
            _bDoNotSaveConfig = true;
            Close();
        }

        /// <summary>
        /// Removes the recent-projects entry whose text matches the path, ignoring case, and
        /// detaches its click handler. The loop stops right after the removal, so it never goes on
        /// enumerating a collection that has just changed. The drop-down is disabled once it is
        /// empty.
        /// </summary>
        void EditorConfig_EventProjectRemoved(string ProjectFullPath)
        {
            foreach (System.Windows.Forms.ToolStripMenuItem i in menuFileRecentProjects.DropDownItems)
            {
                if (i.Text.ToLower() == ProjectFullPath.ToLower())
                {
                    i.Click -= new System.EventHandler(this.item_Click);
                    menuFileRecentProjects.DropDownItems.Remove(i);
                    break;
                }
            }

            if (menuFileRecentProjects.DropDownItems.Count == 0)
                menuFileRecentProjects.Enabled = false;
        }

        /// <summary>
        /// Inserts the new path at index 0, so the most recently added project is listed first, and
        /// enables the drop-down.
        /// </summary>
        void EditorConfig_EventProjectAdded(string ProjectFullPath)
        {
            System.Windows.Forms.ToolStripMenuItem t = new System.Windows.Forms.ToolStripMenuItem();

            t.Text = ProjectFullPath;
            t.Click += new EventHandler(item_Click);
            menuFileRecentProjects.DropDownItems.Insert(0, t);

            menuFileRecentProjects.Enabled = true;
        }

        /// <summary>
        /// The menu text is the full project path. Picking the project that is already current,
        /// compared case-insensitively, does nothing, so the open project is not reloaded.
        /// </summary>
        private void item_Click(Object sender, EventArgs e)
        {
            System.Windows.Forms.ToolStripMenuItem i = (System.Windows.Forms.ToolStripMenuItem)sender;

            if (i.Text.ToLower() != EditorConfig.CurrentProject.ToLower())
            {
                OpenProject(i.Text);
                DoFormTitle();
            }
             
        }

		#endregion

		#region Menu and Project Gestion

		/// <summary>
		/// Save, Save As, Save All and Close Project depend only on whether a project is loaded. Close
		/// follows the active document.
		/// </summary>
		void UpdateMenus()
		{
			// Only Close depends on a document being active. The other four commands follow
			// whether a project is loaded.
			bool bProjectAvailable = (this.Project != null);

			// project value
			CommandSaveAll.SetEnabled(this.InterfaceClass, bProjectAvailable);
			CommandCloseProject.SetEnabled(this.InterfaceClass, bProjectAvailable);

			// specific to active UIPart
			CommandSave.SetEnabled(this.InterfaceClass, bProjectAvailable);
			CommandSaveAs.SetEnabled(this.InterfaceClass, bProjectAvailable);
			CommandCloseDocument.SetEnabled(this.InterfaceClass, (Belrivel.IHM.Documents.ActiveDocument != null));
		}

		/// <summary>
		/// Disposes every open document before the project, then clears the current project in the
		/// configuration. It returns true on every path, including when no project is loaded, so
		/// the callers that test it always go on.
		/// </summary>
		bool CloseProject()
		{
			bool bResult = true;

			if (this.Project != null)
			{
                Belrivel.IHM.Documents.DisposeAllDocuments();

				this.Project.Dispose();
				this.Project = null;

				EditorConfig.CurrentProject = "";

				UpdateMenus();
			}

			return bResult;
		}

		/// <summary>
		/// Saves in this order: the project file if a project is loaded, then each associated
		/// document, then the editor configuration. Documents are saved even when no project is
		/// loaded.
		/// </summary>
		void SaveAll()
		{
			// save project
			if (this.Project != null)
			{
				this.Project.SaveProject();
			}

			// save all documents
			ArrayList Documents = Belrivel.IHM.Documents.DocumentsAssociations;
			foreach (DocumentAssociation da in Documents)
			{
				da.Document.DoSave();
			}

			// save configuration
			EditorConfig.Save();
		}

		/// <summary>
		/// Any loaded project is closed first. The new project gets the form as its owner, and a
		/// handler on its path-changed event keeps the folders and recent list in step.
		/// </summary>
		void CreateProject()
		{
			if (this.CloseProject())
			{
				this.Project = new Belrivel.Project.Project(this);
                this.Project.EventFullPathChanged2 += new EventHandler(Project_EventFullPathChanged2);
			}

			UpdateMenus();
		}

		/// <summary>
		/// Without a project, the title is the company name followed by the product name. With one,
		/// the file name comes first with everything from the first ".mdsp" (any case) cut off. For
		/// example, "C:\p\Robot.mdsp" gives "Robot - " and then the names. A name that starts with
		/// ".mdsp" is kept whole because the test is i &gt; 0. A path error leaves the full project
		/// name in place.
		/// </summary>
		void DoFormTitle()
		{
            if (this.Project == null)
            {
                this.Text = this.CompanyName + " " + this.ProductName;
                return;
            }

            string filename = this.Project.Name;

            try
            {
                filename = System.IO.Path.GetFileName(filename);
                int i = filename.ToLower().IndexOf(".mdsp");

                if (i > 0)
                {
                    filename = filename.Remove(i, filename.Length - i);
                }
            }
            catch (Exception)
            {
            }

            this.Text = filename + " - " + this.CompanyName + " " + this.ProductName;
		}

		/// <summary>
		/// Builds all commands, then the toolbar, menus and status strip. The order of the Add
		/// calls is the order users see. The images are those of the shared IHM image list, taken by
		/// the names of its index.
		/// </summary>
		void PrepareMenus()
		{
			// The images are picked from this list through the IHM index enumeration, so the list
			// and the enumeration must match.
			ImageList l = MImageList_IHM.GetImageList();

			// menu edit
			menuEdit = new Belrivel.IHM.Menu("Edit", "Edit");

			// menu help
			menuHelp = new Belrivel.IHM.Menu("Help", "Help", Belrivel.IHM.MenuPositions.LAST);
			CommandHelpLanguage = Commands.LoadCommand(null, "Choose Language", "help-language", "Help", null);
			// Most commands get the interface helper as a persistent parent. Edit commands, Save
			// and Properties are loaded without one and are left to whichever part handles them.
			CommandHelpLanguage.SetPersistantParent(this.InterfaceClass);

			CommandHelpTOC = Commands.LoadCommand(null, "Contents", "help-contents", "Help", l.Images[(int)MImageList_IHM.index.helptoc], (Keys.Alt|Keys.Control|Keys.F1));
			CommandHelpTOC.SetPersistantParent(this.InterfaceClass);

			CommandHelpINDEX = Commands.LoadCommand(null, "Index", "help-index", "Help", l.Images[(int)MImageList_IHM.index.helpindex], (Keys.Alt|Keys.Control|Keys.F2));
			CommandHelpINDEX.SetPersistantParent(this.InterfaceClass);

			CommandHelpSEARCH = Commands.LoadCommand(null, "Search", "help-search", "Help", l.Images[(int)MImageList_IHM.index.helpsearch], (Keys.Alt|Keys.Control|Keys.F3));
			CommandHelpSEARCH.SetPersistantParent(this.InterfaceClass);

			CommandAbout = Commands.LoadCommand(null, "About Marilou Robotics Studio", "help-about", "Help", null);
			CommandAbout.SetPersistantParent(this.InterfaceClass);

            CommandLicenceManager = Commands.LoadCommand(null, "Licences Manager", "help-licence", "Help", null);
            CommandLicenceManager.SetPersistantParent(this.InterfaceClass);

			CommandContactSupport = Commands.LoadCommand(null, "Contact support@vendor.example", "help-support", "Help", null);
			CommandContactSupport.SetPersistantParent(this.InterfaceClass);

			CommandGoForum = Commands.LoadCommand(null, "Visit Marilou forum", "help-forum", "Help", l.Images[(int)MImageList_IHM.index.post]);
			CommandGoForum.SetPersistantParent(this.InterfaceClass);


			CommandCut = Commands.LoadCommand(null, "Cut", "cut", "Edit", l.Images[(int)MImageList_IHM.index.cut], (Keys.Control|Keys.X));
			CommandCopy = Commands.LoadCommand(null, "Copy", "copy", "Edit", l.Images[(int)MImageList_IHM.index.copy], (Keys.Control|Keys.C));
			CommandPaste = Commands.LoadCommand(null, "Paste", "paste", "Edit", l.Images[(int)MImageList_IHM.index.paste], (Keys.Control|Keys.V));
			CommandDelete = Commands.LoadCommand(null, "Delete", "delete", "Edit", l.Images[(int)MImageList_IHM.index._delete], Keys.Delete);
			CommandSelectAll = Commands.LoadCommand(null, "Select All", "selectall", "Edit", null, (Keys.Control|Keys.A));
			CommandUndo = Commands.LoadCommand(null, "Undo", "undo", "Edit", l.Images[(int)MImageList_IHM.index.undo], (Keys.Control|Keys.Z));
			CommandRedo = Commands.LoadCommand(null, "Redo", "redo", "Edit", l.Images[(int)MImageList_IHM.index.redo], (Keys.Control|Keys.Y));

			// general
			CommandSave = Commands.LoadCommand(null, "Save", "save", "File", l.Images[(int)MImageList_IHM.index.save], (Keys.Control|Keys.S));
			CommandCloseDocument = Commands.LoadCommand(null, "Close", "close", "File", null, (Keys.Control|Keys.F4));
			CommandCloseDocument.SetPersistantParent(this.InterfaceClass);

			// Save As, Save All, Devices Settings and the two status commands are loaded with the
			// interface helper as owner rather than null.
			CommandSaveAs = Commands.LoadCommand(this.InterfaceClass, "SaveAs", "saveas", "File", null);

			CommandSaveAll = Commands.LoadCommand(this.InterfaceClass, "Save All", "saveall", "File", l.Images[(int)MImageList_IHM.index.saveall], (Keys.Shift|Keys.Control|Keys.S));
			CommandSaveAll.SetPersistantParent(this.InterfaceClass);

			CommandOpenProject = Commands.LoadCommand(null, "Open Project", "openproject", "File", l.Images[(int)MImageList_IHM.index.openproject], (Keys.Shift|Keys.Control|Keys.O));
			CommandOpenProject.SetPersistantParent(this.InterfaceClass);

			CommandNewProject = Commands.LoadCommand(null, "New Project", "newproject", "File", l.Images[(int)MImageList_IHM.index.newproject], (Keys.Shift|Keys.Control|Keys.N));
			CommandNewProject.SetPersistantParent(this.InterfaceClass);

			CommandNewFromWizard = Commands.LoadCommand(null, "New ...", "newfromwinzard", "File", l.Images[(int)MImageList_IHM.index.newproject], (Keys.Control|Keys.N));
			CommandNewFromWizard.SetPersistantParent(this.InterfaceClass);

			CommandCloseProject = Commands.LoadCommand(null, "Close Project", "closeproject", "File", l.Images[(int)MImageList_IHM.index.closeproject]);
			CommandCloseProject.SetPersistantParent(this.InterfaceClass);

			CommandProperties = Commands.LoadCommand(null, "Properties", "properties", "Edit", l.Images[(int)MImageList_IHM.index.properties]);

			CommandExit = Commands.LoadCommand(null, "Exit", "exit", "File", null);
			CommandExit.SetPersistantParent(this.InterfaceClass);

			CommandImport = Commands.LoadCommand(null, "Import...", "import", "File", null);
			CommandImport.SetPersistantParent(this.InterfaceClass);

			// status bar
			CommandStatusProgress = Commands.LoadCommand(this.InterfaceClass, "", "status_progress", "", null);
			CommandStatusProgress.SetPersistantParent(this.InterfaceClass);

			CommandStatusLabel = Commands.LoadCommand(this.InterfaceClass, "Ready", "status_label1", "", null);
			CommandStatusLabel.SetPersistantParent(this.InterfaceClass);

			toolStripGeneral.Items.Add(CommandSave.CreateToolButton());
			toolStripGeneral.Items.Add(CommandSaveAll.CreateToolButton());
			toolStripGeneral.Items.Add(CommandOpenProject.CreateToolButton());

			toolStripGeneral.Items.Add(new ToolStripSeparator());
			toolStripGeneral.Items.Add(CommandCut.CreateToolButton());
			toolStripGeneral.Items.Add(CommandCopy.CreateToolButton());
			toolStripGeneral.Items.Add(CommandPaste.CreateToolButton());

			toolStripGeneral.Items.Add(new ToolStripSeparator());
			toolStripGeneral.Items.Add(CommandUndo.CreateToolButton());
			toolStripGeneral.Items.Add(CommandRedo.CreateToolButton());

			menuEdit.DropDownItems.Add(CommandUndo.CreateMenuItem());
			menuEdit.DropDownItems.Add(CommandRedo.CreateMenuItem());
			menuEdit.DropDownItems.Add(new ToolStripSeparator());
			menuEdit.DropDownItems.Add(CommandCut.CreateMenuItem());
			menuEdit.DropDownItems.Add(CommandCopy.CreateMenuItem());
			menuEdit.DropDownItems.Add(CommandPaste.CreateMenuItem());
			menuEdit.DropDownItems.Add(CommandDelete.CreateMenuItem());
            menuEdit.DropDownItems.Add(new ToolStripSeparator());
			menuEdit.DropDownItems.Add(CommandSelectAll.CreateMenuItem());
            // menuFile and menuFileNew come from InitializeComponent, so these items follow the
            // New entry that the designer already placed.
            menuFileNew.DropDownItems.Add(CommandNewProject.CreateMenuItem());
            menuFileNew.DropDownItems.Add(CommandNewFromWizard.CreateMenuItem());

            menuFile.DropDownItems.Add(CommandCloseProject.CreateMenuItem());
            menuFile.DropDownItems.Add(CommandOpenProject.CreateMenuItem());

            menuFile.DropDownItems.Add(new ToolStripSeparator());
            menuFile.DropDownItems.Add(CommandCloseDocument.CreateMenuItem());
            menuFile.DropDownItems.Add(new ToolStripSeparator());

			menuFile.DropDownItems.Add(CommandSave.CreateMenuItem());
			menuFile.DropDownItems.Add(CommandSaveAs.CreateMenuItem());
			menuFile.DropDownItems.Add(CommandSaveAll.CreateMenuItem());
            menuFile.DropDownItems.Add(new ToolStripSeparator());

			menuFile.DropDownItems.Add(CommandImport.CreateMenuItem());
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            // Created here rather than in the designer. The EditorConfig project events used in
            // OnFirstShown therefore have to be subscribed after this method runs.
            this.menuFileRecentProjects = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileRecentProjects.Text = "Recent Projects";
            this.menuFileRecentProjects.Enabled = false;
            menuFile.DropDownItems.Add(menuFileRecentProjects);
            menuFile.DropDownItems.Add(new ToolStripSeparator());
            menuFile.DropDownItems.Add(CommandExit.CreateMenuItem());

			menuHelp.DropDownItems.Add(CommandHelpLanguage.CreateMenuItem());
			menuHelp.DropDownItems.Add(new ToolStripSeparator());
			menuHelp.DropDownItems.Add(CommandHelpSEARCH.CreateMenuItem());
			menuHelp.DropDownItems.Add(CommandHelpTOC.CreateMenuItem());
			menuHelp.DropDownItems.Add(CommandHelpINDEX.CreateMenuItem());

			menuHelp.DropDownItems.Add(new ToolStripSeparator());
			menuHelp.DropDownItems.Add(CommandContactSupport.CreateMenuItem());
			menuHelp.DropDownItems.Add(CommandGoForum.CreateMenuItem());

			menuHelp.DropDownItems.Add(new ToolStripSeparator());
            menuHelp.DropDownItems.Add(CommandLicenceManager.CreateMenuItem());

            menuHelp.DropDownItems.Add(new ToolStripSeparator());
			menuHelp.DropDownItems.Add(CommandAbout.CreateMenuItem());

			// status strip
			statusStripStatus.Items.Add(CommandStatusLabel.CreateToolStatusLabel());
			statusStripStatus.Items.Add(CommandStatusProgress.CreateToolProgressBar());
			// Enabled at once because no project or document state controls the progress bar.
			CommandStatusProgress.SetEnabled(this.InterfaceClass, true);

            // tools
            Belrivel.IHM.Menu mTools = Menus.QueryMenu("Tools", true);
            CommandDevicesSettings = Commands.LoadCommand(this.InterfaceClass, "Devices/Plugins Default Settings", "devicepluginsdefautsettings", "Tools", null);
            CommandDevicesSettings.SetPersistantParent(this.InterfaceClass);

            mTools.DropDownItems.Add(CommandDevicesSettings.CreateMenuItem());
            
            // update menus (enable, check, etc ...)
			UpdateMenus();
		}

        #endregion 

        /// <summary>
        /// CloseHandles runs whether disposing is true or false, so the instance event is released
        /// even when only the unmanaged path runs.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			CloseHandles();

			base.Dispose( disposing );
		}

		#region Project gestion

		/// <summary>
		/// The last project folder and current file path are updated before the open is tried, so
		/// they change even when the open fails. CreateProject runs CloseProject again, which does
		/// nothing here because Project is already null. If ConstructFromFile returns false the new
		/// project is closed again; an exception shows a message and also clears the current
		/// project.
		/// </summary>
		void OpenProject(string FileName)
		{
			Folders.LastProjectFolder = System.IO.Path.GetDirectoryName(FileName);
			Files.CurrentProjectFilePath = FileName;

			if (this.CloseProject())
			{
				CreateProject();

				try
				{
                    // Only a successful load puts the file at the top of the recent list and makes
                    // it the current project.
                    if (this.Project.ConstructFromFile(FileName))
                    {
                        EditorConfig.AddLastOpenProject(FileName);
                        EditorConfig.CurrentProject = FileName;
                    }
                    else
                    {
                        this.CloseProject();
                    }
				}
				catch (Exception e)
				{
                    System.Windows.Forms.MessageBox.Show(Strings.UnableToCompleteActionDueTo + "\n" + e.ToString());
					CloseProject();
					EditorConfig.CurrentProject = "";
				}
			}

			// set toobar to the correct position
			toolStripGeneral.Location = new Point(3, 0);

		}

		/// <summary>
		/// Shows the open dialog for project files, starting in the last project folder if one is
		/// set, and passes the chosen file to OpenProject, which records the folder itself.
		/// </summary>
		private void menuFileOpen_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog OpenDialog = new OpenFileDialog();
			OpenDialog.AddExtension = true;
			OpenDialog.CheckFileExists = true;
			OpenDialog.CheckPathExists = true;
			OpenDialog.Filter = "Marilou project files (*.MDSP)|*.mdsp|All files (*.*)|*.*";
			OpenDialog.Multiselect = false;
			OpenDialog.Title = Strings.OpenProject;

			if (Folders.LastProjectFolder != "")
				OpenDialog.InitialDirectory = Folders.LastProjectFolder;

			if (OpenDialog.ShowDialog() == DialogResult.OK)
				OpenProject(OpenDialog.FileName);

		}
		#endregion

		#region Not naged code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{

            this.DocumentsTab = new Crownwood.DotNetMagic.Controls.TabControl();
            this.menuControl1 = new System.Windows.Forms.MenuStrip();
            this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.menuFileNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStripStatus = new System.Windows.Forms.StatusStrip();
            this.toolStripGeneral = new System.Windows.Forms.ToolStrip();
            this.menuControl1.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // DocumentsTab
            // 
            this.DocumentsTab.Appearance = Crownwood.DotNetMagic.Controls.VisualAppearance.MultiDocument;
            this.DocumentsTab.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            this.DocumentsTab.Location = new System.Drawing.Point(292, 95);
            this.DocumentsTab.Multiline = true;
            this.DocumentsTab.Name = "DocumentsTab";
            this.DocumentsTab.OfficeDockSides = false;
            this.DocumentsTab.OfficeHeaderBorder = true;
            this.DocumentsTab.ShowDropSelect = false;
            this.DocumentsTab.Size = new System.Drawing.Size(349, 290);
            this.DocumentsTab.Style = Crownwood.DotNetMagic.Common.VisualStyle.IDE2005;
            this.DocumentsTab.TabIndex = 2;
            this.DocumentsTab.TextTips = true;
            // 
            // menuControl1
            // 
            this.menuControl1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.menuControl1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFile});
            this.menuControl1.Location = new System.Drawing.Point(0, 0);
            this.menuControl1.Name = "menuControl1";
            this.menuControl1.Size = new System.Drawing.Size(912, 24);
            this.menuControl1.TabIndex = 10;
            this.menuControl1.Text = "menus";
            // 
            // menuFile
            // 
            this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuFileNew});
            this.menuFile.Name = "menuFile";
            this.menuFile.Size = new System.Drawing.Size(35, 20);
            this.menuFile.Text = "File";
            // 
            // menuFileNew
            // 
            this.menuFileNew.Name = "menuFileNew";
            this.menuFileNew.Size = new System.Drawing.Size(106, 22);
            this.menuFileNew.Text = "New";
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.DocumentsTab);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.statusStripStatus);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(912, 611);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(912, 661);
            this.toolStripContainer1.TabIndex = 11;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripGeneral);
            // 
            // statusStripStatus
            // 
            this.statusStripStatus.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStripStatus.Location = new System.Drawing.Point(0, 589);
            this.statusStripStatus.Name = "statusStripStatus";
            this.statusStripStatus.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.statusStripStatus.Size = new System.Drawing.Size(912, 22);
            this.statusStripStatus.TabIndex = 3;
            this.statusStripStatus.Text = "statusStrip1";
            // 
            // toolStripGeneral
            // 
            this.toolStripGeneral.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripGeneral.Location = new System.Drawing.Point(3, 0);
            this.toolStripGeneral.Name = "toolStripGeneral";
            this.toolStripGeneral.Size = new System.Drawing.Size(41, 25);
            this.toolStripGeneral.TabIndex = 0;
            this.toolStripGeneral.Text = "toolStripGeneral";
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ClientSize = new System.Drawing.Size(912, 685);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.menuControl1);
            this.Name = "Form1";
            this.Text = "Marilou Robotics Studio";
            this.Shown += new System.EventHandler(this.OnFirstShown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.menuControl1.ResumeLayout(false);
            this.menuControl1.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		#region Main entry

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
        [STAThread]
		static void Main(string [] args) 
        {
            // bSuccess collects the result of the native 3D check, and bException records a throw
            // from it. Either one stops startup before any form is made.
            bool bSuccess = true;
			bool bException = false;
			string sException = "";

			//
			// check for some important libraries
			//

			string log = "Marilou.exe: ckeck startup\n";
			// DirectX 9.0 requested
			try
			{
				string sError = "";
				log += "Marilou.exe: attempting to load Marilou.CStoCPP3D\n";
				// sError is passed by reference and is appended to the log only when the check
				// fills it.
				bool bTry = Belrivel.CStoCPP3D.Checkup.Check(ref sError);
				bSuccess &= bTry;
				log += "Marilou.exe: Marilou.CStoCPP3D returned " + bTry.ToString() + "\n";

				if (sError != "")
					log += "Marilou.exe: Marilou.CStoCPP3D error text: " + sError + "\n";
			}
			catch (Exception e)
			{
				log += "Marilou.exe: error: exception detected";
				bException = true;
				sException = e.ToString();
			}

			// The message shows the accumulated log and, if there was one, the exception text.
			// Then Main returns without running the application.
			if (!bSuccess || bException)
			{
				string msg = "Unable to load some DLL(s).\n\n" +
				"Usually, this error is the result of missing some DIRECTX files: download the DirectX update from Marilou downloads" +
				" pages, or, download Marilou installer that contains the DirectX update.\n\n";

				if (log != "") msg += "Log: \n" + log + "\n\n";
				if (sException != "") msg += "The exception is:\n" + sException;

				string title = "Marilou Robotics Studio Startup";

				MessageBox.Show(msg,
					title, 
					MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			try
			{
                bool bStart = true;

				Application.EnableVisualStyles();

				// init statics from the installation root folder
				// The root is the parent of the folder holding the studio's assembly (not the
				// process, which under Mono is the runtime). For example, C:\App\bin\Belrivel.exe
				// gives C:\App.
				string sRootFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				// Moves one level up from the assembly folder; GetFullPath then resolves the "..".
				sRootFolder += "\\..";
				sRootFolder = System.IO.Path.GetFullPath(sRootFolder);
				Belrivel.Static.Tools.StartupStatics(sRootFolder);

				// possible commandline options
				// /li = license import (start of license import process)
				// /project:<file> = project to open at startup

				// options
				for (int i = 0; i < args.Length; i++)
				{
					string S = args[i];

					// Each argument is echoed to the console with its index.
					Console.WriteLine("arg " + i.ToString() + " "  + S);

					// "/li" clears bStart and calls NI.DoInstall, so no form opens for that run.
					// StartLicenceManager starts a process with this switch.
					if (S.ToLower() == "/li")
					{
						bStart = false;
						BelrivelNI.NI.DoInstall();
					}
					else if (S.ToLower().StartsWith("/project:"))
					{
						// Removing the first nine characters, the length of "/project:", leaves
						// the path. For example, "/project:C:\r\a.mdsp" gives "C:\r\a.mdsp".
						// OnFirstShown opens it in place of the saved current project.
						EditorConfig.CommandLineProject = S.Remove(0, 9);
					}
				}

				if (bStart)
					Application.Run(new Form1());
			}
			catch (Exception e)
			{
                // Any exception from startup or from the form's message loop ends up in this
                // message box.
                System.Windows.Forms.MessageBox.Show(e.ToString());
			}

		}
		#endregion
        
		#region IHM part activation manager

		/// <summary>
		/// The InterfaceClass check is needed because activation events can arrive after OnLoad has
		/// created IHMActiveParts but before OnFirstShown has created the interface helper and the
		/// commands.
		/// </summary>
		private void IHMActiveParts_ActiveIHMPartActived(object sender, EventArgs e)
		{
			ActiveIHMPart AIHMP = sender as ActiveIHMPart;

			// last one
			LastIHMActivePart = AIHMP;

			if (this.InterfaceClass != null)
			{
				CommandCloseDocument.SetEnabled(this.InterfaceClass, (Belrivel.IHM.Documents.ActiveDocument != null));
			}
		}

		private void IHMActiveParts_NoActiveIHMPart(object sender, EventArgs e)
		{
			LastIHMActivePart = null;

			// Only menuEdit is disabled here. Nothing in this file turns it back on when a part
			// becomes active again.
			menuEdit.Enabled = false;
		}
		#endregion

		#region Form events

		/// <summary>
		/// Runs before the form is shown. It builds panels and logs, then requires the licence
		/// check (or a licence installed after asking the user) and a non-zero render handle. A
		/// failure on either calls ExitNoSavingConfig, so OnFirstShown must check IsDisposed.
		/// </summary>
		void OnLoad(object sender, System.EventArgs e)
		{
			//
			// manager
			//
			IHMActiveParts = new ActiveIHMParts();
			IHMActiveParts.ActiveIHMPartActived += new EventHandler(IHMActiveParts_ActiveIHMPartActived);
			IHMActiveParts.NoActiveIHMPart += new EventHandler(IHMActiveParts_NoActiveIHMPart);

			//
			// create our IHM manager
			//
			IHMManager = new Manager(DocumentsTab, menuControl1, statusStripStatus, toolStripContainer1, toolStripContainer1.ContentPanel, DocumentsTab);

			//
			// create dockable panels (Add, Modify, Display, Outputs)
			//
			AddPanel = new DockingPanel(IHMManager, Strings.Add, "add", Crownwood.DotNetMagic.Docking.State.DockRight);
			AddPanel.ImageList = MImageList_PHXboxlevel1.GetImageList();
			AddPanel.ImageIndex = (int)MImageList_PHXboxlevel1.index.create;

			// Modify and Display are built from AddPanel rather than from the manager. Messages is
			// built from OutputsPanel in the same way.
			ModifyPanel = new Belrivel.IHM.DockingPanel(AddPanel, Strings.Modify, "modify");
			ModifyPanel.ImageList = MImageList_PHXboxlevel1.GetImageList();
			ModifyPanel.ImageIndex = (int)MImageList_PHXboxlevel1.index.properties;

			DisplayPanel = new Belrivel.IHM.DockingPanel(AddPanel, Strings.Display, "display");
			DisplayPanel.ImageList = MImageList_PHXboxlevel1.GetImageList();
			DisplayPanel.ImageIndex = (int)MImageList_PHXboxlevel1.index.display;

			//
			// dockable panels (Outputs)
			//
			OutputsPanel = new DockingPanel(IHMManager, Strings.Output, "output", Crownwood.DotNetMagic.Docking.State.DockBottom);

			OutputsMessagesPanel = new DockingPanel(OutputsPanel, Strings.Messages, "messages");

			//
			// put all other panels in same group (Explorer)
			//
			ExplorerPanel = new DockingPanel(IHMManager, Strings.Explorer, "explorer", Crownwood.DotNetMagic.Docking.State.DockLeft);


            Logs = new Logs();

			// Two separate logs are created: the Outputs class and the Messages class. Startup
			// progress goes to the Messages log.
			LogOutput = Logs.NewLog(Logs.ClassOutputs);
			LogMessages = Logs.NewLog(Logs.ClassMessages);

			// may be we should activate output after we got an error or a warning
			// at this time we believe activating output in this section is just fine
			LogMessages.ToFront();

			LogMessages.Write("Starting engine ...");

			Engine = new Belrivel.CStoCPP3D.Engine();
			string sError = "";

			bool bAllowStartup = false;

			if (BelrivelNI.NI.DoCheck())
			{
				bAllowStartup = true;
			}
			else
			{
				// When NI.DoCheck fails, the user is asked. Answering No, or an install that
				// returns false, leaves bAllowStartup false.
				if (System.Windows.Forms.MessageBox.Show("Licence file not found or invalid.\nDo you want to install new licence file ?", "Marilou Licence Manager", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
				{
					if (BelrivelNI.NI.DoInstall())
					{
						bAllowStartup = true;
					}
				}
			}

			if (bAllowStartup)
			{
				// sError is filled by Startup and shown only when the returned handle is zero.
				RenderHandle = Engine.Startup(ref sError);
				if (RenderHandle != 0)
				{
					// Binds the engine's primary surface to this form's window handle.
					Engine.CreatePrimaryDeviceSurface(this.Handle, true);

					LogMessages.WriteLine("OK");
				}
				else
				{
					MessageBox.Show("Unable to start 3D engine: \n" + sError, "Marilou Robotics Studio");
					ExitNoSavingConfig();
				}
			}
			else
				ExitNoSavingConfig();

		}

		protected override void WndProc(ref Message m)
		{
			// The device is checked on each non-client paint, but only after OnLoad has created
			// the engine and got a non-zero handle.
			if ((m.Msg==(int)Winmsgs.WM_NCPAINT)&&(Engine != null)&&(RenderHandle!=0))
			{
				uint canSaveAccess = 0;

				// A failed check resets the device in this order: document Direct3D objects are
				// released first, the device is reset, then the objects are recreated. Recreating
				// them before the reset would leave them on the old device.
				if( ! Engine.CheckD3DDevice(RenderHandle, ref canSaveAccess))
				{
					Console.WriteLine("Marilou: ask for reset D3D device");
                    Belrivel.IHM.Documents.DisposeD3DObjects();
					Engine.ResetD3DDevice(RenderHandle);
                    Belrivel.IHM.Documents.RestoreD3DObjects();
					
				}
			}

			base.WndProc (ref m);
		}

		/// <summary>
		/// first time form is shown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnFirstShown(object sender, System.EventArgs e)
		{
			// Mono still raises Shown after OnLoad closed the form (licence refused, engine down),
			// where Windows does not: nothing past those checks may run then.
			if (this.IsDisposed)
				return;

			// it is the best place to put your startup code as the Engine has allready rendered
			// an image (so behing display should be better and no more black flicker)
			Belrivel.Loader.Loader.Startup(this.RenderHandle);

			// load plugins
			LoadPlugins();

            // load autoplugins
            LoadAutoPlugins();

            // prepare documents filter
            CreateOpenableDocumentsFilter();

            // WARNING: this is important because of the documentation code
			System.IO.Directory.SetCurrentDirectory(Folders.BinFolder);

			//
			// create our interface helper
			//
			InterfaceClass = new Interface(this);

			// Must follow the creation of InterfaceClass, because nearly every command here is
			// loaded with it or given it as persistent parent. It must also come before the
			// EditorConfig subscriptions below, because it creates menuFileRecentProjects, which
			// their handlers change.
			PrepareMenus();

			//
			// read config
			//

			EditorConfig.EventProjectAdded += new EditorConfig.SimpleString(this.EditorConfig_EventProjectAdded);
            // Both handlers are attached before Read, so any project-added event raised while the
            // configuration is read already reaches the menu.
            EditorConfig.EventProjectRemoved += new EditorConfig.SimpleString(this.EditorConfig_EventProjectRemoved);

			// should be from installation
			EditorConfig.Read();

			// startup (open proper project ?)
			if (EditorConfig.CommandLineProject != "")
			{
                // Clearing the saved current project first means a failed command-line open does
                // not leave the earlier project marked as current.
                EditorConfig.CurrentProject = "";
				OpenProject(EditorConfig.CommandLineProject);
			}
			else if (EditorConfig.CurrentProject != "")
				OpenProject(EditorConfig.CurrentProject);

			// in last steps: refresh interface
			UpdateMenus();

			// update form title
			DoFormTitle();
		}

        /// <summary>
        /// Gives the loader a fixed list of five assembly names in this order. These are bare file
        /// names, so the loader must resolve them.
        /// </summary>
        void LoadPlugins()
        {
            LogMessages.WriteLine("Loading plugins ...");

            // load loader plugins & device plugins (includes plugins in \plugins\standards)

            System.Collections.ArrayList Files = new System.Collections.ArrayList();

            Files.Add("Belrivel.Material.dll");
            Files.Add("Belrivel.PHX.dll");
            Files.Add("ImportVRML.dll");
            Files.Add("ImportWBT.dll");
            Files.Add("Belrivel.HTMLDocument.dll");

            Belrivel.Loader.Loader.LoadFiles(Files);
        }

        /// <summary>
        /// Returns the paths of files in Folder alone (no subfolders) that match Filter, as
        /// Directory.GetFiles gave them. Two kinds are left out: files ending in ".mtemp.dll",
        /// which are also deleted, and files named in the folder's IgnoreList.txt when
        /// CheckIgnoreList is true.
        /// </summary>
        ArrayList GetFiles(string Folder, string Filter, bool CheckIgnoreList)
        {
			string[] sFiles = System.IO.Directory.GetFiles(Folder, Filter, System.IO.SearchOption.TopDirectoryOnly);
			System.Collections.ArrayList Results = new System.Collections.ArrayList();

			// ignores
			System.Collections.ArrayList ToIgnore = new System.Collections.ArrayList();
			if (CheckIgnoreList)
			{
				// read ignore list
				try
				{
					// A missing or unreadable ignore list throws. The catch leaves ToIgnore empty,
					// so no files are ignored.
					System.IO.StreamReader sr = System.IO.File.OpenText(Folder + "\\IgnoreList.txt");
					if (sr != null)
					{
                        string sText = sr.ReadToEnd();
						if (sText != "")
						{
							// One entry per line, with CR and LF both used as separators and blank
							// lines dropped. Each entry is made a full path relative to Folder and
							// put in lowercase, so relative names and letter case both match. For
							// example, "old.dll" matches "<Folder>\OLD.dll".
							string[] IgnoreList = sText.Split(new char[] { '\r', '\n' }, 65535, StringSplitOptions.RemoveEmptyEntries);

							foreach (string S in IgnoreList)
							{
                                string sEntryFullPath = Belrivel.Static.Tools.ToFullPath(S, Folder).ToLower();
								ToIgnore.Add(sEntryFullPath); }
						}

						sr.Close();
					}
				}
				catch (Exception)
				{
				}
			}

			// add to the directory file
			foreach (string s in sFiles)
			{
				// let the loader do the job !

				bool bIgnore = false;
				// Compared in lowercase full-path form only. The original path s is what goes into
				// Results.
				string sFileFullPath = Belrivel.Static.Tools.ToFullPath(s, Folder).ToLower();

				// remove temporary files
				if (sFileFullPath.EndsWith(".mtemp.dll"))
				{
					try
					{
						// A failed delete is ignored; the file is still skipped.
						System.IO.File.Delete(s);
					}
					catch (System.Exception)
					{
					}

					bIgnore = true;
				}
				else
				{
					// check ignore
					foreach (string s2 in ToIgnore)
					{
						if (s2 == sFileFullPath)
						{
							bIgnore = true;
							break;
						}
					}
				}

				if (!bIgnore)
					Results.Add(s);
			}

            return Results;
        }

        /// <summary>
        /// Loads in this order: core devices, plugin devices, wizards, compatibility plugins.
        /// Device and compatibility folders are scanned only at top level and use the ignore list.
        /// Wizards are scanned through all subfolders with no ignore list and are passed as a
        /// string array.
        /// </summary>
        void LoadAutoPlugins()
        {
			//
			// core devices
			//
			LogMessages.WriteLine("Loading core devices ...");
			System.Collections.ArrayList Files = GetFiles(Folders.DevicesCoreFolder, "*.dll", true);
			Belrivel.Loader.Loader.LoadFiles(Files);

			//
			// plug-ins devices
			//
			LogMessages.WriteLine("Loading plugins devices ...");
			Files = GetFiles(Folders.DevicesPluginsFolder, "*.dll", true);
			Belrivel.Loader.Loader.LoadFiles(Files);

            //
            // load wizards
            //
            LogMessages.WriteLine("Loading wizards ...");
			string[] sFiles = System.IO.Directory.GetFiles(Folders.WizardsFolder, "*.dll", System.IO.SearchOption.AllDirectories);

			Belrivel.Loader.Loader.LoadFiles(sFiles);

			//
			// prepare startup for compatibility devices
			//
			LogMessages.WriteLine("Loading compatibility ...");
			Files = GetFiles(Folders.CompatibilityPluginsFolder, "*.dll", true);
			Belrivel.Loader.Loader.LoadFiles(Files);
        }

		void CreateOpenableDocumentsFilter()
        {
        }

		#endregion

		#region Menu events

		/// <summary>
		/// process post-init
		/// deliver command to proper control
		/// 
		/// WARNING proper control is not necessarily active control
		/// </summary>
		/// <param name="Command"></param>
		public void OnCommandClick(Belrivel.IHM.Command Command)
		{
			// Dispatches on reference equality with the command fields. A command not listed here
			// is ignored by this method.
			if (Command == CommandNewProject)
			{
                SaveFileDialog SaveDialog = new SaveFileDialog();
				SaveDialog.AddExtension = true;
				SaveDialog.CheckFileExists = false;
				SaveDialog.CheckPathExists = false;
				SaveDialog.OverwritePrompt = true;
				SaveDialog.ValidateNames = true;
				SaveDialog.Filter = "Marilou project files (*.MDSP)|*.mdsp|All files (*.*)|*.*";
				SaveDialog.Title = "Save a project";

				if (Folders.LastProjectFolder != "")
					SaveDialog.InitialDirectory = Folders.LastProjectFolder;

				if (SaveDialog.ShowDialog() == DialogResult.OK)
				{
					// The project is closed only after the user confirms a file. It is then
					// created and saved right away under that name, which also records it as the
					// current and recent project.
					if (CloseProject())
					{
						Folders.LastProjectFolder = System.IO.Path.GetDirectoryName(SaveDialog.FileName);
						Files.CurrentProjectFilePath = SaveDialog.FileName;

						CreateProject();
						this.Project.SaveProjectAs(SaveDialog.FileName);

						EditorConfig.AddLastOpenProject(SaveDialog.FileName);
						EditorConfig.CurrentProject = SaveDialog.FileName;
					}
				}

                // update form title
                DoFormTitle();
			}
			else if (Command == CommandCloseProject)
            {
				// CloseProject already clears the current project; the second clear here has the
				// same effect.
				CloseProject();
				EditorConfig.CurrentProject = "";

                // update form title
                DoFormTitle();
			}
			else if (Command == CommandOpenProject)
			{
				string MProjectExt = "mdsp";

                OpenFileDialog OpenDialog = new OpenFileDialog();
				OpenDialog.AddExtension = true;
				OpenDialog.CheckFileExists = true;
				OpenDialog.CheckPathExists = true;
				// Gives the same filter text as menuFileOpen_Click: the pattern label uses "MDSP"
				// and the pattern uses "mdsp".
				OpenDialog.Filter = "Marilou project files (*." + MProjectExt.ToUpper() + ")|*." + MProjectExt.ToLower() + "|All files (*.*)|*.*";
				OpenDialog.Multiselect = false;
				OpenDialog.Title = "Open Project";

				if (Folders.LastProjectFolder != "")
					OpenDialog.InitialDirectory = Folders.LastProjectFolder;

				if (OpenDialog.ShowDialog() == DialogResult.OK)
				{
					Folders.LastProjectFolder = System.IO.Path.GetDirectoryName(OpenDialog.FileName);
					Belrivel.Static.Files.CurrentProjectFilePath = OpenDialog.FileName;

					OpenProject(OpenDialog.FileName);
					
				}
				
				// update form title
				DoFormTitle();
			}
			else if (Command == CommandExit)
			{
				// CloseProject returns true in every case, so Exit always reaches Close. The
				// configuration is saved in FormClosing.
				if (CloseProject())
				{
					Close();
				}
			}
			else if (Command == CommandImport)
			{
				// create a list of allowed command classes
				System.Collections.ArrayList List = Belrivel.Loader.Loader.QueryPlugins(STDClasses.ClassConfigurablePlugin, STDClasses.ClassServiceConfigurablePluginImporter);

				System.Collections.ArrayList Plugins = new System.Collections.ArrayList();

				OpenFileDialog OpenDialog = new OpenFileDialog();
				OpenDialog.AddExtension = true;
				OpenDialog.CheckFileExists = true;
				OpenDialog.CheckPathExists = true;
				OpenDialog.Filter = "";

				// query all plugins to get it's support commands
				string sAllFilters = "";
				// Each importer plugin is created and loaded, and the descriptions of all its
				// categories are joined with "|". The dialog's Filter takes label|pattern pairs,
				// so each Description must itself be a whole pair. For example, "A|*.abc" and
				// "B|*.xyz" join to "A|*.abc|B|*.xyz". With no importers the filter is empty.
				foreach (Plugin p in List)
				{
					Belrivel.PluginAutoSettings.AutoSettings aap = p.CreateInstance(0) as Belrivel.PluginAutoSettings.AutoSettings;
					if (aap != null)
					{
						aap.LoadInfo = new PluginAutoSettingsLoadInfo();
						aap.LoadInfo.AssemblyFilePath = p.GetAssemblyFilePath();
						aap.OnLoad();

						Plugins.Add(aap);
						System.Collections.ArrayList Categories = aap.GetCategories();

						foreach (AutoSettingsCategory c in Categories)
						{
							if (sAllFilters.Length != 0)
								sAllFilters += "|";
							sAllFilters += c.Description;
						}
					}
				}

				OpenDialog.Filter = sAllFilters;
				OpenDialog.Multiselect = false;
				OpenDialog.Title = "Select File to Import";

				if (Folders.LastImportFolder != "")
					OpenDialog.InitialDirectory = Folders.LastImportFolder;

				if (OpenDialog.ShowDialog() == DialogResult.OK)
				{
					Folders.LastImportFolder = System.IO.Path.GetDirectoryName(OpenDialog.FileName);

					// GetExtension keeps the dot, so category entries must include it too. For
					// example, a file "c:\m\part.ABC" gives ".abc", which matches the entry ".abc"
					// in "x;.abc" after both sides are put in lowercase.
					string sExt = System.IO.Path.GetExtension(OpenDialog.FileName);
					// Each plugin chooses at most its first matching category, but every plugin is
					// tried. More than one plugin can therefore receive the same file.
					foreach (AutoSettings o in Plugins)
					{
						// the plug-in may support multiple categories
						System.Collections.ArrayList Categories = o.GetCategories();

						foreach (AutoSettingsCategory c in Categories)
						{
							bool bCategoryChoosen = false;

							string sCategories = c.Categories.ToLower();
							string[] CatList = sCategories.Split(';');
							foreach (string S in CatList)
							{
								if (S == sExt.ToLower())
								{
									o.ChooseCategory(c, new AutoSettingsCategoryStartupParameters(OpenDialog.FileName));
									bCategoryChoosen = true;
									break;
								}
							}

							if (bCategoryChoosen)
								break;
						}
					}
				}

				// release plugins
				List.Clear();
				Plugins.Clear();
			}
			else if (Command == CommandSaveAll)
			{
				SaveAll();
			}
			else if (Command == CommandSaveAs)
			{
				// directory save dialog
				SaveFileDialog SaveDialog = new SaveFileDialog();

				SaveDialog.AddExtension = true;
				SaveDialog.CheckFileExists = false;
				SaveDialog.CheckPathExists = false;
				SaveDialog.OverwritePrompt = true;
				SaveDialog.ValidateNames = true;

				SaveDialog.Filter = "Marilou project files (*.MDSP)|*.mdsp|All files (*.*)|*.*";
				SaveDialog.Title = "Save a project";

				if (SaveDialog.ShowDialog() == DialogResult.OK)
				{
					// Uses Project without a null check. It relies on Save As being enabled only
					// while a project is loaded, as UpdateMenus sets it.
					this.Project.SaveProjectAs(SaveDialog.FileName);
				}

				// update form title
				DoFormTitle();
			}
			else if (Command == CommandCloseDocument)
			{
				Belrivel.IHM.Document Doc = Belrivel.IHM.Documents.ActiveDocument;
				if (Doc != null)
				{
					Belrivel.IHM.Documents.CloseDocument(Doc);
				}
			}
			else if (Command == CommandNewFromWizard)
			{
				DialogWizard D = new DialogWizard();
				D.ShowDialog();
			}
			else if (Command == CommandHelpLanguage)
			{
				DialogChooseLanguage D = new DialogChooseLanguage();
				D.ShowDialog();
			}
			else if (Command == CommandHelpINDEX)
			{
				// The help file is the documentation file inside the documentation folder. Index,
				// Search and Contents differ only in the navigator they pass to Help.ShowHelp.
				string sHelpFile = Folders.DocumentationFolder + "\\" + Files.DocumentationFile;

				Help.ShowHelp(null, sHelpFile, HelpNavigator.Index);
			}
			else if (Command == CommandHelpSEARCH)
			{
				string sHelpFile = Folders.DocumentationFolder + "\\" + Files.DocumentationFile;
				
				Help.ShowHelp(null, sHelpFile, HelpNavigator.Find, "");
			}
			else if (Command == CommandHelpTOC)
			{
				string sHelpFile = Folders.DocumentationFolder + "\\" + Files.DocumentationFile;
				
				Help.ShowHelp(null, sHelpFile);
			}
            else if (Command == CommandDevicesSettings)
            {
                DialogEditDevicesDefaults z = new DialogEditDevicesDefaults();
                z.ShowDialog();
            }
			else if (Command == CommandAbout)
			{
				DialogAbout D = new DialogAbout();
                D.ShowDialog();
			}
            else if (Command == CommandLicenceManager)
            {
				// Starts a separate process for the licence manager instead of showing a dialog in
				// this one.
				StartLicenceManager();
            }
			else if (Command == CommandContactSupport)
			{
				// The mail body is built as CommercialName-VersionString-Full BuildText. When the
				// licence is time-limited, the limit date in long-date format is appended.
				Belrivel.CommonsManaged.Version V = new Belrivel.CommonsManaged.Version();

				string sBody = V.CommercialName + "-";

				sBody += V.VersionString + "-";

				sBody += "Full";
				sBody += " ";
				sBody += V.BuildText;
				sBody += " ";

				if (V.TimeLimited)
					sBody += ", limited to " + V.LimitedTime.ToString("D");

				// Hands the mailto link to the shell, so the user's default mail client opens it.
				Belrivel.Static.Tools.ShellExecute(System.IntPtr.Zero, "open", "mailto:support@vendor.example?subject=Help requested&body="+sBody, "", "", 1);

			}
			else if (Command == CommandGoForum)
			{
				string url = "http://forum.vendor.example?req=MARILOU";
				// The forum link is opened by the shell in the default browser.
				Belrivel.Static.Tools.ShellExecute(System.IntPtr.Zero, "open", url, "", "", 1);
			}
		}
		#endregion

		#region Form closing
		/// <summary>
		/// Runs during every Close, including the ones from ExitNoSavingConfig, so the flag decides
		/// whether the configuration is written.
		/// </summary>
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!_bDoNotSaveConfig)
			{
				EditorConfig.Save();
			}

			CloseHandles();
		}
		#endregion

        #region Secutiry

        /// <summary>
        /// Static, so it can be called without a form. It starts Belrivel.exe from the bin folder
        /// with "/li", the switch that Main handles by calling NI.DoInstall and not opening a form.
        /// A false return from Start shows an error; an exception from Start is not caught here.
        /// </summary>
        public static void StartLicenceManager()
        {
            System.Diagnostics.Process PluginProcess = new System.Diagnostics.Process();

            PluginProcess.StartInfo.FileName = System.IO.Path.Combine(Belrivel.Static.Folders.BinFolder, "Belrivel.exe");
            PluginProcess.StartInfo.Verb = "";
            PluginProcess.StartInfo.CreateNoWindow = false;
            PluginProcess.StartInfo.Arguments = "/li";

            if (!PluginProcess.Start())
            {
                MessageBox.Show("Error : Unable to start Marilou.exe /li", "Open Licence Manager", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region Project events

        /// <summary>
        /// Keeps the last folder, the current file path, the recent list and the current project in
        /// step after the project's file path changes, as happens with Save As. An empty path
        /// leaves them unchanged.
        /// </summary>
        void Project_EventFullPathChanged2(object sender, EventArgs e)
        {
            if (this.Project != null)
            {
                string str = this.Project.ProjectFilePath;
                if (str != "")
                {
                    Folders.LastProjectFolder = System.IO.Path.GetDirectoryName(str);
                    Files.CurrentProjectFilePath = str;
                    EditorConfig.AddLastOpenProject(str);
                    EditorConfig.CurrentProject = str;
                }
            }
        }
        #endregion
    }


    #endregion 
}
