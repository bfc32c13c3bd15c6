using BralaTroAddin;


namespace MelreTia
{
	/// <summary>
	/// The TaskPanel form as a panel, opened with a where condition.
	/// </summary>
	internal class TaskPanel : PanelForm
	{
		public new void Open(string whereCondition)
		{
			AddSurfaceControl(SurfaceControls.CloseCommand, "closeCommand");
			AddSurfaceControl(SurfaceControls.TitleLabel, "captionLabel");
			Open("TaskPanel", whereCondition);
		}
	}
}
