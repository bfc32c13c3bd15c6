using System.Windows.Forms;

namespace BralaTroAddin
{
  /// <summary>
  /// The Rich Text Editor pane: RichTextWpfControl under a tool strip whose heading box and bold
  /// button follow the selection.
  /// </summary>
  public partial class RichTextUserControl : UserControl
  {
    public RichTextUserControl()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The WPF text box that the Access surfaces pass Delete, copy, cut and paste to.
    /// </summary>
    public object ActiveTextBoxBaseControl
    {
      get { return richTextWpfControl.richTextBox; }
    }
  }
}
