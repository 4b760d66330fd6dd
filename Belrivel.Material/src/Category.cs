/*
 * Category is a named tree node: each instance has a name and a list of child categories, which
 * Add fills and Query searches by name. ToString returns the name.
 */
using System;
using System.Collections;

namespace Belrivel.Material
{
	public class Category
	{
		#region Constructors
		public Category(String CategoryName)
		{
			_Name = CategoryName;
			_SubCategories = new ArrayList();
		} 
		#endregion

		#region Public Properties
		public ArrayList SubCategories
		{
			get
			{
				return _SubCategories;
			}
		}

		public String Name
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
		#endregion

		#region Public Methods
		/// <summary>
		/// Scans the direct children only, in insertion order, and returns the first whose Name
		/// equals CategoryName exactly (case-sensitive); returns null when none match.
		/// </summary>
		public Category Query(string CategoryName)
		{
			Category res = null;

			// browse all sub categories
			foreach(Category c in _SubCategories)
			{
				// match ???
				if (c.Name == CategoryName)
				{
					res = c;
					break;
				}
			}

			return res;
		}

		public void Add(Category c)
		{
			_SubCategories.Add(c);
		}

		public override string ToString()
		{
			return _Name;
		} 
		#endregion

		#region Private Attributes
		private String _Name;
		private ArrayList _SubCategories; 
		#endregion
	}
}
