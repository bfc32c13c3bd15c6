using Microsoft.Office.Core;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;
using Microsoft.SharePoint.Client;
using Microsoft.VisualBasic;
using mshtml;
using System.Activities;
using TextBox = Microsoft.Office.Interop.Access.TextBox;

namespace BralaTroAddin
{
    public sealed class ResetValue : CodeActivity
    {
        public InArgument<string> ArgFormName { get; set; }
        public InArgument<string> ArgTextBoxName { get; set; }
        protected override void Execute(CodeActivityContext context)
        {
          
            var ArgFormName = this.ArgFormName.Get(context);
            var ArgTextBoxName = this.ArgTextBoxName.Get(context);

           // ArgFormName and ArgTextBoxName must both be set; a null value throws on ToString, and
           // the named form must be open in AllForms with a control of that name that is a text
           // box, or the cast fails.
           TextBox AccessTextBox = (TextBox)ThisDatabase.AllForms[ArgFormName.ToString()].Controls(ArgTextBoxName.ToString());
           // RGB(0, 0, 0) yields 0, so the border becomes black.
           AccessTextBox.BorderColor = Information.RGB(0, 0, 0);
        }
       }
}
