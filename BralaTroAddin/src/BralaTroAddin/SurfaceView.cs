using System;
using System.Collections.Generic;
using BralaTroAddin.Database;
using Microsoft.Office.Interop.Access;

namespace BralaTroAddin
{
	/// <summary>
	/// This Form class will serve as a basis for all BralaTroFront Forms and Reports
	/// are based.
	/// </summary>
	public abstract partial class SurfaceView
    {
        // Event Procedure binding
        protected const string bindEvent = "[Event Procedure]";

        private const string formClassTypeName = "Microsoft.Office.Interop.Access.FormClass";
        private const string reportClassTypeName = "Microsoft.Office.Interop.Access.ReportClass";
        private const string surfaceString = "_Surface";
        private const string subSurfaceString = "_SubSurface";

        // This object will be the subject being managed (ex. Microsoft.Office.Interop.Access.FormClass)
        private object _surfaceObject = null;

        // This is a cache of associated controls on this surface
        protected Dictionary<string, object> _surfaceControls = new Dictionary<string, object>();

        // True indicates this Form is the client performing Access operations
        public bool IsLoaded = false;

        public string Name;

        /// <summary>
        /// Each subclass forwards this to its own Access object, which is only set after a
        /// successful open.
        /// </summary>
        public abstract string Filter { get; set; }

        private Form Form
        {
            get
            {
                return (Form)_surfaceObject;
            }
        }

        private Report Report
        {
            get
            {
                return (Report)_surfaceObject;
            }
        }

        /// <summary>
        /// Open this Form object
        /// </summary>
        public void Open()
        {
            IsLoaded = true;
        }

        /// <summary>
        /// Open this Form object
        /// </summary>
        public void Open(string whereCondition)
        {
            IsLoaded = true;
        }

        /// <summary>
        /// A wrap around controls allows a SetForm in the Controller code to avoid checking the type of form class
        /// </summary>
        /// <param name="name">The underlying control's name.</param>
        public object Controls(string name)
        {
            // A name is looked up once and cached, including a null result for a missing control.
            // Later calls return that cached null even if the control appears.
            if (!_surfaceControls.ContainsKey(name))
            {
                object detailControl = null;
                
                // The type name is compared as a string, so only the interop FormClass and
                // ReportClass types match, and any other surface object leaves the cached entry
                // null.
                if (formClassTypeName == _surfaceObject.GetType().ToString())
                {
                    if (FindControl(name)){ detailControl = Form.Controls[name]; }
                }

                if (reportClassTypeName == _surfaceObject.GetType().ToString())
                {
                    if (FindControl(name)) { detailControl = Report.Controls[name]; }
                }

                // Add runs only after the ContainsKey check, so a duplicate name never reaches it.
                _surfaceControls.Add(name, detailControl);
            }

            return _surfaceControls[name];
        }

        /// <summary>
        /// Anything that is not a FormClass is treated as a report, so a surface object of another
        /// type fails at the Report cast.
        /// </summary>
        public bool FindControl(string name)
        {
            bool found = false;

            if (formClassTypeName == _surfaceObject.GetType().ToString())
            {
                foreach (Control c in Form.Controls)
                {
                    if (c.Name == name)
                    {
                        found = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (Control c in Report.Controls)
                {
                    if (c.Name == name)
                    {
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// Passes the Delete key and Ctrl+C, Ctrl+V and Ctrl+X from the Access surface
        /// to the active rich text box of the rich text editor.
        /// </summary>
        protected void _form_KeyDown(ref short KeyCode, ref short Shift)
        {
            // The editor and the task pane may not exist yet, and then the keystroke passes to
            // Access unchanged.
            if (ThisDatabase.Addin.RichTextEditor != null)
            {
                if (ThisDatabase.Addin.TaskPaneControl != null && ThisDatabase.Addin.RichTextEditor.ActiveTextBoxBaseControl != null)
                {
                    System.Windows.Controls.Primitives.TextBoxBase text = (System.Windows.Controls.Primitives.TextBoxBase)ThisDatabase.Addin.RichTextEditor.ActiveTextBoxBaseControl;

                    // Focus the rich text box so the Copy, Paste, or Cut command targets the correct control.
                    text.Focus();

                    if (KeyCode == (short)System.Windows.Forms.Keys.Delete && Shift == 0)
                    {
                        // A synthetic WPF KeyDown for Delete is raised through the input manager,
                        // so the rich text box handles it as if it had been typed.
                        System.Windows.Input.KeyEventArgs keyDownEventArgs = new System.Windows.Input.KeyEventArgs(System.Windows.Input.Keyboard.PrimaryDevice, System.Windows.Input.Keyboard.PrimaryDevice.ActiveSource, 0, System.Windows.Input.Key.Delete);
                        keyDownEventArgs.RoutedEvent = System.Windows.UIElement.KeyDownEvent;
                        System.Windows.Input.InputManager.Current.ProcessInput(keyDownEventArgs);
                        // Zeroing the by-ref KeyCode stops Access from acting on the key as well.
                        KeyCode = 0; }
                                        
                    // Shift 2 is the Ctrl modifier, for ctrl+*
                    if (Shift == 2)
                    {
                        // Each key handled is zeroed so Access ignores it.
                        switch (KeyCode)
                        {
                            case (short)System.Windows.Forms.Keys.C:
                                text.Copy();
                                KeyCode = 0;
                                break;
                            case (short)System.Windows.Forms.Keys.V:
                                text.Paste();
                                KeyCode = 0;
                                break;
                            case (short)System.Windows.Forms.Keys.X:
                                text.Cut();
                                KeyCode = 0;
                                break;
                            case (short)System.Windows.Forms.Keys.W:
                    	    break;
                        }

                    }

                }
            }
        }

		/// <summary>
		/// Call this routine when control passes from this Form
		/// </summary>
		protected void This_Unload(out short Cancel)
		{

            // onUnloading is raised while the controls and surface object are still live, so
            // handlers can still read them.
            if (onUnloading != null) onUnloading(this, null);

            IsLoaded = false;

            foreach (object c in _surfaceControls.Values)
            {
                // Every cached control, including null entries for missing names, is released
                // before the cache is cleared. This ensures no stale COM reference survives a
                // reopen.
                ThisDatabase.ReleaseComObject(c);
            }
            _surfaceControls.Clear();

            // Not strictly required, but release it.
            ThisDatabase.ReleaseComObject(_surfaceObject);
            _surfaceObject = null;

            // onUnloaded runs after all references are released, so handlers must not touch
            // controls.
            if (onUnloaded != null) onUnloaded(this, null);

			// Zero lets the unload go ahead.
			Cancel = 0;
		}

        public event EventHandler<EventArgs> onUnloading;
        public event EventHandler<EventArgs> onUnloaded;

	}

}
