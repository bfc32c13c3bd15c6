/*
 * Tests that run workflow activities against the database's forms. One activity opens a task panel
 * with a filter and later only refilters it; another sets a text box's border colour. Each test
 * first runs the dashboard ribbon command. WorkflowInvoker runs each activity synchronously, so
 * the assertions see the form state right after each call.
 */
using System.Activities;
using BralaTro.Activities.ViewPublishers;
using BralaTroAddin;
using MelreTia;
using Xunit;
using Label = Microsoft.Office.Interop.Access.Label;
using TextBox = Microsoft.Office.Interop.Access.TextBox;

namespace BralaTro.Tests
{
    public class OlderVersionTests
    {
        [Fact]
        public void TaskPanelActivityOpensThePanelWithItsConditionAndRefiltersItOnceOpen()
        {
            Access.Run("ribbon dashboardButton");
            FormView taskPanel = ThisDatabase.AllForms["TaskPanel"];

            WorkflowInvoker.Invoke(new TaskPanelFormActivity { WhereCondition = "Status = 'Open'" });
            Assert.True(taskPanel.IsLoaded);
            Assert.Equal("Status = 'Open'", taskPanel.Filter);
            var caption = (Label)taskPanel.Controls("captionLabel");
            Assert.Equal(" Report Tasks", caption.Caption);

            // The caption is changed by hand so the second run can show that the activity, on an
            // already open panel, only replaces the filter and leaves the caption as it is.
            caption.Caption = "Tasks";
            WorkflowInvoker.Invoke(new TaskPanelFormActivity { WhereCondition = "Status = 'Done'" });
            Assert.Equal("Status = 'Done'", taskPanel.Filter);
            Assert.Equal("Tasks", caption.Caption);

            Access.Run("click TaskPanel closeCommand");
            Assert.False(taskPanel.IsLoaded);
        }

        [Fact]
        public void FormattingActivitySetsTheBlueOfTheBorderFromArgColor()
        {
            Access.Run("ribbon dashboardButton");
            var budget = (TextBox)ThisDatabase.AllForms["Dashboard"].Controls("Budget");

            WorkflowInvoker.Invoke(new FormattingActivity { ArgFormName = "Dashboard", ArgTextBoxName = "Budget", ArgColor = 128 });
            // Blue is the third byte of an Access colour, so 128 becomes 128 × 65536; the next
            // call passes 300, which is beyond a byte, and expects it clamped to 255.
            Assert.Equal(128 * 65536, budget.BorderColor);

            WorkflowInvoker.Invoke(new FormattingActivity { ArgFormName = "Dashboard", ArgTextBoxName = "Budget", ArgColor = 300 });
            Assert.Equal(255 * 65536, budget.BorderColor);
        }
    }
}
