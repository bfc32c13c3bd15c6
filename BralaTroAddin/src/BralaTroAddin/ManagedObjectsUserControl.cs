using System.Windows.Forms;

namespace BralaTroAddin
{
  /// <summary>
  /// The Managed Objects task pane: a tree of objects, objectsTreeView.
  /// </summary>
  public partial class ManagedObjectsUserControl : UserControl
  {
    public ManagedObjectsUserControl()
    {
      InitializeComponent();
    }
  }
}
