using System.Collections.Generic;
using Microsoft.Office.Interop.Access;

namespace BralaTroAddin
{
    /// <summary>
    /// A form shown as a panel. Before it opens, the panel names the controls that serve as its
    /// title bar and its close button; the close button closes the panel.
    /// </summary>
    public abstract class PanelForm
    {
        public enum SurfaceControls
        {
            CloseCommand,
            TitleLabel
        }

        private readonly Dictionary<SurfaceControls, string> _surfaceControlNames = new Dictionary<SurfaceControls, string>();

        /// <summary>
        /// The panel's form, once open.
        /// </summary>
        public FormView ThisForm { get; private set; }

        public Label TitleBar
        {
            get { return (Label)ThisForm.Controls(_surfaceControlNames[SurfaceControls.TitleLabel]); }
        }

        protected void AddSurfaceControl(SurfaceControls surfaceControl, string name)
        {
            _surfaceControlNames[surfaceControl] = name;
        }

        protected void Open(string formName)
        {
            ThisForm = ThisDatabase.AllForms[formName];
            ThisForm.Open();
            JoinCloseCommand();
        }

        protected void Open(string formName, string whereCondition)
        {
            ThisForm = ThisDatabase.AllForms[formName];
            ThisForm.Open(whereCondition);
            JoinCloseCommand();
        }

        private void JoinCloseCommand()
        {
            string name;
            if (_surfaceControlNames.TryGetValue(SurfaceControls.CloseCommand, out name))
            {
                CommandButton closeCommand = (CommandButton)ThisForm.Controls(name);
                closeCommand.OnClick = ThisDatabase.Addin.BindEvent;
                closeCommand.Click += Close_Click;
            }
        }

        private void Close_Click()
        {
            ThisDatabase.Addin.Application.DoCmd.Close(AcObjectType.acForm, ThisForm.Name, AcCloseSave.acSaveNo);
        }
    }
}
