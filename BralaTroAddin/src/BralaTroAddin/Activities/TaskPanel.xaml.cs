namespace BralaTroAddin.Activities
{
    /// <summary>
    /// Interaction logic for TaskPanel.xaml
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class TaskPanel
    {
        /// <summary>
        /// InitializeComponent loads the XAML, which declares a string ArgWhereCondition input.
        /// </summary>
        public TaskPanel()
        {
            InitializeComponent();
        }
    }
}
