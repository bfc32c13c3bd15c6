/*
 * User control that re-raises its rich text box's text changes as its own TextChanged event,
 * keeping the original sender and arguments. It also raises UnloadHost, with itself as sender and
 * null arguments, when Close_Click runs. Both events are raised only when a handler is attached.
 */
using System;
using System.Windows.Controls;

namespace BralaTro.Workflow.Designer
{
    /// <summary>
    /// Interaction logic for ExpressionEditorUserControl.xaml
    /// </summary>
    public partial class ExpressionEditorUserControl : UserControl
    {
        public event TextChangedEventHandler TextChanged;
        public event EventHandler UnloadHost;

        public ExpressionEditorUserControl()
        {
            InitializeComponent();
        }

        private void RichTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChanged != null)
            {
                TextChanged(sender, e);
            }
        }
        void Close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (UnloadHost!= null )
            {
                UnloadHost(this, null);
            }
        }

   }
}
