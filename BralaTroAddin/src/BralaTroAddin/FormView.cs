/*
 * Wraps an Access form that is opened by name through DoCmd. Open first calls OpenForm and
 * SetSurfaceObject, then the base Open sets IsLoaded. Filter, Recordset, SetFocus, Move and the
 * window position properties all forward to the _form object. Key presses pass through the base
 * key handling before onKeyDown is raised with the resulting codes, and AfterUpdate raises
 * onAfterUpdate.
 */
using System;
using Microsoft.Office.Interop.Access;
using System.Windows.Forms;

namespace BralaTroAddin
{
    public sealed partial class FormView : BralaTroAddin.SurfaceView
    {
        /// <summary>
        /// The constructor copies the key code and shift values into plain properties. A handler
        /// that changes KeyCode or Shift here does not change the ref arguments Access passed in.
        /// </summary>
        public class AccessKeyEventArgs : System.EventArgs
        {
            public short KeyCode { get; set; }
            public short Shift { get; set; }

            public AccessKeyEventArgs(ref short keyCode, ref short shift)
            {
                this.KeyCode = keyCode;
                this.Shift = shift;
            }

        }

        public event EventHandler<EventArgs> onAfterUpdate;
        public event EventHandler<AccessKeyEventArgs> onKeyDown;

        private FormClass _form = null;

        /// <summary>
        /// Only stores the name. Nothing is opened until Open is called.
        /// </summary>
        public FormView(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Open this Form object
        /// </summary>
        public new void Open()
        {
            // The form must be opened before base.Open runs, so IsLoaded is only set after
            // DoCmd.OpenForm returns without throwing.
            OpenForm();

            // This is mainly for the IsLoaded
            base.Open();
        }

        /// <summary>
        /// Open this Form object
        /// </summary>
        public new void Open(string whereCondition)
        {
            OpenForm(whereCondition);

            // This is mainly for the IsLoaded
            base.Open();
        }

        public override string Filter
        {
            get { return _form.Filter; }
            set { _form.Filter = value; }
        }

        public object Recordset
        {
            get { return _form.Recordset; }
            set { _form.Recordset = value; }
        }

        public void SetFocus()
        {
            _form.SetFocus();
        }

        public void Move(object Left, object Top)
        {
            // Width and height are passed as Type.Missing, so only the position changes and the
            // size stays as it is.
            _form.Move(Left, Top, Type.Missing, Type.Missing);
        }

        public Int64 WindowLeft
        {
            get { return _form.WindowLeft; }
        }

        public Int64 WindowTop
        {
            get { return _form.WindowTop; }
        }

        /// <summary>
        /// Opens in normal view, in edit mode and in a normal window, with no filter name and no
        /// OpenArgs.
        /// </summary>
        private void OpenForm()
        {
            // Open the form through DoCmd.
            BralaTroAddin.ThisDatabase.Addin.Application.DoCmd.OpenForm(
                Name,
                AcFormView.acNormal,
                Type.Missing,
                Type.Missing,
                AcFormOpenDataMode.acFormEdit,
                AcWindowMode.acWindowNormal,
                System.Reflection.Missing.Value);

            SetSurfaceObject();
        }

        /// <summary>
        /// Works like OpenForm() but passes whereCondition as the DoCmd where-condition, which
        /// limits the records the form shows.
        /// </summary>
        private void OpenForm(string whereCondition)
        {
            // Open the form through DoCmd.
            BralaTroAddin.ThisDatabase.Addin.Application.DoCmd.OpenForm(
                Name,
                AcFormView.acNormal,
                Type.Missing,
                whereCondition,
                AcFormOpenDataMode.acFormEdit,
                AcWindowMode.acWindowNormal,
                System.Reflection.Missing.Value);

            SetSurfaceObject();

        }

        /// <summary>
        /// Calls onAfterUpdate if defined.
        /// </summary>
        void _FormEvents_Event_AfterUpdate()
        {
            // With no subscribers this does nothing.
            if (onAfterUpdate != null) onAfterUpdate(this,new  System.EventArgs());
        }

        /// <summary>
        /// Event raiser for key down events.  Raises a  onKeyDown event.
        /// Copy, Cut and Paste is supported.
        /// </summary>
        /// <param name="KeyCode"></param>
        /// <param name="Shift"></param>
        new void _form_KeyDown(ref short KeyCode, ref short Shift)
        {
            // The base handler runs first and may set KeyCode to 0 for Delete and Ctrl+C, V or X
            // after passing them to the rich text box. Subscribers then see 0 for those keys.
            base._form_KeyDown(ref KeyCode, ref Shift);

            if (this.onKeyDown != null)
            {
                AccessKeyEventArgs e = new AccessKeyEventArgs(ref KeyCode, ref Shift);

                this.onKeyDown(this, e);
            }
        }
    }
}
