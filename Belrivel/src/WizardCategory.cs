/*
 * Builds a tree of named wizard categories, where each node holds its child categories and a list
 * of plugin settings categories. Children are found by a case-insensitive name match.
 */
using System;
using Belrivel.PluginAutoSettings;
using System.Collections;

namespace Belrivel
{
    public class WizardCategory
    {
        private System.Collections.ArrayList _WizardPluginCategories;
        private System.Collections.ArrayList _SubCategories;
        private string _CategoryName;
        public WizardCategory(string CategoryName)
        {
            _CategoryName = CategoryName;
            _SubCategories = new ArrayList();
            _WizardPluginCategories = new ArrayList();
        }
        public void AddWizardPluginCategory(WizardAutoSettingsCategory c)
        {
            _WizardPluginCategories.Add(c);
        }
        /// <summary>
        /// Returns the live list rather than a copy, so a caller's changes alter this category.
        /// </summary>
        public ArrayList GetWizardPluginCategories()
        {
            return _WizardPluginCategories;
        }
        public string GetCategoryName()
        {
            return _CategoryName;
        }
        public void Add(WizardCategory c)
        {
            _SubCategories.Add(c);
        }
        public ArrayList GetSubCategories()
        {
            return _SubCategories;
        }
        /// <summary>
        /// Searches direct children only, not deeper levels; the first match wins when names
        /// repeat, and it returns null when none match.
        /// </summary>
        public WizardCategory Query(string Name) 
        {
            WizardCategory c = null;
            foreach (WizardCategory l in _SubCategories)
            {
                if (l.GetCategoryName().ToLower() == Name.ToLower())
                {
                    c = l;
                    break;
                }
            }
            return c;
        }
    }
    enum DisplayTypes
    {
        Core = 0x0001,
        Plugin = 0x0002,
        /// <summary>
        /// The bits combine to 0x0003, so All includes both Core and Plugin.
        /// </summary>
        All = Core | Plugin
    }
}
