/*
 * Declares a workflow activity whose body comes from its XAML through the generated
 * InitializeComponent.
 */
using System.Activities;
using System.Diagnostics;
using System.Dynamic;
using Microsoft.Office.Interop.Access;
using Microsoft.VisualBasic;

namespace BralaTroAddin
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class Example : System.Activities.Activity
    {
        public Example()
        {
            // Loads the XAML-defined activity body.
            InitializeComponent();
            
        }
    }
}
