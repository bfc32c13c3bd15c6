using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design; 
using System.Data.SqlClient;

namespace MelreTia
{
    /// <summary>
    /// Settings object shaped for a property grid: Category, DisplayName, Description and Editor
    /// attributes decide how each value is grouped, labelled and edited.
    /// </summary>
    public class DatabaseConfiguration
    {
        /// <summary>
        /// Backing field for DataSource, which starts at the local SQL Express instance until the
        /// setter replaces it.
        /// </summary>
        private string _dataSource = ".\\SQLExpress";

        /// <summary>
        /// Gets or sets the database path.
        /// </summary>
        /// <value>The database path.</value>
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        [Description("Set the database file name.")]
        [Category("Dashboard"), DisplayName("Database Path")]
        public string DatabasePath
        {
            get { return _databasePath; }
            set { _databasePath = value; }
        }
        /// <summary>
        /// Seeded once from the application settings when the object is built. The setter only
        /// changes this field, so later edits are not written back to the settings.
        /// </summary>
        private string _databasePath = global::MelreTia.Properties.Settings.Default.DatabasePath;


        /// <summary>
        /// Gets or sets the startup form.
        /// </summary>
        /// <value>The startup form.</value>
        [Category("Dashboard"), DisplayName("Startup Form Name")]
        [Description("Set the startup form name.")]
        public string StartupForm { get; set; }

        /// <summary>
        /// Gets or sets the default path.
        /// </summary>
        /// <value>The default path.</value>
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        [Category("Rich Text Editor"), DisplayName("Default Path")]
        [Description("Set the Rich Text Editor default path.")]
        public string DefaultPath { get; set; }

        /// <summary>
        /// Gets or sets the content template.
        /// </summary>
        /// <value>The content template.</value>
        [Category("Rich Text Editor"), DisplayName("Content Template File")]
        [Description("Set the Rich Text Editor content template.")]
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string ContentTemplate { get; set; }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        /// <value>The data source.</value>
        [DisplayName("SQL Data Source")]
        [Description("Set SQL Server sample data source")]
        [Category("Dashboard")]
        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Gets the SharePoint url.
        /// </summary>
        /// <value>The SharePoint url.</value>
        [Description("SharePoint Url for connecting to service.")]
        [Category("SharePoint")]
        public string SharePointUrl
        {
            // Read-only, with no backing field, so every read returns the current settings value.
            // A property grid shows it but cannot edit it.
            get { return global::MelreTia.Properties.Settings.Default.SharePointUrl; }
        }

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get
            {
                // Built on every read, so it follows later DataSource edits.
                var connectionStringBuilder = new SqlConnectionStringBuilder();

                connectionStringBuilder.DataSource = _dataSource;
                connectionStringBuilder.InitialCatalog = "Northwind";
                connectionStringBuilder.Encrypt        = true;
                // Uses the Windows account of the running process, so no user name or password
                // goes into the string.
                connectionStringBuilder.IntegratedSecurity = true;
                return connectionStringBuilder.ToString();
            }
        }
    }
}
