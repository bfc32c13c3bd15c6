// Stand-in for Microsoft Access (Microsoft.Office.Interop.Access), which can't be had here: forms
// and reports, each shown in a window with its controls one under another, and their events. As in
// Access, an event reaches its handlers only while its On... property is "[Event Procedure]".
// Type, DoubleClick, Press and PressKey are what a person does; the host calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Access
{
    public delegate void AfterUpdateEventHandler();
    public delegate void KeyDownEventHandler(ref short KeyCode, ref short Shift);
    public delegate void UnloadEventHandler(out short Cancel);
    public delegate void DblClickEventHandler(out short Cancel);
    public delegate void ClickEventHandler();

    /// <summary>
    /// What forms and reports share: a window, controls, a filter, Unload and KeyDown.
    /// </summary>
    public abstract class ObjectWindow
    {
        internal const string EventProcedure = "[Event Procedure]";
        internal readonly Application Application;
        internal readonly System.Windows.Forms.Form Window;
        private bool _closing;

        internal ObjectWindow(Application application, string name)
        {
            Application = application;
            Name = name;
            Controls = new Controls(application.Query("SELECT Name, ControlType, Value FROM MSysControls WHERE Object = @0 ORDER BY rowid", name)
                .Select(r => Control.Create(this, (string)r[0], (string)r[1], r[2] as string)).ToList());
            var panel = new System.Windows.Forms.FlowLayoutPanel { FlowDirection = System.Windows.Forms.FlowDirection.TopDown, Dock = System.Windows.Forms.DockStyle.Fill };
            foreach (Control control in Controls)
                panel.Controls.Add(control.View);
            Window = new System.Windows.Forms.Form { Text = name };
            Window.Controls.Add(panel);
            Window.FormClosing += (sender, e) => e.Cancel = !_closing && !Close();
        }

        public string Name { get; private set; }
        public Controls Controls { get; private set; }
        public string Filter { get; set; }
        public string OnUnload { get; set; }
        public string OnKeyDown { get; set; }
        public event UnloadEventHandler Unload;
        public event KeyDownEventHandler KeyDown;

        /// <summary>
        /// A person presses a key on the form; gives the key code that Access then acts on, 0 when
        /// a handler took the key. Shift: 1 Shift, 2 Ctrl, 4 Alt.
        /// </summary>
        public short PressKey(short keyCode, short shift)
        {
            // Every key reaches the form's KeyDown here, while Access gives a form whose control
            // has the focus its keys only when KeyPreview is Yes.
            if (OnKeyDown == EventProcedure && KeyDown != null)
                KeyDown(ref keyCode, ref shift);
            return keyCode;
        }

        internal void Show()
        {
            Window.Show();
            Window.Activate();
        }

        internal bool Close()
        {
            short cancel = 0;
            if (OnUnload == EventProcedure && Unload != null)
                Unload(out cancel);
            if (cancel != 0)
                return false;
            Application.OpenObjects.Remove(this);
            _closing = true;
            Window.Close();
            return true;
        }
    }

    public abstract class Form : ObjectWindow
    {
        internal Form(Application application, string name)
            : base(application, name)
        {
        }

        public object Recordset { get; set; }
        public string OnAfterUpdate { get; set; }
        public event AfterUpdateEventHandler AfterUpdate;
        /// <summary>
        /// Pixels here; Access gives WindowLeft and WindowTop in twips.
        /// </summary>
        public int WindowLeft { get { return Window.Left; } }
        public int WindowTop { get { return Window.Top; } }

        public void SetFocus()
        {
            Application.Ui(() => { Window.Activate(); return 0; });
        }

        /// <summary>
        /// Width and Height are ignored and Left and Top are taken as pixels, while Access measures
        /// all four in twips and resizes the window too.
        /// </summary>
        public void Move(object Left, object Top, object Width, object Height)
        {
            Application.Ui(() => { Window.Location = new System.Drawing.Point(Convert.ToInt32(Left), Convert.ToInt32(Top)); return 0; });
        }

        internal void RaiseAfterUpdate()
        {
            if (OnAfterUpdate == EventProcedure && AfterUpdate != null)
                AfterUpdate();
        }
    }

    public sealed class FormClass : Form
    {
        internal FormClass(Application application, string name)
            : base(application, name)
        {
        }
    }

    public abstract class Report : ObjectWindow
    {
        internal Report(Application application, string name, bool hasModule)
            : base(application, name)
        {
            HasModule = hasModule;
        }

        public bool HasModule { get; private set; }
    }

    public sealed class ReportClass : Report
    {
        internal ReportClass(Application application, string name, bool hasModule)
            : base(application, name, hasModule)
        {
        }
    }

    public class Controls : IEnumerable
    {
        private readonly List<Control> _controls;

        internal Controls(List<Control> controls)
        {
            _controls = controls;
        }

        public Control this[object Item]
        {
            get
            {
                // Only a name finds a control here; Access also takes an ordinal index, which here
                // fails the string cast.
                Control control = _controls.FirstOrDefault(c => c.Name == (string)Item);
                if (control == null)
                    throw new ArgumentException(string.Format("Access can't find the field '{0}' referred to in your expression.", Item));
                return control;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _controls.GetEnumerator();
        }
    }

    public class Control
    {
        internal readonly ObjectWindow Parent;
        internal readonly System.Windows.Forms.Control View;

        internal Control(ObjectWindow parent, string name, System.Windows.Forms.Control view)
        {
            Parent = parent;
            Name = name;
            View = view;
            View.Name = name;
        }

        public string Name { get; private set; }

        internal static Control Create(ObjectWindow parent, string name, string type, string value)
        {
            switch (type)
            {
                case "TextBox": return new TextBox(parent, name, value, new System.Windows.Forms.TextBox { Width = 240 });
                case "ComboBox": return new ComboBox(parent, name, value);
                case "Label": return new Label(parent, name, value);
                case "CommandButton": return new CommandButton(parent, name, value);
                case "WebBrowser": return new WebBrowserControl(parent, name, value);
                default: throw new NotSupportedException(type);
            }
        }

        internal void Show(object value)
        {
            Parent.Application.Ui(() => { View.Text = Convert.ToString(value); return 0; });
        }
    }

    public class TextBox : Control
    {
        private object _value;

        internal TextBox(ObjectWindow parent, string name, string value, System.Windows.Forms.Control view)
            : base(parent, name, view)
        {
            Value = value;
            View.Validated += (sender, e) => { if (View.Text != Convert.ToString(_value)) Type(View.Text); };
            View.DoubleClick += (sender, e) => DoubleClick();
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; Show(value); }
        }

        /// <summary>
        /// Red + green * 256 + blue * 65536, as Access keeps colours.
        /// </summary>
        public int BorderColor { get; set; }

        public string OnDblClick { get; set; }
        public event DblClickEventHandler DblClick;

        /// <summary>
        /// A person types text into the box and leaves it: the form's AfterUpdate follows.
        /// </summary>
        public void Type(string text)
        {
            // The form's AfterUpdate follows every edit of a box here, while Access raises it once
            // the changed record is saved; the box's own BeforeUpdate and AfterUpdate are never
            // raised.
            Value = text;
            ((Form)Parent).RaiseAfterUpdate();
        }

        public void DoubleClick()
        {
            // Nothing reads the Cancel a handler sets here; in Access, setting it cancels the
            // DblClick event.
            short cancel;
            if (OnDblClick == ObjectWindow.EventProcedure && DblClick != null)
                DblClick(out cancel);
        }
    }

    public class ComboBox : TextBox
    {
        internal ComboBox(ObjectWindow parent, string name, string value)
            : base(parent, name, value, new System.Windows.Forms.ComboBox { Width = 240 })
        {
        }
    }

    public class Label : Control
    {
        private string _caption;

        internal Label(ObjectWindow parent, string name, string caption)
            : base(parent, name, new System.Windows.Forms.Label { AutoSize = true })
        {
            Caption = caption;
        }

        public string Caption
        {
            get { return _caption; }
            set { _caption = value; Show(value); }
        }
    }

    public class CommandButton : Control
    {
        internal CommandButton(ObjectWindow parent, string name, string caption)
            : base(parent, name, new System.Windows.Forms.Button { Text = caption, AutoSize = true })
        {
            View.Click += (sender, e) => Press();
        }

        public string OnClick { get; set; }
        public event ClickEventHandler Click;

        /// <summary>
        /// A person clicks the button.
        /// </summary>
        public void Press()
        {
            if (OnClick == ObjectWindow.EventProcedure && Click != null)
                Click();
        }
    }

    public class WebBrowserControl : Control
    {
        private object _object;

        internal WebBrowserControl(ObjectWindow parent, string name, string controlSource)
            : base(parent, name, new System.Windows.Forms.Label { Text = "Web page: " + controlSource, AutoSize = true })
        {
            ControlSource = controlSource;
        }

        /// <summary>
        /// The page, a path beside the database.
        /// </summary>
        public string ControlSource { get; private set; }

        /// <summary>
        /// The browser that shows the page, made by the host.
        /// </summary>
        public object Object
        {
            get
            {
                if (_object == null)
                    _object = Parent.Application.CreateWebBrowser(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Parent.Application.CurrentProject.FullName)), ControlSource));
                return _object;
            }
        }

        public void SetFocus()
        {
            Parent.Application.Ui(() => { View.Focus(); return 0; });
        }
    }
}
