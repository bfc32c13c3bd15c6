using System.Activities;

namespace BralaTroAddin
{
    /// <summary>
    /// Workflow step that opens the note panel with the caption ArgCaption; its Email button
    /// reaches NotePanel.Email_Click.
    /// </summary>
    public sealed class NotePanelFormActivity : CodeActivity
    {
        public NotePanelFormActivity()
        {
        }

        public InArgument<string> ArgCaption { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            NotePanel notePanel = new NotePanel();
            notePanel.Open();
            notePanel.TitleBar.Caption = ArgCaption.Get(context);
            notePanel.EmailCommand.OnClick = ThisDatabase.Addin.BindEvent;
            notePanel.EmailCommand.Click += notePanel.Email_Click;
        }
    }
}
