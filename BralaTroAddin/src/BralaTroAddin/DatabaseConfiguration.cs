/*
 * Holds the add-in's configurable values and tags them with category, display-name, description
 * and editor attributes, so a PropertyGrid can group them under Dashboard, Rich Text Editor and
 * SharePoint and offer file or folder pickers. DatabasePath starts from saved settings and
 * DataSource from a local SQL Express instance. ConnectionString is rebuilt from DataSource on
 * each read.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace BralaTroAddin
{
    public class DatabaseConfiguration
    {
        /// <summary>
        /// ConnectionString reads this on every access, so a new DataSource value takes effect on
        /// the next read.
        /// </summary>
        private string _dataSource = @".\SQLExpress";
        /// <summary>
        /// Copied from saved settings when the object is created; the DatabasePath setter changes
        /// only this field.
        /// </summary>
        private string _databasePath = BralaTroAddin.Properties.Settings.Default.DatabasePath;

        [Description("Set the database file name.")]
        [Category("Dashboard")]
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        [DisplayName("Database Path")]
        public string DatabasePath
        {
            get
            {
                return _databasePath;
            }
            set
            {
                _databasePath = value;
            }
        }

        [DisplayName("Startup Form Name")]
        [Category("Dashboard")]
        [Description("Set the startup form name.")]
        public string StartupForm { get; set; }

        [DisplayName("Default Path")]
        [Category("Rich Text Editor")]
        [Description("Set the Rich Text Editor default path.")]
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public string DefaultPath { get; set; }

        [Category("Rich Text Editor")]
        [DisplayName("Content Template File")]
        [Description("Set the Rich Text Editor content template.")]
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string ContentTemplate { get; set; }

        [DisplayName("SQL Data Source")]
        [Category("Dashboard")]
        [Description("Set SQL Server sample data source")]
        public string DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
            }
        }

        [Category("SharePoint")]
        [Description("SharePoint Url for connecting to service.")]
        public string SharePointUrl
        {
            // With no setter this value is read-only, and it comes straight from the saved
            // settings on each read.
            get
            {
                return BralaTroAddin.Properties.Settings.Default.SharePointUrl;
            }
        }

        public string ConnectionString
        {
            get
            {
                // Targets the Northwind catalog with Windows authentication and encryption. Only
                // the server comes from DataSource, so the default gives a server of .\SQLExpress.
                var sqlConnectionStringBuilder = new SqlConnectionStringBuilder()
                {
                    DataSource = _dataSource,
                    InitialCatalog = "Northwind"
                    , Encrypt = true,
                    IntegratedSecurity = true
                };

                return sqlConnectionStringBuilder.ToString();
            }
        }
    }
}
