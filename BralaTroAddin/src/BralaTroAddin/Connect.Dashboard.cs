using System;
using BralaTroActiveX;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Access;
using TextBox = Microsoft.Office.Interop.Access.TextBox;

namespace BralaTroAddin
{
  public partial class Connect
  {
    #region Task Pane

    /// <summary>
    /// Creates a custom task pane around a HostUserControl, puts the control into it, docks it
    /// and joins its VisibleStateChange; the pane is stored in CTP.
    /// </summary>
    /// <param name="control">the control the pane shows</param>
    /// <param name="title">the pane's title</param>
    /// <param name="dockPosition">where the pane docks</param>
    /// <param name="visible">whether the pane shows at once</param>
    private void CreateCTP(System.Windows.Forms.Control control, string title, MsoCTPDockPosition dockPosition, bool visible)
    {
      CTP = CTPFactory.CreateCTP("BralaTroActiveX.HostUserControl", title, Type.Missing);
      _taskPaneControl = (HostUserControl)_CTP.ContentControl;
      _taskPaneControl.Controls.Add(control);
      _CTP.DockPosition = dockPosition;
      _CTP.VisibleStateChange += CTP_VisibleStateChange;
      _CTP.Visible = visible;
    }

    #endregion

    #region Dashboard

    /// <summary>
    /// Opens the configured database and its Dashboard form, and joins the form's events, its
    /// controls and its web page to the handlers of this add-in. An open dashboard is focused.
    /// </summary>
    /// <param name="control">IRibbonControl - the control associated with this event</param>
    public void dashboardButton_Click(IRibbonControl control)
    {
      if (dashboard != null)
      {
        dashboard.SetFocus();
        return;
      }

      OpenDatabase();
      if (Application.CurrentProject.FullName != ThisDatabase.Configuration.DatabasePath)
        return;

      dashboard = ThisDatabase.AllForms["Dashboard"];
      dashboard.onAfterUpdate += Dashboard_onAfterUpdate;
      dashboard.onUnloading += FormView_onUnloading;
      dashboard.onUnloaded += FormView_onUnloaded;
      dashboard.Open();

      Budget = Dashboard.Budget;
      titleTextbox = (TextBox)dashboard.Controls("titleTextbox");
      titleTextbox.OnDblClick = BindEvent;
      titleTextbox.DblClick += titleTextbox_DblClick;

      CommandButton prevCommand = (CommandButton)dashboard.Controls("prevCommand");
      prevCommand.OnClick = BindEvent;
      prevCommand.Click += prevCommand_Click;
      CommandButton nextCommand = (CommandButton)dashboard.Controls("nextCommand");
      nextCommand.OnClick = BindEvent;
      nextCommand.Click += nextCommand_Click;

      wbc = new WebBrowserControl((Microsoft.Office.Interop.Access.WebBrowserControl)dashboard.Controls("webBrowser"));
      wbc.onclick += wbc_onclick;
      wbc.onkeydown += wbc_onkeydown;
      wbc.onmousedown += wbc_onmousedown;
      wbc.onmouseup += wbc_onmouseup;
      wbc.onmouseover += wbc_onmouseover;
      wbc.onmouseout += wbc_onmouseout;
    }

    #endregion
  }
}
