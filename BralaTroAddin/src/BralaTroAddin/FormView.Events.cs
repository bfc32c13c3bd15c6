using Microsoft.Office.Interop.Access;

namespace BralaTroAddin
{
    public sealed partial class FormView
    {
        /// <summary>
        /// Takes the form just opened, which is the active one, and joins its AfterUpdate, KeyDown
        /// and Unload to this view.
        /// </summary>
        private void SetSurfaceObject()
        {
            _form = (FormClass)BralaTroAddin.ThisDatabase.Addin.Screen.ActiveForm;

            _form.OnAfterUpdate = bindEvent;
            _form.AfterUpdate += _FormEvents_Event_AfterUpdate;
            _form.OnKeyDown = bindEvent;
            _form.KeyDown += _form_KeyDown;
            _form.OnUnload = bindEvent;
            _form.Unload += This_Unload;

            SurfaceObject = _form;
        }
    }
}
