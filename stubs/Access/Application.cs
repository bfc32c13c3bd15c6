// Stand-in for Microsoft Access (Microsoft.Office.Interop.Access), which can't be had here: the
// application with its current database, DoCmd and Screen. A database is a SQL text file that is
// loaded into SQLite; its MSysObjects table lists the forms and reports, MSysControls their
// controls. Calls from other threads run on the thread that made the application, as COM calls
// into Access do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Mono.Data.Sqlite;

namespace Microsoft.Office.Interop.Access
{
    /// <summary>
    /// These enums hold only a few of Access's members, each with the value Access gives it.
    /// </summary>
    public enum AcFormView { acNormal = 0 }
    public enum AcFormOpenDataMode { acFormEdit = 1 }
    public enum AcWindowMode { acWindowNormal = 0 }
    public enum AcView { acViewReport = 5 }
    public enum AcObjectType { acForm = 2, acReport = 3 }
    public enum AcCloseSave { acSavePrompt = 0, acSaveNo = 2 }
    public enum AcQuitOption { acQuitSaveAll = 1 }

    public class Application
    {
        private readonly System.Windows.Forms.Control _thread = new System.Windows.Forms.Control();
        private readonly List<ObjectWindow> _openObjects = new List<ObjectWindow>();
        internal SqliteConnection Connection;

        public Application()
        {
            _thread.CreateControl();
            CurrentProject = new CurrentProject(this);
            DoCmd = new DoCmd(this);
            Screen = new Screen(this);
        }

        public CurrentProject CurrentProject { get; private set; }

        /// <summary>
        /// The host's: the open forms and reports, the active one last.
        /// </summary>
        public List<ObjectWindow> OpenObjects { get { return _openObjects; } }

        public DoCmd DoCmd { get; private set; }
        public Screen Screen { get; private set; }

        /// <summary>
        /// The host's: makes the browser object that a web browser control shows, from the full
        /// path of its page.
        /// </summary>
        public Func<string, object> CreateWebBrowser { get; set; }

        /// <summary>
        /// The host's: raised by Quit.
        /// </summary>
        public event EventHandler Quitting;

        public Dao.Database CurrentDb()
        {
            return new Dao.Database(this);
        }

        public void OpenCurrentDatabase(string filepath)
        {
            Ui(() =>
            {
                if (Connection != null)
                    throw new InvalidOperationException("You already have the database open.");
                Connection = new SqliteConnection("Data Source=:memory:");
                Connection.Open();
                using (var command = new SqliteCommand(File.ReadAllText(filepath), Connection))
                    command.ExecuteNonQuery();
                CurrentProject.FullName = filepath;
                return 0;
            });
        }

        public void CloseCurrentDatabase()
        {
            Ui(() =>
            {
                foreach (ObjectWindow window in OpenObjects.ToList())
                    window.Close();
                if (Connection != null)
                    Connection.Dispose();
                Connection = null;
                CurrentProject.FullName = string.Empty;
                return 0;
            });
        }

        /// <summary>
        /// Option is ignored and nothing is saved; this closes the database and raises Quitting,
        /// while Access saves as the option says and then exits itself.
        /// </summary>
        public void Quit(AcQuitOption Option)
        {
            CloseCurrentDatabase();
            if (Quitting != null)
                Quitting(this, EventArgs.Empty);
        }

        internal T Ui<T>(Func<T> call)
        {
            return _thread.InvokeRequired ? (T)_thread.Invoke(call) : call();
        }

        internal List<object[]> Query(string sql, params object[] values)
        {
            using (var command = new SqliteCommand(sql, Connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@" + i, values[i]);
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                    return rows;
                }
            }
        }
    }

    public class CurrentProject
    {
        private readonly Application _application;

        internal CurrentProject(Application application)
        {
            _application = application;
            FullName = string.Empty;
        }

        public string FullName { get; internal set; }
        public AllObjects AllForms { get { return new AllObjects(_application, "Form"); } }
        public AllObjects AllReports { get { return new AllObjects(_application, "Report"); } }
    }

    public class AllObjects : IEnumerable
    {
        private readonly List<AccessObject> _objects;

        internal AllObjects(Application application, string type)
        {
            _objects = application.Query("SELECT Name FROM MSysObjects WHERE Type = @0", type)
                .Select(r => new AccessObject((string)r[0])).ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return _objects.GetEnumerator();
        }
    }

    public class AccessObject
    {
        internal AccessObject(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Screen
    {
        private readonly Application _application;

        internal Screen(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// The form or report opened last that is still open.
        /// </summary>
        public Form ActiveForm { get { return _application.OpenObjects.OfType<Form>().LastOrDefault(); } }
        /// <summary>
        /// With no form or report open, ActiveForm and ActiveReport give null here, where Access
        /// raises an error.
        /// </summary>
        public Report ActiveReport { get { return _application.OpenObjects.OfType<Report>().LastOrDefault(); } }
    }

    public class DoCmd
    {
        private readonly Application _application;

        internal DoCmd(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Opens the form, or activates it when it is open; a where condition becomes its Filter.
        /// </summary>
        public void OpenForm(object FormName, AcFormView View, object FilterName, object WhereCondition, AcFormOpenDataMode DataMode, AcWindowMode WindowMode, object OpenArgs)
        {
            // View, FilterName, DataMode, WindowMode and OpenArgs are ignored here, though Access
            // applies them; the form always opens as a plain window.
            Open((string)FormName, "Form", WhereCondition as string);
        }

        public void OpenReport(object ReportName, AcView View, object FilterName, object WhereCondition, AcWindowMode WindowMode, object OpenArgs)
        {
            // Only the where condition is used: View is ignored, so acViewNormal shows the report
            // in a window instead of printing it as Access does.
            Open((string)ReportName, "Report", WhereCondition as string);
        }

        /// <summary>
        /// Closes the form or report after its Unload, which may cancel it.
        /// </summary>
        public void Close(AcObjectType ObjectType, object ObjectName, AcCloseSave Save)
        {
            // Save is ignored, so nothing is ever saved or asked about, whereas Access prompts
            // under acSavePrompt when the design changed.
            ObjectWindow window = _application.OpenObjects.FirstOrDefault(o => o.Name == (string)ObjectName && (o is Form) == (ObjectType == AcObjectType.acForm));
            if (window != null)
                _application.Ui(() => window.Close());
        }

        private void Open(string name, string type, string whereCondition)
        {
            _application.Ui(() =>
            {
                ObjectWindow window = _application.OpenObjects.FirstOrDefault(o => o.Name == name && o.GetType().Name == type + "Class");
                if (window == null)
                {
                    object[] definition = _application.Query("SELECT HasModule FROM MSysObjects WHERE Name = @0 AND Type = @1", name, type).FirstOrDefault();
                    if (definition == null)
                        throw new ArgumentException(string.Format("The {0} name '{1}' is misspelled or refers to a {0} that doesn't exist.", type.ToLower(), name));
                    window = type == "Form" ? (ObjectWindow)new FormClass(_application, name) : new ReportClass(_application, name, Convert.ToInt64(definition[0]) != 0);
                }
                _application.OpenObjects.Remove(window);
                _application.OpenObjects.Add(window);
                if (whereCondition != null)
                    window.Filter = whereCondition;
                window.Show();
                return 0;
            });
        }
    }
}
