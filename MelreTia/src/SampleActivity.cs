/*
 * Runs a workflow loaded from a XAML file, passing a title, a body and the host window handle as
 * inputs, and mirrors its progress into the add-in's objects tree view. A tracking participant
 * reports each activity as it closes. Its handler adds a node to the tree for each one and reacts
 * to certain activity names. Run only starts the workflow and returns, so the tracking callbacks
 * arrive later on the workflow's own thread.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Activities.Statements;
using System.Diagnostics;
using System.Threading;
using System.Activities;
using System.Activities.XamlIntegration;
using System.Activities.Tracking;
using BralaTro.Common;


namespace MelreTia
{
  class SampleActivity : IClientActivity
  {
    /// <summary>
    /// Set at construction and passed to the workflow as its ArgTitle and ArgBody inputs.
    /// </summary>
    string argTitle = string.Empty;
    string argBody = string.Empty;

    // pass arguments to the activity
    public SampleActivity(string title, string body)
    {
      argTitle = title;
      argBody = body;
    }

    // run the workflow activity
    public void Run(string workflowPath)
    {
      // The wait cursor covers only loading and starting the workflow, because it is reset as soon
      // as Run returns.
      Cursor.Current = Cursors.WaitCursor;
      // status
      AutoResetEvent syncEvent = new AutoResetEvent(false);

      // create the arguments
      Dictionary<string, object> dictionary = new Dictionary<string, object>
      {
        { "ArgTitle", argTitle },
        { "ArgBody", argBody },
        { "Handle", Process.GetCurrentProcess().MainWindowHandle }
      };

      // load the workflow
      Activity activity = ActivityXamlServices.Load(workflowPath);

      // create the instance
      WorkflowApplication instance = new WorkflowApplication(activity, dictionary);

      // The profile asks for every activity (*) when it reaches the Closed state, with all its
      // variables and arguments, so the handler sees each activity as it finishes.
      Tracking participant = new Tracking()
      {
        TrackingProfile = new TrackingProfile()
        {
          Name = "CustomTrackingProfile",
          Queries =
          {
            new ActivityStateQuery(){ ActivityName = "*", States = { "Closed" }, Variables = { "*" }, Arguments = { "*" } }
          }
        }
      };

      //// register for workflow tracking
      participant.ActivityStateTracked += new Tracking.ActivityStateTrackedHandler(sampleParticipant_ActivityStateTracked);

      //// add the tracking extension
      instance.Extensions.Add(participant);

      // add the completed event handler
      instance.Completed = delegate(WorkflowApplicationCompletedEventArgs wfe)
      {
        // get return values
        IDictionary<string, object> outputs = wfe.Outputs;
        syncEvent.Set();

        return;
      };
      // add the aborted event handler
      instance.Aborted = delegate(WorkflowApplicationAbortedEventArgs wfe)
      {
        syncEvent.Set();
      };

      // add unhandled exception handler
      instance.OnUnhandledException = delegate(WorkflowApplicationUnhandledExceptionEventArgs e)
      {
        // Ends the instance with Terminate when an activity throws an exception that nothing
        // handles.
        return UnhandledExceptionAction.Terminate;
      };

      WorkflowActivitiesControl wac = ThisDatabase.Addin.ManagedObjects;

      // Clears the nodes left from an earlier run before the new instance starts adding its own.
      wac.objectsTreeView.Nodes.Clear();

      // start the instance
      instance.Run();

      Cursor.Current = Cursors.Default;
    }

    void sampleParticipant_ActivityStateTracked(object sender, ActivityStateTrackedEventArgs e)
    {
      WorkflowActivitiesControl wac = ThisDatabase.Addin.ManagedObjects;

      // Tracking records come in on the workflow thread, so the node is added through Invoke on
      // the control's UI thread, using the activity's name and arguments.
      wac.Invoke(new WorkflowActivitiesControl.AddNodeDelegate(wac.AddNode), e.ActivityStateRecord.Activity.Name, e.ActivityStateRecord.Arguments);
     
      if (e.ActivityStateRecord.Activity.Name == "FormattingActivity")
      {
        // The message box is owned by the current process's main window so that it shows in front
        // of it.
        MyWin32Window windowAccess = new MyWin32Window(Process.GetCurrentProcess().MainWindowHandle);
        MessageBox.Show(windowAccess,"FormattingActivity", "Sample");

      }
      if (e.ActivityStateRecord.Activity.Name == "DocumentParts")
			{
			}
    }

  }
}
