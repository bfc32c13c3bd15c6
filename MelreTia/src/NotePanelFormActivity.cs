/*
 * Declares a sealed workflow CodeActivity whose only declared member is the string input argument
 * ArgCaption.
 */
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Microsoft.Office.Interop.Access;
using BralaTro.Common;
using BralaTro.Log;

namespace MelreTia
{
    public sealed class NotePanelFormActivity : System.Activities.CodeActivity
    {
        public System.Activities.InArgument<string> ArgCaption { get; set; }
    }
}
