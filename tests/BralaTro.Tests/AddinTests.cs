/*
 * Drives the Access add-in through the Access test host. Access.Dialog runs a host command and
 * returns the text of the windows it opened, and Access.Run runs a command and returns its reply.
 * The tests rely on the host having already loaded the add-in, since ThisDatabase.Addin must share
 * its Application with Access.Host. They cover loading and unloading, the ribbon XML's callbacks
 * and images, the configuration dialog, the border activities, the note panel and the Logging
 * switch.
 */
using System;
using System.Activities;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using BralaTroAddin;
using BralaTroAddin.ExtensionMethods;
using Xunit;

namespace BralaTro.Tests
{
    public class AddinTests
    {
        [Fact]
        public void LoadingWritesTheEntryThatTheLoggingToolLists()
        {
            Assert.NotNull(Access.Host);
            Assert.Same(Access.Host.Application, ThisDatabase.Addin.Application);

            string windows = Access.Dialog("gallery msppButton 0");

            Assert.Contains("Logging Tool", windows);
            Assert.Contains("|  BralaTroAddin.Connect Loaded", windows);
        }

        [Fact]
        public void UnloadingTheAddinLeavesAccessRunning()
        {
            Microsoft.Office.Interop.Access.Application access = Access.Host.Application;
            var connect = new Connect();
            Array custom = new object[0];
            // Connects a second Connect after startup and disconnects it as if the user closed it.
            // Access must not quit, and the Quitting handler records any attempt to quit.
            connect.OnConnection(access, Extensibility.ext_ConnectMode.ext_cm_AfterStartup, null, ref custom);
            bool quit = false;
            EventHandler quitting = (sender, e) => quit = true;
            access.Quitting += quitting;
            try
            {
                connect.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_UserClosed, ref custom);
            }
            catch (ArgumentException)
            {
                // Marshal.FinalReleaseComObject takes only COM objects (README)
            }
            finally
            {
                // Detached in finally so the handler does not outlive the test, even when
                // disconnecting throws an exception other than ArgumentException.
                access.Quitting -= quitting;
            }
            Assert.False(quit);
        }

        [Fact]
        public void RibbonNamesOnlyCallbacksThatConnectHasAndImagesItLoads()
        {
            var connect = new Connect();
            XElement customUI = XElement.Parse(connect.GetCustomUI("Microsoft.Access.Database"));

            // loadImage names the ribbon's image callback, so it must exist as a public method of
            // Connect.
            Assert.NotNull(typeof(Connect).GetMethod((string)customUI.Attribute("loadImage")));
            foreach (XElement control in customUI.Descendants().Where(e => e.Attribute("onAction") != null))
            {
                var callback = typeof(Connect).GetMethod((string)control.Attribute("onAction"));
                Assert.NotNull(callback);
                // Office ribbon gallery onAction callbacks take three parameters, and button
                // callbacks take one.
                Assert.Equal(control.Name.LocalName == "gallery" ? 3 : 1, callback.GetParameters().Length);
                // Every control that has an action also needs an image that LoadImage can load.
                Assert.NotNull(connect.LoadImage((string)control.Attribute("image")));
            }
        }

        [Fact]
        public void ConfigurationDialogShowsTheDatabaseConfiguration()
        {
            string windows = Access.Dialog("ribbon configurationButton");

            Assert.Contains("Database Path = " + ThisDatabase.Configuration.DatabasePath, windows);
            Assert.Contains("ConnectionString = " + ThisDatabase.Configuration.ConnectionString, windows);
        }

        [Fact]
        public void ValidValueAndResetValueColourTheBorderOfAnOpenFormsTextBox()
        {
            Access.Run("ribbon dashboardButton");
            // The form is opened from the ribbon first, so the text box exists when the activities
            // look it up by form and control name.
            var budget = (Microsoft.Office.Interop.Access.TextBox)ThisDatabase.AllForms["Dashboard"].Controls("Budget");

            WorkflowInvoker.Invoke(new ValidValueActivity { ArgFormName = "Dashboard", ArgTextBoxName = "Budget" });
            Assert.Equal(0xFF0000, budget.BorderColor);

            // ResetValue undoes ValidValueActivity and sets the border colour back to 0.
            WorkflowInvoker.Invoke(new ResetValue { ArgFormName = "Dashboard", ArgTextBoxName = "Budget" });
            Assert.Equal(0, budget.BorderColor);
        }

        [Fact]
        public void NotePanelActivityOpensThePanelWithItsCaption()
        {
            Access.Run("ribbon dashboardButton");

            WorkflowInvoker.Invoke(new NotePanelFormActivity { ArgCaption = "Budget notes" });

            // The host's print command lists the panel's controls with their text, so the caption
            // can be checked without a dialog.
            Assert.Contains("captionLabel: Budget notes", Access.Run("print NotePanel"));
            string windows = Access.Dialog("click NotePanel EmailCommand");
            Assert.Contains("Budget notes", windows);
            Assert.Contains("Send Email ...", windows);
            Access.Run("click NotePanel closeCommand");
            // closeCommand unloads the form rather than only hiding it.
            Assert.False(ThisDatabase.AllForms["NotePanel"].IsLoaded);
        }

        [Fact]
        public void DisabledLoggingWritesNothingAndMessageLineIsTheMessage()
        {
            Access.Run("windows");
            // Counts the entries before the disabled call, so the assertion shows that nothing was
            // added.
            int count = Logging.EventLogEntries.Count();
            Logging.Enabled = false;
            try
            {
                Logging.Log(TraceEventType.Information, "Test", "not written");
            }
            finally
            {
                // Restored in finally because Enabled is shared by every later test.
                Logging.Enabled = true;
            }
            Assert.Equal(count, Logging.EventLogEntries.Count());

            Logging.Log(new SimpleLogEntry { EventType = TraceEventType.Warning, Title = "Test", Message = "Budget over plan" });
            // MessageLine returns the message with a leading space.
            Assert.Equal(" Budget over plan", Logging.EventLogEntries.Last().MessageLine());
        }
    }
}
