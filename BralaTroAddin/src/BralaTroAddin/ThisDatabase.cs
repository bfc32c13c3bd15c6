/*
 * Holds static, process-wide add-in state: the Connect instance, name-keyed caches of the current
 * project's forms and reports, an open-database flag and the configuration. Every Access-backed
 * member goes through Addin.Application, so Addin must be set before any of them is read. The
 * caches are filled on first read and nothing here resets them.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;
using System.Data.SqlClient;
using Microsoft.SharePoint.Client;
using System.Windows.Forms;

namespace BralaTroAddin
{
  public static class ThisDatabase
  {
    private static Connect _addin;
    public static Connect Addin
    {
      get
      {
        return _addin;
      }
      set
      {
        // Only the first non-null value is kept; later assignments are ignored.
        if (_addin == null)
        {
          _addin = value;
        }
      }
    }

    private static Reports _reports = null;
    public static Surfaces<ReportView> AllReports
    {
      get
      {
        if (_reports == null)
        {
          // Built once on first access, so reports added to the project afterwards are not listed.
          _reports = new Reports();
          foreach (AccessObject accessObject in _addin.Application.CurrentProject.AllReports)
          {
            _reports.Add(accessObject.Name, new ReportView(accessObject.Name));
          }
        }

        return _reports;
      }
    }

    private static Forms _forms = null;
    public static Surfaces<FormView> AllForms
    {
      get
      {
        if (_forms == null)
        {
          _forms = new Forms();
          foreach (AccessObject accessObject in _addin.Application.CurrentProject.AllForms)
          {
            _forms.Add(accessObject.Name, new FormView(accessObject.Name));
          }
        }

        return _forms;
      }
    }

    public static Microsoft.Office.Interop.Access.Dao.Database CurrentDb
    {
      get
      {
        return _addin.Application.CurrentDb();
      }
    }

    public static string Name
    {
      get
      {
        return CurrentDb.Name;
      }
    }

    private static bool _isOpen = false;
    public static bool IsOpen
    {
      get
      {
        // With no project open the flag is forced back to false, so a stale true is never
        // returned.
        if (_addin.Application.CurrentProject.FullName == string.Empty)
          _isOpen = false;

        return _isOpen;
      }
      set
      {
        _isOpen = value;
      }
    }

    public static DatabaseConfiguration Configuration = new DatabaseConfiguration();

    public static void ReleaseComObject(object accessObject)
    {
      if (accessObject != null)
      {
        try
        {
          // Failures, such as passing a non-COM object, are swallowed and the caller gets no
          // signal.
          Marshal.FinalReleaseComObject(accessObject);

        }
        catch (System.Exception)
        {
          // method intentionally left empty
        }
      }
    }

    public class Surfaces<TSurface>
    {
      protected void Add(string name, TSurface surface)
      {
        // Duplicate names are ignored, so the first surface added for a name is kept.
        if (!_surfaces.ContainsKey(name))
        {
          _surfaces.Add(name, surface);
        }
      }

      protected Dictionary<string, TSurface> _surfaces = new Dictionary<string, TSurface>();

      public TSurface this[string name]
      {
        get
        {
          // Throws KeyNotFoundException for a name that is not in the cache.
          return _surfaces[name];
        }
      }
    }

    private class Reports : Surfaces<ReportView>
    {
      /// <summary>
      /// The public Add hides the protected one, so ThisDatabase can fill the cache while callers
      /// that only see Surfaces cannot add entries.
      /// </summary>
      public new void Add(string name, ReportView surface)
      {
        base.Add(name, surface);
      }
    }

    private class Forms : Surfaces<FormView>
    {
      public new void Add(string name, FormView surface)
      {
        base.Add(name, surface);
      }
    }
  }
}
