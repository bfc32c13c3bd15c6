using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using ComboBox = Microsoft.Office.Interop.Access.ComboBox;
using TextBox = Microsoft.Office.Interop.Access.TextBox;

namespace BralaTroAddin
{
  /// <summary>
  /// The SQL Server Xml sample pane: the rows of the stored procedure sp_SelectByIdList on the
  /// configured SQL Server, of which CurrentDataRow is shown in the dashboard.
  /// </summary>
  public partial class SqlXmlDataGrid : UserControl
  {
    public SqlXmlDataGrid()
    {
      InitializeComponent();

      // Without the SQL Server the pane stays empty, and the failure is logged.
      try
      {
        DataTable dataTable = new DataTable();
        using (SqlConnection sqlConnection = new SqlConnection(ThisDatabase.Configuration.ConnectionString))
        using (SqlCommand command = new SqlCommand("sp_SelectByIdList", sqlConnection) { CommandType = CommandType.StoredProcedure })
        {
          new SqlDataAdapter(command).Fill(dataTable);
        }
        sp_SelectByIdListDataGridView.DataSource = dataTable;
        if (dataTable.Rows.Count > 0)
          CurrentDataRow = dataTable.Rows[0];
      }
      catch (SqlException e)
      {
        Logging.Log(TraceEventType.Error, "SqlXmlDataGrid", e.Message);
      }
    }

    /// <summary>
    /// The row shown in the dashboard; its Table holds all the rows.
    /// </summary>
    public DataRow CurrentDataRow { get; private set; }

    /// <summary>
    /// Shows the row in the dashboard's text and combo boxes that are named like its columns.
    /// </summary>
    public void BindForm(DataRow row)
    {
      CurrentDataRow = row;
      FormView dashboard = ThisDatabase.AllForms["Dashboard"];
      foreach (DataColumn column in row.Table.Columns)
      {
        if (!dashboard.FindControl(column.ColumnName))
          continue;
        object control = dashboard.Controls(column.ColumnName);
        if (control is TextBox)
          ((TextBox)control).Value = row[column];
        else if (control is ComboBox)
          ((ComboBox)control).Value = row[column];
      }
    }
  }
}
