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
          
            var formName = this.ArgFormName.Get(context);
            var textBoxName = this.ArgTextBoxName.Get(context);

           // formName and textBoxName must both be set; a null value throws on ToString, and
           // the named form must be open in AllForms with a control of that name that is a text
           // box, or the cast fails.
           TextBox textBox = (TextBox)ThisDatabase.AllForms[formName.ToString()].Controls(textBoxName.ToString());
           // RGB(0, 0, 0) yields 0, so the border becomes black.
           textBox.BorderColor = Information.RGB(0, 0, 0);
        }
       }
}
