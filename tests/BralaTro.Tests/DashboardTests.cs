/*
 * Checks the Dashboard form and the panes around it by driving the Access host.
 * OpenDashboardBudget opens the form from the ribbon and returns its Budget text box. Tests then
 * type into it, click around the form, or inspect it through the host's print command. The stored
 * workflow runs in the background, so one test polls the note panel with a timeout and another
 * sleeps before checking. Other tests cover the permissions form, the pane buttons, report
 * filters, and the SQL pane's row navigation and layouts, which need the Sql fixture started
 * first.
 */
using System;
using System.Activities;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using BralaTroAddin;
using Xunit;
using TextBox = Microsoft.Office.Interop.Access.TextBox;

namespace BralaTro.Tests
{
    public class DashboardTests
    {
        /// <summary>
        /// Asserts that the form loaded before casting its control, so a failed open shows up here
        /// rather than as a later cast error.
        /// </summary>
        private static TextBox OpenDashboardBudget()
        {
            Access.Run("ribbon dashboardButton");
            Assert.True(ThisDatabase.AllForms["Dashboard"].IsLoaded);
            return (TextBox)ThisDatabase.AllForms["Dashboard"].Controls("Budget");
        }

        [Fact]
        public void TypingABudgetRunsTheStoredWorkflowAndAWordFailsBeforeIt()
        {
            TextBox budget = OpenDashboardBudget();
            // Resetting first makes the border start at 0, whatever earlier tests left behind.
            WorkflowInvoker.Invoke(new ResetValue { ArgFormName = "Dashboard", ArgTextBoxName = "Budget" });

            // The host accepts the value at once, and the workflow then runs in the background.
            // The loop waits up to 10000 ms, polling every 50 ms, for the note panel's caption.
            Assert.Equal("ok", Access.Run("type Dashboard Budget 15000"));
            var watch = Stopwatch.StartNew();
            while (!Access.Run("print NotePanel").Contains("captionLabel: Budget Notes") && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(50);
            Assert.Equal(0xFF0000, budget.BorderColor);
            Assert.Contains("captionLabel: Budget Notes", Access.Run("print NotePanel"));
            Access.Run("close NotePanel");

            WorkflowInvoker.Invoke(new ResetValue { ArgFormName = "Dashboard", ArgTextBoxName = "Budget" });
            // A non-numeric value fails with a FormatException reported in the host's reply. The
            // 500 ms sleep gives any stray workflow run time to recolour the border before the
            // check that it stays 0.
            Assert.StartsWith("error: FormatException", Access.Run("type Dashboard Budget many"));
            Thread.Sleep(500);
            Assert.Equal(0, budget.BorderColor);
        }

        [Fact]
        public void DoubleClickingTheTitleShowsItsValue()
        {
            OpenDashboardBudget();

            // The dialog text contains the title box's value after the event name.
            Assert.Contains("Subform Title Control DblClick - Website Redesign", Access.Dialog("dblclick Dashboard titleTextbox"));
        }

        [Fact]
        public void ClosingTheDashboardHidesThePaneAndDetachesItsHandlers()
        {
            OpenDashboardBudget();
            Access.Run("ribbon managedObjectsButton");
            Assert.Contains("Managed Objects", Access.Run("windows"));

            Access.Run("close Dashboard");

            // After the close, the form view must have cleared its handler fields. These fields
            // are private, so each is looked up by reflection on FormView first and then on
            // SurfaceView, because private fields declared on a base type are not found through
            // the derived type.
            FormView dashboard = ThisDatabase.AllForms["Dashboard"];
            Assert.False(dashboard.IsLoaded);
            Assert.DoesNotContain("Managed Objects", Access.Run("windows"));
            foreach (string handlers in new[] { "onAfterUpdate", "onUnloading", "onUnloaded" })
                Assert.Null((typeof(FormView).GetField(handlers, BindingFlags.NonPublic | BindingFlags.Instance)
                    ?? typeof(SurfaceView).GetField(handlers, BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(dashboard));
        }

        [Fact]
        public void PointingAtACellColoursItAndLeavesTheHeaderAlone()
        {
            OpenDashboardBudget();

            // Row 1, column 0 is the first data cell. Mouseover, mousedown and mouseout each set
            // the colour that print shows in brackets. Row 0 is the header and stays silver
            // through mouseover and mouseout.
            Access.Run("cell Dashboard webBrowser mouseover 1 0");
            Assert.Contains("| Website Redesign [#FFCC66] |", Access.Run("print Dashboard"));
            Access.Run("cell Dashboard webBrowser mousedown 1 0");
            Assert.Contains("| Website Redesign [red] |", Access.Run("print Dashboard"));
            Access.Run("cell Dashboard webBrowser mouseup 1 0");
            Access.Run("cell Dashboard webBrowser mouseout 1 0");
            Access.Run("cell Dashboard webBrowser mouseover 0 0");
            Access.Run("cell Dashboard webBrowser mouseout 0 1");

            string page = Access.Run("print Dashboard");
            Assert.Contains("| Website Redesign [white] |", page);
            Assert.Contains("| Project [silver] | Budget [silver] |", page);
        }

        [Fact]
        public void PermissionsFormListsTheSitesPeople()
        {
            Site.Serve(Site.TeamSite);

            string windows = Access.Dialog("gallery msppButton 1");

            // The site's system account must be left out of the listed people.
            Assert.Contains("Can manage the site: Yes", windows);
            Assert.Contains(@"Anna Lind | CONTOSO\anna", windows);
            Assert.Contains(@"Bo Berg | CONTOSO\bo", windows);
            Assert.DoesNotContain("System Account", windows);
        }

        [Fact]
        public void EachPaneButtonReplacesTheOpenPane()
        {
            Sql.Start();

            // Opening one pane closes the other, and dismiss closes whatever is open, leaving an
            // empty window list.
            Access.Run("ribbon managedObjectsButton");
            Assert.Contains("Managed Objects", Access.Run("windows"));
            Access.Run("ribbon SQLXml");
            string windows = Access.Run("windows");
            Assert.Contains("SQL Server 2005/2008 Xml Sample", windows);
            Assert.DoesNotContain("Managed Objects", windows);
            Access.Run("ribbon managedObjectsButton");
            Assert.DoesNotContain("SQL Server", Access.Run("windows"));

            Access.Run("dismiss");
            Assert.Equal("", Access.Run("windows"));
        }

        [Fact]
        public void ReportsOpenWithAWhereConditionAsTheirFilterAndUnloadWhenClosed()
        {
            OpenDashboardBudget();
            ReportView projects = ThisDatabase.AllReports["Projects"];

            // The where condition passed to Open becomes the report's Filter.
            projects.Open("Budget > 10000");

            Assert.Equal("Budget > 10000", projects.Filter);
            Assert.Equal("Project Summary", ((Microsoft.Office.Interop.Access.Label)projects.Controls("titleLabel")).Caption);
            Access.Run("close Projects");
            Assert.False(projects.IsLoaded);
        }

        /// <summary>
        /// Starts SQL, opens the dashboard and then the SQL pane, and returns the windows text that
        /// lists the stored procedure's rows.
        /// </summary>
        private static string ShowSqlPane()
        {
            Sql.Start();
            OpenDashboardBudget();
            Access.Run("ribbon SQLXml");
            return Access.Run("windows");
        }

        [Fact]
        public void SqlPaneShowsTheStoredProceduresRows()
        {
            string windows = ShowSqlPane();

            Assert.Contains("Website Redesign | 12000 | In Progress | Design review next week.", windows);
            Assert.Contains("Intranet | 8000 | Not Started | Waits for the new servers.", windows);
            Assert.Contains("Mobile App | 20000 | Completed | Released in March.", windows);
        }

        [Fact]
        public void NextAndPreviousBindTheFollowingAndThePreviousRowAndStopAtTheEnds()
        {
            ShowSqlPane();
            // Three prev clicks reach the first of the three rows from any start, because prev
            // stops at the first row.
            for (int i = 0; i < 3; i++)
                Access.Run("click Dashboard prevCommand");

            Access.Run("click Dashboard nextCommand");
            Assert.Contains("Project Name: Intranet", Access.Run("print Dashboard"));
            Access.Run("click Dashboard nextCommand");
            // A next click on the last row still replies ok and stays on that row; prev behaves
            // the same on the first row below.
            Assert.Equal("ok", Access.Run("click Dashboard nextCommand"));
            string last = Access.Run("print Dashboard");
            Assert.Contains("Project Name: Mobile App", last);
            Assert.Contains("Notes: Released in March.", last);
            Access.Run("click Dashboard prevCommand");
            Assert.Contains("Budget: 8000", Access.Run("print Dashboard"));
            Access.Run("click Dashboard prevCommand");
            Assert.Equal("ok", Access.Run("click Dashboard prevCommand"));
            Assert.Contains("Status: In Progress", Access.Run("print Dashboard"));
            Access.Run("close Dashboard");
        }

        [Fact]
        public void TablePartsLayTheRowsOutByRowAndByColumn()
        {
            ShowSqlPane();

            // Gallery item 0 lays the data out by row under a silver header row. Item 1 transposes
            // it: the header holds the column numbers from 0, and each row starts with a field
            // name, where Budget's colour is written as Silver.
            Access.Run("gallery galleryTableParts 0");
            string rows = Access.Run("print Dashboard");
            Assert.Contains("| Project Name [silver] | Budget [silver] | Status [silver] | Notes [silver]", rows);
            Assert.Contains("| Mobile App [] | 20000 [] | Completed [] | Released in March. []", rows);
            Access.Run("gallery galleryTableParts 1");
            string columns = Access.Run("print Dashboard");
            Assert.Contains("|  [silver] | 0 [silver] | 1 [silver] | 2 [silver]", columns);
            Assert.Contains("| Budget [Silver] | 12000 [] | 8000 [] | 20000 []", columns);
            Assert.DoesNotContain("| Project Name [silver]", columns);
            Access.Run("close Dashboard");
        }
    }
}
