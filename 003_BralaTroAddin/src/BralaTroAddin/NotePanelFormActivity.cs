using System.Activities;

namespace BralaTroAddin
{
    /// <summary>
    /// Workflow step that declares no arguments of its own.
    /// </summary>
    public sealed class NotePanelFormActivity : CodeActivity
    {
        public NotePanelFormActivity()
        {
        }
    }
}
