/*
 * WPF user control whose combo box choice is written into the Value of the data grid row currently
 * selected.
 */
using System.Windows.Controls;
using BralaTro.ExpressionBuilder.Model;
using System.Windows;

namespace BralaTro.Extensions
{
    /// <summary>
    /// Interaction logic for NameValueExpressionControl.xaml
    /// </summary>
    public partial class NameValueExpressionControl : UserControl
    {
        public NameValueExpressionControl()
        {
            InitializeComponent();
        }

        private void variablesComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListItem item = expressionDataGrid.SelectedItem as ListItem;
            // With no row selected, the combo box choice is ignored.
            if(item != null)
            {
                expressionDataGrid.Focus();          
                item.Value = e.AddedItems[0].ToString();
                // Refresh re-reads the rows so the grid shows the new Value.
                expressionDataGrid.Items.Refresh();
            }

        }
    }
}
