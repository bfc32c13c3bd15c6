using Microsoft.Office.Interop.Access;
using System.Windows.Forms;

namespace BralaTroAddin
{
    class NotePanel : PanelForm
    {
        // Public Methods
        public void Open()
        {
            // Surface controls are added before Open so they exist when the panel is opened.
            AddSurfaceControl(SurfaceControls.CloseCommand, "closeCommand");
            AddSurfaceControl(SurfaceControls.TitleLabel, "captionLabel");
            Open("NotePanel"); // Important: when using multiple panels, make sure that we call Open() last
        }

        // Event Handlers (Command Buttons Click, Tab Pages, etc.)
        public void Email_Click()
        {
            MessageBox.Show("Send Email ...", TitleBar.Caption);
        }

        // Public Properties
        public CommandButton EmailCommand { get { return (CommandButton)ThisForm.Controls("EmailCommand"); } }
    }
}
