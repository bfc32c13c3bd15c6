using System.Activities;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Access;
using BralaTroAddin;

namespace BralaTroAddin
{
  /// <summary>
  /// Runs inside the budget workflow and reaches the host through ThisDatabase, so Addin must
  /// already be set and the form must be listed in AllForms.
  /// </summary>
  public sealed class ValidValueActivity : CodeActivity
  {
    // Define an activity input argument of type string
    private InArgument<string> _argFormName;
    private InArgument<string> _argTextBoxName;

    public InArgument<string> ArgFormName
    {
      get
      {
        return _argFormName;
      }
      set
      {
        _argFormName = value;
      }
    }

    public InArgument<string> ArgTextBoxName
    {
      get
      {
        return _argTextBoxName;
      }
      set
      {
        _argTextBoxName = value;
      }
    }

    // If your activity returns a value, derive from CodeActivity<TResult>
    // and return the value from the Execute method.
    protected override void Execute(CodeActivityContext context)
    {
      // The form and text box are found by name at run time; an unknown form name throws
      // KeyNotFoundException.
      TextBox budgetTextBox = (TextBox)ThisDatabase.AllForms[ArgFormName.Get(context).ToString()].Controls(ArgTextBoxName.Get(context).ToString());
      // Information.RGB packs red into the low byte, so blue 255 gives 0xFF0000, the Access colour
      // value for blue.
      budgetTextBox.BorderColor = Information.RGB(0, 0, 255);
    }
  }
}
