/*
 * Gives typed access to controls on the Access form named Dashboard. Each read of a property looks
 * the control up by name in ThisDatabase.AllForms.
 */
using Microsoft.Office.Interop.Access.Dao;
using System.Data.OleDb;
using Microsoft.Office.Interop.Access;
using BralaTroAddin.Database;

namespace BralaTroAddin
{
    internal static class Dashboard
    {
           
        #region "Controls"

        private static object Controls(string name)
        {
            return ThisDatabase.AllForms["Dashboard"].Controls(name);
        }

        public static TextBox Budget
        {
            get { return (TextBox)Controls("Budget"); }
        }

        #endregion
    }
}
