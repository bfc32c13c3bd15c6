/*
 * Static entry point shared by the add-in's code. It holds the add-in connection and, built from
 * it, name-keyed caches of wrappers for every form and report in the current project, plus access
 * to the current database. The Addin must be assigned before AllForms, AllReports, CurrentDb, Name
 * or IsOpen are read, since each of them goes through it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;


namespace MelreTia
{
	public static class ThisDatabase
	{
		private static Connect _addin;
		public static Connect Addin
		{
			get { return _addin; }
			// Only the first non-null assignment takes effect; later sets are ignored once a
			// connection is held.
			set
			{
				if (_addin == null)
				{
					_addin = value;
				}
			}
		}

		public class Surfaces<TSurface>
		{
			protected Dictionary<string, TSurface> _surfaces = new Dictionary<string, TSurface>();

			/// <summary>
			/// Duplicate names are ignored, so the first surface added under a name is kept.
			/// </summary>
			protected void Add(string name, TSurface surface)
			{
				if (!_surfaces.ContainsKey(name))
				{
					_surfaces.Add(name, surface);
				}
			}

			public TSurface this[string name]
			{
				// An unknown name throws KeyNotFoundException.
				get { return _surfaces[name]; }
			}
		}

		private class Forms : Surfaces<AccessForm>
		{
			public new void Add(string name, AccessForm surface)
			{
				base.Add(name, surface);
			}
		}
		private static Forms _forms = null;
		public static Surfaces<AccessForm> AllForms
		{
			get
			{
				// Built once, on the first read, from the project's AllForms collection; forms
				// created later are not added to the cache.
				if (_forms == null)
				{
					_forms = new Forms();
					foreach (AccessObject accessObject in _addin.Application.CurrentProject.AllForms)
					{
            _forms.Add(accessObject.Name, new AccessForm(accessObject.Name));
          }
				}
				return _forms;
			}
		}

		private class Reports : Surfaces<AccessReport>
		{
			public new void Add(string name, AccessReport surface)
			{
				base.Add(name, surface);
			}
		}
		private static Reports _reports = null;
		public static Surfaces<AccessReport> AllReports
		{
			get
			{
				// Same one-time build as AllForms, but over the project's reports.
				if (_reports == null)
				{
					_reports = new Reports();
					foreach (AccessObject accessObject in _addin.Application.CurrentProject.AllReports)
					{
            _reports.Add(accessObject.Name, new AccessReport(accessObject.Name));
          }
        }
        return _reports;
      }
    }

		/// <summary>
		/// Gets and the current database object
		/// </summary>
		public static Database CurrentDb
		{
			// Calls CurrentDb() on every read, so each access gets a new Database object from
			// Access.
			get { return _addin.Application.CurrentDb(); }
		}

		/// <summary>
		/// Gets the database objects full path and name
		/// </summary>
		public static string Name
		{
			get { return CurrentDb.Name; }
		}

		private static bool _isOpen = false;
		/// <summary>
		/// Gets or sets if the database is open
		/// </summary>
		public static bool IsOpen
		{
			get
			{
				// An empty project path means no project is open, and that resets the flag to
				// false whatever value was last set.
				if (_addin.Application.CurrentProject.FullName == (string.Empty))
				    _isOpen = false;
				return _isOpen;
			}
			set { _isOpen = value; }
		}

		/// <summary>
		/// Releases the com object holding the handle to the database
		/// </summary>
		public static void ReleaseComObject(object accessObject)
		{
			// A null argument is skipped, and any exception thrown by the release is swallowed.
			try
			{
				if (accessObject != null)
				{
					Marshal.FinalReleaseComObject(accessObject);
				}
			}
			catch (Exception)
			{}

		}

    public static DatabaseConfiguration Configuration = new DatabaseConfiguration();
	}
}
