/*
 * Supplies the program's user-facing text in French, English or Spanish through one static switch.
 * A single static field holds the active language. ChooseLangage sets it, and every getter casts
 * it to int and uses it to index a private three-entry array with one entry per language in enum
 * order. Nothing is cached, so a change of language affects each later read across the whole
 * process, while strings already read keep the text they were given. Several entries are
 * composite-format templates with numbered placeholders that callers fill in.
 */
using System;
using System.Linq;

namespace Belrivel
{
    /// <summary>
    /// The numeric values are array indexes: FR reads entry 0, EN entry 1 and ES entry 2 of every
    /// string array, so the order of the members and the order of the array entries must stay in
    /// step.
    /// </summary>
    public enum Langage
    {
        FR = 0,
        EN = 1,
        /// <summary>
        /// A new language needs the next index here and one more entry appended to every array
        /// below; otherwise its getters throw IndexOutOfRangeException.
        /// </summary>
        ES = 2,
    }

    /// <summary>
    /// The class is not static, but all its members are, so they are reached through the type name
    /// and every caller shares the same selected language.
    /// </summary>
    public class Strings
    {    
        /// <summary>
        /// Starts as EN, so every getter returns the second array entry until ChooseLangage is
        /// called.
        /// </summary>
        private static Langage SelectedLangage = Langage.EN;

        /// <summary>
        /// Stores the value as given; an undefined value such as (Langage)3 passes through here and
        /// then makes each getter throw IndexOutOfRangeException on its next read.
        /// </summary>
        public static void ChooseLangage(Langage l)
        {
            SelectedLangage = l;
        }

        /// <summary>
        /// Each private array pairs with the public getter after it, with entries listed French,
        /// English, Spanish to match the enum values.
        /// </summary>
        private static string[] _Add = new string[] { "Ajouter", "Add", "" };
        /// <summary>
        /// Reads the active language on every call, so with the default EN it returns "Add", and
        /// after ChooseLangage(Langage.FR) it returns "Ajouter".
        /// </summary>
        public static string Add { get { return _Add[(int)SelectedLangage]; } }


        //“Le fichier {0} n'est pas un document de type '{1}'
        private static string[] _BadDocumentType = new string[] { "Le fichier {0} n'est pas un document de type '{1}'",
                                                                   "The file {0} is not a '{1}' document type",
                                                                   "",
                                                                    };
        /// <summary>
        /// A template with two placeholders: string.Format(BadDocumentType, "a.xml", "PHX") under
        /// EN gives "The file a.xml is not a 'PHX' document type".
        /// </summary>
        public static string BadDocumentType { get { return _BadDocumentType[(int)SelectedLangage]; } }

        /// <summary>
        /// {0} takes the name of the type that could not be instantiated.
        /// </summary>
        private static string[] _CannotCreateInstanceOf = new string[] {"impossible de créer une instance de type {0}","cannot create {0} type instance",""};
        public static string CannotCreateInstanceOf { get { return _CannotCreateInstanceOf[(int)SelectedLangage]; } }

        private static string[] _Display = new string[] { "Afficher", "Display", "" };
        public static string Display { get { return _Display[(int)SelectedLangage]; } }

        private static string[] _Explorer = new string[] { "Explorateur", "Explorer", "" };
        public static string Explorer { get { return _Explorer[(int)SelectedLangage]; } }

        private static string[] _InvalidPropertyType = new string[] {"Type '{0}' invalide pour la propriété '{1}'","Invalid type '{0}' for property {1}",""};
        public static string InvalidPropertyType { get { return _InvalidPropertyType[(int)SelectedLangage]; } }

        private static string[] _InvalidNode = new string[]{"Type de noeud '{0}' invalide","Invalid node '{0}'",""};
        public static string InvalidNode { get { return _InvalidNode[(int)SelectedLangage]; } }

        /// <summary>
        /// {0} takes the node class and {1} its name, in the same order in both filled entries, so
        /// one argument list serves either language.
        /// </summary>
        private static string[] _InvalidTreeNode = new[] { "Noeud classe='{0}' nom='{1}' invalide pour l'explorateur de solution", "Invalid node class='{0}' name='{1}' for solution explorer", "" };
        public static string InvalidTreeNode { get { return _InvalidTreeNode[(int)SelectedLangage]; } }

        private static string[] _Loaded = new string[]{"chargé","loaded",""};
        public static string Loaded { get { return _Loaded[(int)SelectedLangage]; } }

        private static string[] _Messages = new string[] { "Messages", "Messages", "" };
        public static string Messages { get { return _Messages[(int)SelectedLangage]; } }

        /// <summary>
        /// {0} is the missing marker and {1} the node where it was expected.
        /// </summary>
        private static string[] _MissingKeyWordInXML = new string[]{"Le marqueur '{0}' est manquant dans le noeud {1}","Missing '{0}' marker in node {1}",""};
        public static string MissingKeyWordInXML { get { return _MissingKeyWordInXML[(int)SelectedLangage]; } }

        /// <summary>
        /// Takes four arguments in a fixed order: document name, category, plugin class and plugin
        /// service. A string.Format call with fewer than four arguments throws FormatException.
        /// </summary>
        private static string[] _MissingDocumentPlugin = new string[] { "Impossible de trouver le plugin nécessaire à la création du document '{0}' : category='{1}', pluginclass='{2}', pluginservice='{3}'", "Unable to find required plugin to create document '{0}' : category='{1}', pluginclass='{2}', pluginservice='{3}'", "" };
        public static string MissingDocumentPlugin { get { return _MissingDocumentPlugin[(int)SelectedLangage]; } }

        private static string[] _Modify = new string[] { "Modifier", "Modify", "" };
        public static string Modify { get { return _Modify[(int)SelectedLangage]; } }

        private static string[] _New = new string[] { "Nouveau", "New", "" };
        public static string New { get { return _New[(int)SelectedLangage]; } }

        private static string[] _NewFolder = new string[] { "Nouveau dossier", "New folder", ""};
        public static string NewFolder { get { return _NewFolder[(int)SelectedLangage]; } }

        private static string[] _NoModelerFound = new string[] {"Aucun plugin de modélisation n’a été trouvé","Cannot find modeler class type plugin",""};
        public static string NoModelerFound { get { return _NoModelerFound[(int)SelectedLangage]; } }

        private static string[] _NoPHXInDocument = new string[] { "Balise PHX non trouvée dans le fichier du document", "Cannot find phx tag in document file", "" };
        public static string NoPHXInDocument { get { return _NoPHXInDocument[(int)SelectedLangage]; } }

        private static string[] _OpenProject = new string[] { "Ouvrir un projet", "Open a project", "" };
        public static string OpenProject { get { return _OpenProject[(int)SelectedLangage]; } }

        private static string[] _OpenDocument = new string[] { "Ouvrir un document", "Open a document", "" };
        public static string OpenDocument { get { return _OpenDocument[(int)SelectedLangage]; } }

        private static string[] _Output = new string[] { "Sortie", "Output", "" };
        public static string Output { get { return _Output[(int)SelectedLangage]; } }
        private static string[] _Resources = new string[] { "Resources", "Resources", "" };
        public static string Resources { get { return _Resources[(int)SelectedLangage]; } }

        /// <summary>
        /// Carries no placeholder and ends with a colon, so the error text is placed after it
        /// rather than inserted into it.
        /// </summary>
        private static string[] _UnableToCompleteActionDueTo = new string[]{"Impossible de terminer l'action à cause de l'erreur suivante:","Unable to complete action due to:",""};
        public static string UnableToCompleteActionDueTo { get { return _UnableToCompleteActionDueTo[(int)SelectedLangage]; } }

        /// <summary>
        /// Ends with a space in both filled entries, so a plugin name appended by concatenation
        /// stays separated; for example, "Unable to load plugin " + "X" reads "Unable to load
        /// plugin X".
        /// </summary>
        private static string[] _UnableToLoadPlugin = new string[]{"Impossible de charger le plugin ","Unable to load plugin ","" };
        public static string UnableToLoadPlugin { get { return _UnableToLoadPlugin[(int)SelectedLangage]; } }

        /// <summary>
        /// Worded as a question, with {0} for the document whose changes are pending.
        /// </summary>
        private static string[] _WantToSaveDocumentModifications = new[] { "Voulez-vous enregistrer les modifications apportées au document {0} ?", "Do you want to save document '{0}' changes ?", "" };
        public static string WantToSaveDocumentModifications { get { return _WantToSaveDocumentModifications[(int)SelectedLangage]; } }

        private static string[] _AddNewPHX = new string[] { "Ajouter un PHX", "Add new PHX", "" };
        public static string AddNewPHX { get { return _AddNewPHX[(int)SelectedLangage]; } }

        private static string[] _AddNewWorld = new string[] { "Ajouter un mode 3D", "Add new 3D world", "" };
        public static string AddNewWorld { get { return _AddNewWorld[(int)SelectedLangage]; } }

        private static string[] _AddNewSetting = new string[] { "Ajouter une configuration", "Add settings", "" };
        public static string AddNewSetting { get { return _AddNewSetting[(int)SelectedLangage]; } }

        private static string[] _Box = new string[] { "Boîte", "Box", "" };
        public static string Box { get { return _Box[(int)SelectedLangage]; } }

        /// <summary>
        /// The same getter pattern repeats for the shape and 3D labels below. Adding one means a
        /// new three-entry array plus a getter that indexes it with (int)SelectedLangage.
        /// </summary>
        private static string[] _HeightField = new string[] { "Grille d'elevation", "Height field", "" };
        public static string HeightField { get { return _HeightField[(int)SelectedLangage]; } }

        private static string[] _Light = new string[] { "Lumière", "Light", "" };
        public static string Light { get { return _Light[(int)SelectedLangage]; } }

        private static string[] _Plane = new string[] { "Plan", "Plane", "" };
        public static string Plane { get { return _Plane[(int)SelectedLangage]; } }

        private static string[] _Sphere = new string[] { "Sphere", "Sphere", "" };
        public static string Sphere { get { return _Sphere[(int)SelectedLangage]; } }

        private static string[] _Ray = new string[] {"Rayon","Ray",""};
        public static string Ray { get { return _Ray[(int)SelectedLangage]; } }

        private static string[] _Capsule = new string[] { "Capsule", "Capsule", "" };
        public static string Capsule { get { return _Capsule[(int)SelectedLangage]; } }

        private static string[] _Cylinder = new string[]{"Cylindre","Cylinder",""};
        public static string Cylinder { get { return _Cylinder[(int)SelectedLangage]; } }

        private static string[] _Pyramid = new string[] { "Pyramide", "Pyramid", "" };
        public static string Pyramid { get { return _Pyramid[(int)SelectedLangage]; } }

        private static string[] _Ramp = new string[] { "Rampe", "Ramp", "" };
        public static string Ramp { get { return _Ramp[(int)SelectedLangage]; } }

        private static string[] _Cone = new string[] { "Cone", "Cone", "" };
        public static string Cone { get { return _Cone[(int)SelectedLangage]; } }

        /// <summary>
        /// Some labels, such as this one and Sphere, Capsule, Tube and Cone, are spelled the same
        /// in French and English, yet each still needs one entry per language to keep the indexes
        /// aligned.
        /// </summary>
        private static string[] _Rectangle2D = new string[] { "Rectangle2D", "Rectangle2D", "" };
        public static string Rectangle2D { get { return _Rectangle2D[(int)SelectedLangage]; } }

        private static string[] _Tube = new string[] { "Tube", "Tube", "" };
        public static string Tube { get { return _Tube[(int)SelectedLangage]; } }

        private static string[] _Physics = new string[] { "Physique", "Physics", "" };
        public static string Physics { get { return _Physics[(int)SelectedLangage]; } }

        /// <summary>
        /// The view count is fixed in the text here and in FourViews, unlike HorizontalViews and
        /// VerticalViews, which take the count as {0}.
        /// </summary>
        private static string[] _OneView = new string[] { "1 vue", "1 view", "" };
        public static string OneView { get { return _OneView[(int)SelectedLangage]; } }

        private static string[] _FourViews = new string[] { "4 vues", "4 views", "" };
        public static string FourViews { get { return _FourViews[(int)SelectedLangage]; } }

        /// <summary>
        /// Fill {0} with the number of views: string.Format(HorizontalViews, 2) gives "2 horizontal
        /// views" in English and "2 vues horizontales" in French.
        /// </summary>
        private static string[] _HorizontalViews = new string[] { "{0} vues horizontales", "{0} horizontal views", "" };
        public static string HorizontalViews { get { return _HorizontalViews[(int)SelectedLangage]; } }

        private static string[] _ImportPHX = new[] { "Importer un PHX", "Import PHX", "" };
        public static string ImportPHX { get { return _ImportPHX[(int)SelectedLangage]; } }

        private static string[] _ImportWorld = new[] { "Importer un mode 3D", "Import 3D world", "" };
        public static string ImportWorld { get { return _ImportWorld[(int)SelectedLangage]; } }

        private static string[] _NewPHXFile = new[] { "Nouveau fichier PHX", "New PHX file", "" };
        public static string NewPHXFile { get { return _NewPHXFile[(int)SelectedLangage]; } }

        /// <summary>
        /// Same form as HorizontalViews, so a count of 3 yields "3 vertical views" or "3 vues
        /// verticales".
        /// </summary>
        private static string[] _VerticalViews = new string[] { "{0} vues verticales", "{0} vertical views", "" };
        public static string VerticalViews { get { return _VerticalViews[(int)SelectedLangage]; } }

        /// <summary>
        /// A plain sentence with no placeholders, returned for the active language like every other
        /// getter.
        /// </summary>
        private static string[] _SettingsCanBeOverriden = new[] { "Ce parametrage peut etre surchargé dans la configuration du projet, onglet 'Data Overrides'", "These settings can be overriden from Configuration document, 'Data Overrides' panel", "" };
        public static string SettingsCanBeOverriden { get { return _SettingsCanBeOverriden[(int)SelectedLangage]; } }

        
    }
}
