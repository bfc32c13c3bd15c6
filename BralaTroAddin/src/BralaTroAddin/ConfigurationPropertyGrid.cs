using System.Windows.Forms;

namespace BralaTroAddin
{
  /// <summary>
  /// Edits the add-in's configuration, ThisDatabase.Configuration, in a property grid.
  /// </summary>
  public partial class ConfigurationPropertyGrid : Form
  {
    public ConfigurationPropertyGrid()
    {
      InitializeComponent();
      configurationPropertyGrid.SelectedObject = ThisDatabase.Configuration;
    }
  }
}
