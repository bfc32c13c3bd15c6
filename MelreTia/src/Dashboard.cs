/*
 * Gives typed access to named controls on the Access form "Dashboard", looking each one up through
 * ThisDatabase.AllForms on every read and casting it, so a control of another type makes the cast
 * throw.
 */
using Microsoft.Office.Interop.Access;

namespace MelreTia
{
    static class Dashboard
    {
        private static object Controls(string name)
        {
            return ThisDatabase.AllForms["Dashboard"].Controls[name];
        }
        public static TextBox Budget
        {
            get { return (TextBox)Controls("Budget"); }
        }
        public static ComboBox Status
        {
            get { return (ComboBox)Controls("Status"); }
        }
        public static TextBox ProjectName
        {
            // The control name contains a space, unlike the property name.
            get { return (TextBox)Controls("Project Name"); }
        }
        public static TextBox Notes
        {
            get { return (TextBox)Controls("Notes"); }
        }
    }
}
