/*
 * A workflow activity that shows the TaskPanel form filtered by its WhereCondition input. When the
 * form is not loaded, it opens a new TaskPanel with that condition and sets its caption. Otherwise
 * it sets the condition as the Filter of the form that is already loaded.
 */
using System.Windows.Forms;
using Microsoft.Office.Interop.Access;
using CommandButton = Microsoft.Office.Interop.Access.CommandButton;
using BralaTroAddin;


namespace MelreTia
{
  using System.Activities;

  public sealed class TaskPanelFormActivity : CodeActivity
  {
    private InArgument<string> _whereCondition;
    public InArgument<string> WhereCondition
    {
      get => _whereCondition;
      set => _whereCondition = value;
    }

    protected override void Execute(CodeActivityContext context)
    {
      if (ThisDatabase.AllForms["TaskPanel"].IsLoaded == false)
      {
        TaskPanel taskPanel = new TaskPanel();
        taskPanel.Open(WhereCondition.Get(context));
        taskPanel.TitleBar.Caption = " Report Tasks";
      }
      else
      {
        ThisDatabase.AllForms["TaskPanel"].Filter = WhereCondition.Get(context).ToString();
      }

    }
  }
}
