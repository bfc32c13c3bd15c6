/*
 * Reads the named columns of a SQL view into a DataTable. Execute copies the given connection
 * builder with InitialCatalog set to the catalog argument, then joins the bracketed column names
 * into one SELECT over the bracketed view name. An SqlDataAdapter runs that command and fills a
 * new DataTable, which becomes the DataTable output. QuoteIdentifier does all name quoting, for
 * the view and for each column.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BralaTro.Activities.Designers;

namespace BralaTro.Activities.SQLAzure
{
    /// <summary>
    /// Provides a simple activity for selecting columns of an sql azure view into a data table
    /// </summary>
    [Designer(typeof(SelectDataTableDesigner))]
    public sealed class SelectDataTableActivity : CodeActivity
    {
        [RequiredArgument]
        public InArgument<SqlConnectionStringBuilder> SqlConnectionBuilder { get; set; }

        [RequiredArgument]
        public InArgument<String> SqlViewName { get; set; }

        [RequiredArgument]
        public InArgument<List<String>> ColumnNames { get; set; }

        [RequiredArgument]
        public InArgument<String> InitialCatalog { get; set; }

        public OutArgument<DataTable> DataTable { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            String sqlViewName = SqlViewName.Get(context);
            List<String> columnNames = ColumnNames.Get(context);

            // The catalog argument names the database; a copy keeps the caller's builder as it is.
            var connectionBuilder = new SqlConnectionStringBuilder(SqlConnectionBuilder.Get(context).ToString()) { InitialCatalog = InitialCatalog.Get(context) };
            using (SqlConnection sqlConnection = new SqlConnection(connectionBuilder.ToString()))
            {
                using (SqlCommand command = sqlConnection.CreateCommand())
                {
                    sqlConnection.Open();

                    string column = string.Empty;
                    foreach (string columnName in columnNames)
                    {
                        // Each column gets " ," appended, so ["Id", "Name"] builds "[Id] ,[Name]
                        // ," before the trailing comma is removed.
                        column = column + QuoteIdentifier(columnName) + " ,";
                    }
                    // Only the final comma is cut, leaving "[Id] ,[Name] "; an empty column list
                    // leaves column as an empty string.
                    if(column.Length > 0)
                        column = column.Substring(0, column.Length - 1);

                    command.CommandText = string.Format("SELECT {0} FROM {1}", column, QuoteIdentifier(sqlViewName));
                    DataTable dataTable = new DataTable();
                    SqlDataAdapter sqlAdapter = new SqlDataAdapter(command);
                    sqlAdapter.Fill(dataTable);
                    DataTable.Set(context, dataTable);
                }
            }
        }

        private static string QuoteIdentifier(string name)
        {
            // Null or empty names come back unchanged, without brackets.
            if (string.IsNullOrEmpty(name))
                return name;
            // Each dotted part is trimmed of spaces and outer brackets, any inner ']' is doubled,
            // and the part is rebracketed, so "dbo.My View" becomes "[dbo].[My View]" and "a]b"
            // becomes "[a]]b]".
            return string.Join(".", name.Split('.').Select(part => "[" + part.Trim().Trim('[', ']').Replace("]", "]]") + "]"));
        }
    }
}
