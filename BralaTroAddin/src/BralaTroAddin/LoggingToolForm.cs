using System.Diagnostics;
using System.Windows.Forms;
using BralaTroAddin.ExtensionMethods;

namespace BralaTroAddin
{
  /// <summary>
  /// Lists the add-in's entries of the event log, each with its time and its message line.
  /// </summary>
  public partial class LoggingToolForm : Form
  {
    public LoggingToolForm()
    {
      InitializeComponent();
      foreach (EventLogEntry entry in Logging.EventLogEntries)
      {
        logListView.Items.Add(new ListViewItem(new[] { entry.TimeGenerated.ToString(), entry.MessageLine() }));
      }
    }
  }
}
