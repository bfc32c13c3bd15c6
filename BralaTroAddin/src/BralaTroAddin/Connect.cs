using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Activities;
using Microsoft.Office.Core;
using Microsoft.VisualBasic;
using Microsoft.SharePoint.Client;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.IO;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Xml;
using System.Activities.XamlIntegration;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;
using BralaTroActiveX;
using System.Data;
using BralaTroAddin;
using System.Drawing;
using Application = Microsoft.Office.Interop.Access.Application;
using Screen = Microsoft.Office.Interop.Access.Screen;
using TextBox = Microsoft.Office.Interop.Access.TextBox;

namespace BralaTroAddin
{
  #region Connect Class - Microsoft Visual C# 4.0 Edition

  /// <summary>
  /// The Connect (Add-In) interface implemented for an Access database.
  /// </summary>
  [GuidAttribute("00F15019-CB25-4A80-A4AA-62BDBF6590C2"),
  ProgIdAttribute("BralaTroAddin.Connect")]
  public partial class Connect : Extensibility.IDTExtensibility2, ICustomTaskPaneConsumer, IRibbonExtensibility
  {
    #region Private fields

    Application _application;
    Screen _screen;

    COMAddIn     _addInInstance;

    TextBox Budget;
    TextBox titleTextbox;

    #endregion

    #region Office CTP

    /// <summary>
    /// Stores the CTP factory
    /// </summary>
    ICTPFactory CTPFactory = null;

    /// <summary>
    /// the custom task pane
    /// </summary>
    CustomTaskPane _CTP = null;

    /// <summary>
    /// the task pane control
    /// </summary>
    HostUserControl _taskPaneControl = null;

    #endregion

    #region User controls

    /// <summary>
    /// stores the last position of the record pointer
    /// </summary>
    int rowPosition = 0;

    /// <summary>
    /// stores an instance of the RichTextUserControl
    /// </summary>
    public RichTextUserControl RichTextEditor = null;

    /// <summary>
    /// stores an instance of the ManagedObjectsUserControl
    /// </summary>
    public ManagedObjectsUserControl ManagedObjects = null;

    /// <summary>
    /// stores an instance of the SqlXmlDataGrid
    /// </summary>
    public SqlXmlDataGrid SqlXmlDataGrid = null;

    /// <summary>
    /// the surface reference
    /// </summary>
    FormView dashboard = null;

    /// <summary>
    /// stores an instance of the Web Browser Control
    /// </summary>
    public WebBrowserControl wbc = null;

    /// <summary>
    /// indictates the first load of a form
    /// </summary>
    bool firstLoad = true;

    #endregion

    #region Constructor

    /// <summary>
    /// default constructor
    /// </summary>
    public Connect()
    {
      // method intentionally left empty
    }

    #endregion

    #region Task Pane

    /// <summary>
    /// Gets or sets the task pane control
    /// </summary>
      public HostUserControl TaskPaneControl
      {
          get { return _taskPaneControl; }
          set { _taskPaneControl = value; }
      }

      /// <summary>
    /// Called by Access when the CTP Factory is available
    /// </summary>
    /// <param name="CTPFactoryInst">the CTP factory instance</param>
    public void CTPFactoryAvailable(Microsoft.Office.Core.ICTPFactory CTPFactoryInst)
    {
      try
      {
        this.CTPFactory = CTPFactoryInst;

      }
      catch (Exception)
      {
        // method intentionally left empty.
      }
    }

    /// <summary>
    /// Gets or sets the CTP object
    /// </summary>
    public CustomTaskPane CTP
    {
      get
      {
        return _CTP;
      }
      set
      {
        if (_CTP == null)
        {
          _CTP = value;

        }
      }
    }

    #endregion

    #region IDTExtensibility2

    /// <summary>
    /// Implements the Binding Event for
    /// the IRibbonExtensibility object.
    /// </summary>
    public string BindEvent
    {
      get
      {
        return "[Event Procedure]";
      }
    }

    /// <summary>Implements the OnConnection event of the IDTExtensibility2 interface.</summary>
    /// <remarks>This event occurs when the Add-in is loading.</remarks>
    /// <param name="application">Microsoft.Office.Interop.Access.Application - the Access application</param>
    /// <param name="connectMode">ext_ConnectMode - the connect mode</param>
    /// <param name="addInInst">COMAddIn - the COM Add-in</param>
    /// <param name="custom">Array - Not used</param>
    public void OnConnection(Object application, Extensibility.ext_ConnectMode connectMode, Object addInInst, ref Array custom)
    {
      // initialiaze access instance
      try
      {
        // Each initialisation step has its own try block so one failed cast does not skip the
        // others; a failure leaves that field null, and later members such as Screen and
        // OnDisconnection then see null.
        this._application = (Application)application;

      }
      catch (Exception e)
      {

      }

      // initialize screen reference
      try
      {
        this._screen = _application.Screen;

      }
      catch (Exception e)
      {

      }

      //  Initialize the COM add-in reference
      try
      {
        _addInInstance = (COMAddIn)addInInst;

      }
      catch (Exception e)
      {

      }

      // Setting Object to this exposes the Connect instance to COM callers of the add-in, such as
      // code in the database that reads COMAddIn.Object.
      try
      {
        _addInInstance.Object = this;

      }
      catch (Exception e)
      {

      }
      finally
      {
        // EnableVisualStyles sits in finally so the task pane controls and dialogs get themed even
        // when the add-in object could not be published.
        System.Windows.Forms.Application.EnableVisualStyles();

      }

      Logging.Log(TraceEventType.Information, "BralaTroAddin.Connect", "BralaTroAddin.Connect Loaded");

    }

    /// <summary>Gets the current Access application</summary>
    public Application Application
    {
      get
      {
        return _application;
      }
    }

    public Screen Screen
    {
      get
      {
        return _screen;
      }
    }

    /// <summary>Implements the OnDisconnection event of the IDTExtensibility2 interface.</summary>
    /// <remarks>This event occurs when the Add-in is unloading.</remarks>
    /// <param name="disconnectMode">ext_DisconnectMode - the disconnect mode</param>
    /// <param name="custom">Array - Not used.</param>
    public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref System.Array custom)
    {
      // release CTP object
      _taskPaneControl = null;

      try
      {
        // Only when Access itself shuts down: quitting with acQuitSaveAll saves all open objects
        // without asking, and an add-in that is unloaded leaves Access running.
        if (disconnectMode == Extensibility.ext_DisconnectMode.ext_dm_HostShutdown)
          _application.Quit(AcQuitOption.acQuitSaveAll);

      }
      catch (Exception)
      {
        // method intentionally left empty

      }

      // FinalReleaseComObject drops every runtime callable wrapper reference at once; any later
      // use of these fields throws, which is why each one is set to null straight after.
      Marshal.FinalReleaseComObject(_addInInstance);
      _addInInstance = null;
      Marshal.FinalReleaseComObject(_application);
      _application = null;
      Marshal.FinalReleaseComObject(_screen);
      _screen = null;

      // GC.Collect forces remaining COM wrappers to be finalised so the host process can exit.
      GC.Collect();

    }

    /// <summary>Implements the OnAddInsUpdate event of IDTExtensibility2 interface.</summary>
    /// <remarks>This event occurs after all add-ins loaded.</remarks>
    /// <param name="custom">Array - Not used.</param>
    public void OnAddInsUpdate(ref System.Array custom) { }

    /// <summary>Implements the OnStartupComplete event of IDTExtensibility2 interface.</summary>
    /// <remarks>This event occurs after add-in loaded.</remarks>
    /// <param name="custom">Array - Not used.</param>
    public void OnStartupComplete(ref System.Array custom)
    {
      try
      {
        // ThisDatabase.Addin keeps only the first value assigned, so this registration happens
        // once even if startup runs again.
        ThisDatabase.Addin = this;

      }
      catch (Exception)
      {
        // method intentionally left empty

      }
    }

    /// <summary>Implements the extensibility OnBeginShutdown event</summary>
    /// <remarks>This event occurs un the initiation of the shutdown of the application.</remarks>
    /// <param name="custom">Array - Not Used.</param>
    public void OnBeginShutdown(ref System.Array custom) { }

    #endregion

    #region Ribbon Callbacks

    /// <summary>
    /// Handles the Menu (button) _Click event of the Ribbon object. (RibbonAddIn)
    /// </summary>
    private void prevCommand_Click()
    {
      if (SqlXmlDataGrid != null)
      {
        if (SqlXmlDataGrid.Visible)
        {
          // rowPosition is kept separately from the grid's own selection, so the ribbon buttons
          // and the grid can disagree; the guard keeps the index at 0 or above.
          if (rowPosition > 0)
          {
            rowPosition--;
            SqlXmlDataGrid.BindForm(SqlXmlDataGrid.CurrentDataRow.Table.Rows[rowPosition]);

          }
        }
      }
    }

    /// <summary>
    /// Handles the Menu (button) _Click event of the Ribbon object. (RibbonAddIn)
    /// </summary>
    private void nextCommand_Click()
    {
      if (SqlXmlDataGrid != null)
      {
        if (SqlXmlDataGrid.Visible)
        {
          // The upper bound is Rows.Count - 1; with 3 rows, rowPosition stops at 2.
          if (rowPosition + 1 < SqlXmlDataGrid.CurrentDataRow.Table.Rows.Count)
          {
            rowPosition++;
            SqlXmlDataGrid.BindForm(SqlXmlDataGrid.CurrentDataRow.Table.Rows[rowPosition]);

          }
        }
      }
    }

    /// <summary>
    /// Handles the Menu (button) _Click event of the Ribbon object. (RibbonAddIn)
    /// </summary>
    /// <param name="control">IRibbonControl - the control associated with this event</param>
    public void SQLXml_Click(IRibbonControl control)
    {
      if (_CTP != null && _taskPaneControl != null)
      {
        if (_taskPaneControl.Controls.Count > 0)
        {
          // The pane's first control is identified by the string returned from ToString, which for
          // a control with no override is its full type name; a different panel means the pane is
          // deleted and rebuilt.
          if (_taskPaneControl.Controls[0].ToString() != "BralaTroAddin.SqlXmlDataGrid")
          {
            _CTP.Delete();
            _CTP = null;

          }

        }

      }

      // CTP only accepts a value while _CTP is null, so the old pane must be deleted and nulled
      // before CreateCTP can store a new one.
      if (_CTP == null)
      {
        SqlXmlDataGrid = null;
        SqlXmlDataGrid = new SqlXmlDataGrid();
        SqlXmlDataGrid.Dock = DockStyle.Fill;
        CreateCTP(SqlXmlDataGrid, "SQL Server 2005/2008 Xml Sample", MsoCTPDockPosition.msoCTPDockPositionBottom, true);

      }
    }

    /// <summary>
    /// Handle's the Custom Task Pane's Visibility Change event
    /// </summary>
    /// <param name="CustomTaskPaneInst"></param>
    private void CTP_VisibleStateChange(CustomTaskPane CustomTaskPaneInst)
    {
      // Hiding the pane deletes it, so the next ribbon click always builds a fresh pane and
      // control.
      if (CustomTaskPaneInst.Visible == false)
      {
        _CTP.Delete();
        _CTP = null;

      }
    }

    /// <summary>
    /// IRibbonControl callback
    /// </summary>
    /// <param name="control"></param>
    public void managedObjectsButton_Click(IRibbonControl control)
    {
      RichTextEditor = null;

      if (_CTP != null && _taskPaneControl != null)
      {
        if (_taskPaneControl.Controls.Count > 0)
        {
          if (_taskPaneControl.Controls[0].ToString() != "BralaTroAddin.ManagedObjectsUserControl")
          {
            _CTP.Delete();
            _CTP = null;

          }
        }
      }

      if (_CTP == null)
      {
        ManagedObjects = null;
        ManagedObjects = new ManagedObjectsUserControl();
        ManagedObjects.Dock = DockStyle.Fill;
        CreateCTP(ManagedObjects, "Managed Objects", MsoCTPDockPosition.msoCTPDockPositionRight, true);

      }
    }

    /// <summary>
    /// IRibbonControl callback
    /// </summary>
    /// <param name="control"></param>
    public void richtextTaskPaneButton_Click(IRibbonControl control)
    {
      ManagedObjects = null;
     
      // Like the other two panel buttons, this one checks _CTP before it deletes.
      if (_CTP != null)
      {
        if (_taskPaneControl != null)
        {
          if (_taskPaneControl.Controls.Count > 0)
          {
            if (_taskPaneControl.Controls[0].ToString() != "BralaTroAddin.RichTextUserControl")
            {
              _CTP.Delete();
              _CTP = null;

            }
          }
        }
      }

      if (_CTP == null)
      {
        RichTextEditor = null;
        RichTextEditor = new RichTextUserControl();
        RichTextEditor.Dock = DockStyle.Fill;
        CreateCTP(RichTextEditor, "Rich Text Editor", MsoCTPDockPosition.msoCTPDockPositionRight, true);
      }
    }

    /// <summary>
    /// Handles button click event
    /// </summary>
    /// <param name="control"></param>
    public void configurationButton_Click(IRibbonControl control)
    {
      var configurationPropertyForm = new ConfigurationPropertyGrid();
      configurationPropertyForm.ShowDialog();

    }

    /// <summary>
    /// ribbon extensibility interface member
    /// </summary>
    /// <param name="ribbonID"></param>
    /// <returns></returns>
    public string GetCustomUI(string ribbonID)
    {
      return Properties.Resources.Ribbon;
    }

    /// <summary>
    /// loads an image from the resources
    /// </summary>
    /// <param name="imageName">string - the name of the resource</param>
    /// <returns>Bitmap - the image</returns>
    public Bitmap LoadImage(string imageName)
    {
      return (Bitmap)Properties.Resources.ResourceManager.GetObject(imageName);
    }

    /// <summary>
    /// selectedIndex 0 opens the logging tool; any other index opens the permissions form.
    /// </summary>
    public void msppButton_Click(IRibbonControl control, string selectedId, int selectedIndex)
    {
      if (selectedIndex == 0)
      {
        LoggingToolForm loggingToolForm = new LoggingToolForm();
        loggingToolForm.ShowDialog();
      }
      else
      {
        SPCOM.PermissionsForm permissionsForm = new SPCOM.PermissionsForm();
        permissionsForm.ShowDialog();

      }
    }

    /// <summary>Implements the action event of the onKeypress control.</summary>
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void wbc_onkeydown(object sender, WebBrowserControl.ElementEventArgs e)
    {

    }

    /// <summary>Implements the action event of the onmousedown control.</summary>
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void wbc_onmousedown(object sender, EventArgs e)
    {
      // These handlers read the current event from the browser's parent window, so they only act
      // while a DOM event is being dispatched, and only on table cells.
      if (wbc.HtmlDocument.parentWindow.@event.srcElement.tagName == "TD")
      {
        wbc.HtmlDocument.parentWindow.@event.srcElement.style.background = "red";
      }
    }

    /// <summary>Implements the action event of the onmouseup control.</summary>
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void wbc_onmouseup(object sender, EventArgs e)
    {
      if (wbc.HtmlDocument.parentWindow.@event.srcElement.tagName == "TD")
      {
        wbc.HtmlDocument.parentWindow.@event.srcElement.style.background = "#FFCC66";
      }
    }

    public void galleryTableParts_Click(IRibbonControl control, string selectedId, int selectedIndex)
    {
      if (wbc != null)
      {
        if (SqlXmlDataGrid != null)
        {
          if (SqlXmlDataGrid.Visible)
          {
            // load data
            mshtml.HTMLTable analysisTable = wbc.HtmlDocument.getElementById("AnalysisTable") as mshtml.HTMLTable;
            analysisTable.cellPadding = 5;
            analysisTable.border = 1;

            mshtml.HTMLTableRow htmlTableRow;
            mshtml.HTMLTableCell htmlTableCell;
            string columnName;

            // The row count is read once because every deleteRow(-1) removes the last row and
            // shrinks rows.length; looping on the live length would stop halfway.
            int rowCount = analysisTable.rows.length;
            for (int rCnt = 0; rCnt < rowCount; rCnt++)
            {
              analysisTable.deleteRow(-1);

            }

            // Index 0 builds a row layout: a header row of column names, then one row per data
            // row.
            if (selectedIndex == 0)
            {

              htmlTableRow = analysisTable.insertRow(-1) as mshtml.HTMLTableRow;

              // Only the first four grid columns are shown; the grid must have at least four
              // columns or Columns[cCnt] throws.
              for (int cCnt = 0; cCnt < 4; cCnt++)
              {
                columnName = SqlXmlDataGrid.sp_SelectByIdListDataGridView.Columns[cCnt].DataPropertyName.ToString();
                htmlTableCell = htmlTableRow.insertCell(-1) as mshtml.HTMLTableCell;
                htmlTableCell.style.background = "silver";
                // A DataColumn's ToString returns its expression or name, so this cell shows the
                // column name as the header.
                htmlTableCell.innerText = SqlXmlDataGrid.CurrentDataRow.Table.Columns[columnName].ToString();

              }

              foreach (DataRow row in SqlXmlDataGrid.CurrentDataRow.Table.Rows)
              {
                htmlTableRow = analysisTable.insertRow(-1) as mshtml.HTMLTableRow;

                for (int cCnt = 0; cCnt < 4; cCnt++)
                {
                  htmlTableCell = htmlTableRow.insertCell(-1) as mshtml.HTMLTableCell;
                  columnName = SqlXmlDataGrid.sp_SelectByIdListDataGridView.Columns[cCnt].DataPropertyName.ToString();
                  htmlTableCell.innerText = row[columnName].ToString();

                }
              }

              analysisTable.style.display = "block";
            }
            else if (selectedIndex == 1)
            {
              // Index 1 builds the transpose: the first row numbers the data rows from 0 after a
              // blank corner cell, and each later row holds one column across all data rows.
              htmlTableRow = analysisTable.insertRow(-1) as mshtml.HTMLTableRow;
              htmlTableCell = htmlTableRow.insertCell(-1) as mshtml.HTMLTableCell;
              htmlTableCell.style.background = "silver";

              // The loop runs from 1 to Rows.Count so that cCnt - 1 gives labels 0 to Rows.Count -
              // 1; with 3 rows the labels are 0, 1, 2.
              for (int cCnt = 1; cCnt < SqlXmlDataGrid.CurrentDataRow.Table.Rows.Count + 1; cCnt++)
              {
                htmlTableCell = htmlTableRow.insertCell(-1) as mshtml.HTMLTableCell;
                htmlTableCell.innerText = (cCnt - 1).ToString();
                htmlTableCell.style.background = "silver";
              }

              for (int cCnt = 0; cCnt < 4; cCnt++)
              {
                htmlTableRow = analysisTable.insertRow(-1) as mshtml.HTMLTableRow;
                htmlTableCell = htmlTableRow.insertCell(-1) as mshtml.HTMLTableCell;

                columnName = SqlXmlDataGrid.sp_SelectByIdListDataGridView.Columns[cCnt].DataPropertyName.ToString();
                htmlTableCell.innerText = SqlXmlDataGrid.CurrentDataRow.Table.Columns[columnName].ToString();
                htmlTableCell.style.background = "Silver";

                foreach (DataRow row in SqlXmlDataGrid.CurrentDataRow.Table.Rows)
                {
                  htmlTableCell = htmlTableRow.insertCell(-1) as mshtml.HTMLTableCell;
                  htmlTableCell.innerText = row[columnName].ToString();

                }
              }

              analysisTable.style.display = "block";
            }
          }
        }
      }
    }

    /// <summary>Implements the action event of the onmouseout control.</summary>
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void wbc_onmouseout(object sender, EventArgs e)
    {
      if (wbc.HtmlDocument.parentWindow.@event.srcElement.tagName == "TD")
      {
        // Header cells are painted "silver", so the hover colours skip them and they keep their
        // header colour.
        if (wbc.HtmlDocument.parentWindow.@event.srcElement.style.background != "silver")
          wbc.HtmlDocument.parentWindow.@event.srcElement.style.background = "white";
      }
    }

    /// <summary>Implements the action event of the onmouseover control.</summary>
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void wbc_onmouseover(object sender, EventArgs e)
    {
      if (wbc.HtmlDocument.parentWindow.@event.srcElement.tagName == "TD")
      {
        if (wbc.HtmlDocument.parentWindow.@event.srcElement.style.background != "silver")
          wbc.HtmlDocument.parentWindow.@event.srcElement.style.background = "#FFCC66";
      }
    }

    /// <summary>Implements the action event of the onclick control.</summary>
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void wbc_onclick(object sender, EventArgs e)
    {

    }

    #region Helper Functions

    #region Helper Functions for Observations Page

    /// <summary>Method that opens the database that is not in use.</summary> 
    private void OpenDatabase()
    {
      // IsOpen starts false and becomes true only when this call opens the configured database
      // itself; if that database is already current, IsOpen stays false.
      ThisDatabase.IsOpen = false;

      DialogResult result = System.Windows.Forms.DialogResult.OK;

      // A missing file only shows a message; nothing is opened or closed.
      if (!System.IO.File.Exists(ThisDatabase.Configuration.DatabasePath))
      {
        MessageBox.Show(String.Format("{0} - does not exist", ThisDatabase.Configuration.DatabasePath), "Dashboard");
      }
      else
      {
        if (Application.CurrentProject.FullName != ThisDatabase.Configuration.DatabasePath)
        {
          // An empty FullName means no database is open, so there is nothing to close and no
          // prompt; result stays OK and the open goes ahead.
          if (Application.CurrentProject.FullName != string.Empty)
          {
            result = MessageBox.Show("Database is already open. Do you want to close this database?", "Dashboard", MessageBoxButtons.OKCancel);
            if (result == System.Windows.Forms.DialogResult.OK)
            {
              Application.CloseCurrentDatabase();
              ThisDatabase.IsOpen = false;
            }
          }

          // Cancel on the prompt leaves the current database open and skips opening the configured
          // one.
          if (result == System.Windows.Forms.DialogResult.OK)
          {
            Application.OpenCurrentDatabase(ThisDatabase.Configuration.DatabasePath);
            ThisDatabase.IsOpen = true;
          }
        }
      }
    }

    /// <summary>Implements the DblClick event procedure executed of the Subform_Title control. To be bound to the "Subform Title" Title.</summary> 
    /// <param name="Cancel">Out short.</param>
    private void titleTextbox_DblClick(out short Cancel)
    {
      MessageBox.Show(String.Format("Subform Title Control DblClick - {0}",titleTextbox.Value), "Dashboard");
      Cancel = 0;
    }

    /// <summary>Implements the Unloaded event procedure of the dashboard control. To be bound to the "dashboard" Form.</summary> 
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void FormView_onUnloaded(object sender, EventArgs e)
    {
      // The handlers are detached before dashboard is dropped so the form's events no longer reach
      // this instance after unload.
      dashboard.onAfterUpdate -= Dashboard_onAfterUpdate;
      dashboard.onUnloaded -= FormView_onUnloaded;
      dashboard.onUnloading -= FormView_onUnloading;

      dashboard = null;
    }

    /// <summary>Implements the Unloading event procedure of the dashboard control. To be bound to the "dashboard" Form.</summary> 
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void FormView_onUnloading(object sender, EventArgs e)
    {
      // Release References
      Budget = null;

      // Hiding the pane fires CTP_VisibleStateChange, which deletes the pane and clears _CTP.
      if (ThisDatabase.Addin._CTP != null)
        ThisDatabase.Addin._CTP.Visible = false;
    }

    /// <summary>Implements the AfterUpdate event procedure executed of the dashboard control. To be bound to the "dashboard" Form.</summary> 
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void Dashboard_onAfterUpdate_I(object sender, EventArgs e)
    {
      if (firstLoad)
        Cursor.Current = Cursors.WaitCursor;

      // The workflow XAML is stored as text in the Activities table and loaded at run time, so the
      // table must hold a row for BudgetWorkflow.xaml or reading Fields fails.
      Recordset rs = ThisDatabase.Addin.Application.CurrentDb().OpenRecordset("SELECT [Activity] FROM [Activities] WHERE ActivityName = \"BudgetWorkflow.xaml\"");
      string activityXaml = rs.Fields["Activity"].Value.ToString();
      rs.Close();
      System.Activities.Activity dynamicActivity = ActivityXamlServices.Load(new StringReader(activityXaml));

      try
      {
        // Convert.ToInt32 throws on a Budget value that cannot be turned into an integer, and that
        // exception is not caught here; only an InvalidOperationException from the workflow is
        // shown to the user.
        var parametersdictionary = new Dictionary<string, object>
        {
          { "ArgBudget", Convert.ToInt32(Budget.Value)}
        };
        // WorkflowInvoker runs the workflow on this thread and blocks until it finishes.
        WorkflowInvoker.Invoke(dynamicActivity, parametersdictionary);

      }
      catch (InvalidOperationException ie)
      {
        System.Windows.MessageBox.Show(ie.Message.ToString());
      }
      finally
      {
        Cursor.Current = Cursors.Default;

      }
    }

    /// <summary>Implements the AfterUpdate event procedure executed of the dashboard control. To be bound to the "dashboard" Form.</summary> 
    /// <param name="sender">System.Object.</param>
    /// <param name="e">System.EventArgs.</param>
    private void Dashboard_onAfterUpdate(object sender, EventArgs e)
    {
      if (firstLoad)
        Cursor.Current = Cursors.WaitCursor;

      // The event is set when the workflow completes or aborts, but nothing here waits on it, so
      // this method returns without waiting for the workflow.
      var syncEvent = new AutoResetEvent(false);

      var parametersdictionary = new Dictionary<string, object>
        {
          { "ArgBudget", Convert.ToInt32(Budget.Value)}
        };

      Recordset rs = ThisDatabase.Addin.Application.CurrentDb().OpenRecordset("SELECT [Activity] FROM [Activities] WHERE ActivityName = \"BudgetWorkflow.xaml\"");
      string activityXaml = rs.Fields["Activity"].Value.ToString();
      // The recordset is closed straight after the read, before the workflow is built.
      rs.Close();

      System.Activities.Activity dynamicActivity = ActivityXamlServices.Load(new StringReader(activityXaml));

      WorkflowApplication wfApp = new
        WorkflowApplication(dynamicActivity, parametersdictionary)
        {
          Completed = delegate(WorkflowApplicationCompletedEventArgs wfe)
          {
            syncEvent.Set();
          },

          Aborted = delegate(WorkflowApplicationAbortedEventArgs wfe)
          {
            syncEvent.Set();
          },

          OnUnhandledException = ((WorkflowApplicationUnhandledExceptionEventArgs wfe) =>
          {
            // Terminate ends the workflow on an unhandled exception; Completed then fires with the
            // termination exception and sets the event.
            return UnhandledExceptionAction.Terminate;
          })
        };

      // Run starts the workflow on the WorkflowApplication's scheduler and returns at once, so the
      // default cursor comes back before the workflow finishes.
      wfApp.Run();
      // Only the first update after load shows the wait cursor.
      firstLoad = false;
      Cursor.Current = Cursors.Default;
    }

    #endregion Helper Functions for Observations Page

    #endregion Helper Functions

    #endregion

  }

  #endregion

}
