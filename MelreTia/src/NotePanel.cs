/*
 * Opens the NotePanel form as a panel after registering its close command and caption label as
 * surface controls. Its email handler only shows a message captioned with the panel's title bar.
 */
using Microsoft.Office.Interop.Access;
using CommandButton = Microsoft.Office.Interop.Access.CommandButton;


namespace MelreTia
{
	internal class NotePanel : PanelForm
	{
		public void Open()
		{ 
			AddSurfaceControl(SurfaceControls.CloseCommand, "closeCommand");
			AddSurfaceControl(SurfaceControls.TitleLabel, "captionLabel");

			Open("NotePanel");
		}

		public new void Email_Click()
		{
      System.Windows.Forms.MessageBox.Show("Send Email ...", TitleBar.Caption);

			return;
		}

		public CommandButton EmailCommand
		{
			// Looks the button up by name on the open form each time the property is read.
			get { return (CommandButton)ThisForm.Controls("EmailCommand"); }
		}
	}
}
