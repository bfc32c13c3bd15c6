// Stand-in for the custom task panes of Microsoft Office, which can't be had here: the factory
// makes each pane around the ActiveX control named by its ProgId, and the pane shows that control
// in a window of its own. Hiding a pane, or a person closing its window, raises
// VisibleStateChange.
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace AccessHost
{
    public sealed class TaskPaneFactory : ICTPFactory
    {
        public CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow)
        {
            return new TaskPane((Control)AccessHost.CreateObject(CTPAxID), CTPTitle);
        }
    }

    public sealed class TaskPane : CustomTaskPane
    {
        private readonly Control _content;
        private bool _deleted;

        public TaskPane(Control content, string title)
        {
            _content = content;
            _content.Dock = DockStyle.Fill;
            Window = new Form { Text = title, ShowInTaskbar = false };
            Window.Controls.Add(_content);
            Window.FormClosing += (sender, e) =>
            {
                e.Cancel = !_deleted;
                if (!_deleted)
                    Visible = false;
            };
        }

        public event _CustomTaskPaneEvents_VisibleStateChangeEventHandler VisibleStateChange;

        public Form Window { get; private set; }

        public object ContentControl
        {
            get { return _content; }
        }

        public MsoCTPDockPosition DockPosition { get; set; }

        public bool Visible
        {
            get { return Window.Visible; }
            set
            {
                if (value == Window.Visible)
                    return;
                Window.Visible = value;
                if (VisibleStateChange != null)
                    VisibleStateChange(this);
            }
        }

        public void Delete()
        {
            _deleted = true;
            Window.Close();
            _content.Dispose();
        }
    }
}
