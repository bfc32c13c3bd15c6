// Stand-in for the Microsoft Access program, which can't be had here. It does Access's part for a
// COM add-in and no more: creates the add-in by its ProgId, calls OnConnection,
// CTPFactoryAvailable and OnStartupComplete, shows the ribbon from GetCustomUI with the images from
// its loadImage callback, and calls its onAction callbacks by name as clicks would. A person's
// doings come as commands, one a line, from standard input (see Execute and the README); at the
// end of the input the host shuts the add-in down.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Access = Microsoft.Office.Interop.Access;

namespace AccessHost
{
    public sealed class AccessHost
    {
        private static readonly XNamespace CustomUI = "http://schemas.microsoft.com/office/2009/07/customui";
        private readonly Form _window = new Form { Text = "Microsoft Access", Width = 900, Height = 140 };
        private readonly ToolStrip _ribbon = new ToolStrip { ImageScalingSize = new Size(32, 32) };
        private object _addIn;
        private XElement _customUI;

        private AccessHost()
        {
            _window.Controls.Add(_ribbon);
            _window.CreateControl();
            GC.KeepAlive(_window.Handle);
        }

        public Access.Application Application { get; private set; }

        /// <summary>
        /// Starts Access with the add-in on a thread of its own.
        /// </summary>
        public static AccessHost Start(string progId)
        {
            AccessHost host = null;
            Exception failure = null;
            var started = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                try
                {
                    host = new AccessHost();
                    host.Load(progId);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                started.Set();
                if (failure == null)
                    System.Windows.Forms.Application.Run(host._window);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            started.WaitOne();
            if (failure != null)
                throw failure;
            return host;
        }

        public static void Main(string[] args)
        {
            AccessHost host = Start(args.Length > 0 ? args[0] : "BralaTroAddin.Connect");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.StartsWith("wait "))
                    Thread.Sleep(int.Parse(line.Substring(5)));
                else if (line.Trim().Length > 0 && !line.StartsWith("#"))
                    host.Send(line).Wait(1000);
            }
            host.Send("quit").Wait();
        }

        /// <summary>
        /// Runs the command on Access's thread; the output is written to the console and given by
        /// the task when the command ends, which a dialog it opens delays until it closes.
        /// </summary>
        public Task<string> Send(string command)
        {
            var done = new TaskCompletionSource<string>();
            _window.BeginInvoke((Action)(() =>
            {
                string output;
                try
                {
                    output = Execute(command);
                }
                catch (Exception e)
                {
                    while (e is TargetInvocationException && e.InnerException != null)
                        e = e.InnerException;
                    output = string.Format("error: {0}: {1}", e.GetType().Name, e.Message);
                }
                Console.WriteLine("> {0}{1}{2}", command, Environment.NewLine, output);
                done.SetResult(output);
            }));
            return done.Task;
        }

        /// <summary>
        /// Creates the object of the class with this ProgId, among the assemblies the host knows,
        /// as COM creates it from the registry.
        /// </summary>
        public static object CreateObject(string progId)
        {
            foreach (AssemblyName name in typeof(AccessHost).Assembly.GetReferencedAssemblies())
            {
                Type[] types;
                try
                {
                    types = Assembly.Load(name).GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                Type type = types.FirstOrDefault(t => t.GetCustomAttributes(typeof(ProgIdAttribute), false).Cast<ProgIdAttribute>().Any(a => a.Value == progId));
                if (type != null)
                    return Activator.CreateInstance(type);
            }
            throw new COMException("Class not registered: " + progId);
        }

        private void Load(string progId)
        {
            Application = new Access.Application();
            Application.CreateWebBrowser = path => new WebBrowser(path);
            Application.Quitting += (sender, e) => _window.Close();

            _addIn = CreateObject(progId);
            Array custom = new object[0];
            ((Extensibility.IDTExtensibility2)_addIn).OnConnection(Application, Extensibility.ext_ConnectMode.ext_cm_Startup, new AddIn(), ref custom);
            var consumer = _addIn as ICustomTaskPaneConsumer;
            if (consumer != null)
                consumer.CTPFactoryAvailable(new TaskPaneFactory());
            ((Extensibility.IDTExtensibility2)_addIn).OnStartupComplete(ref custom);

            var ribbon = _addIn as IRibbonExtensibility;
            _customUI = ribbon == null ? new XElement(CustomUI + "customUI") : XElement.Parse(ribbon.GetCustomUI("Microsoft.Access.Database"));
            foreach (XElement control in _customUI.Descendants().Where(e => e.Attribute("onAction") != null))
            {
                ToolStripItem item;
                if (control.Name == CustomUI + "gallery")
                {
                    var gallery = new ToolStripDropDownButton();
                    foreach (XElement galleryItem in control.Elements(CustomUI + "item"))
                    {
                        string command = string.Format("gallery {0} {1}", (string)control.Attribute("id"), galleryItem.ElementsBeforeSelf().Count());
                        gallery.DropDownItems.Add((string)galleryItem.Attribute("label"), null, (sender, e) => Send(command));
                    }
                    item = gallery;
                }
                else
                {
                    string command = "ribbon " + (string)control.Attribute("id");
                    item = new ToolStripButton(null, null, (sender, e) => Send(command));
                }
                item.Text = (string)control.Attribute("label");
                item.TextImageRelation = TextImageRelation.ImageAboveText;
                if (control.Attribute("image") != null && _customUI.Attribute("loadImage") != null)
                    item.Image = (Image)Call((string)_customUI.Attribute("loadImage"), (string)control.Attribute("image"));
                _ribbon.Items.Add(item);
            }
        }

        private object Call(string callback, params object[] arguments)
        {
            MethodInfo method = _addIn.GetType().GetMethod(callback);
            if (method == null)
                throw new MissingMethodException(_addIn.GetType().FullName, callback);
            return method.Invoke(_addIn, arguments);
        }

        private XElement RibbonElement(string id)
        {
            return _customUI.Descendants().First(e => (string)e.Attribute("id") == id);
        }

        private Access.Control Control(string form, string control)
        {
            return Form(form).Controls[control];
        }

        private Access.ObjectWindow Form(string name)
        {
            return Application.OpenObjects.First(o => o.Name == name);
        }

        /// <summary>
        /// ribbon ID, gallery ID INDEX: a click on a ribbon button or gallery item.
        /// type FORM CONTROL TEXT, dblclick FORM CONTROL, click FORM CONTROL, key FORM CODE SHIFT,
        /// close FORM, print FORM: typing into a text box of an open form, double-clicking it,
        /// clicking a button, pressing a key, closing the form, and what the form shows.
        /// cell FORM CONTROL EVENT ROW COLUMN: the mouse (mouseover, mousedown, mouseup, mouseout,
        /// click) on a cell of the first table of the web page in a web browser control.
        /// windows, dismiss: what the other open windows (dialogs, task panes) show; closing the
        /// newest of them. quit: Access shuts down.
        /// </summary>
        public string Execute(string command)
        {
            string[] words = command.Trim().Split(' ');
            switch (words[0])
            {
                case "ribbon":
                    Call((string)RibbonElement(words[1]).Attribute("onAction"), new RibbonControl());
                    break;
                case "gallery":
                    XElement gallery = RibbonElement(words[1]);
                    int index = int.Parse(words[2]);
                    Call((string)gallery.Attribute("onAction"), new RibbonControl(), (string)gallery.Elements(CustomUI + "item").ElementAt(index).Attribute("id"), index);
                    break;
                case "type":
                    ((Access.TextBox)Control(words[1], words[2])).Type(string.Join(" ", words.Skip(3)));
                    break;
                case "dblclick":
                    ((Access.TextBox)Control(words[1], words[2])).DoubleClick();
                    break;
                case "click":
                    ((Access.CommandButton)Control(words[1], words[2])).Press();
                    break;
                case "key":
                    return "key code left: " + Form(words[1]).PressKey(short.Parse(words[2]), short.Parse(words[3]));
                case "cell":
                    var document = (HtmlDocument)((WebBrowser)((Access.WebBrowserControl)Control(words[1], words[2])).Object).Document;
                    document.Raise(words[3], document.Table.Items[int.Parse(words[4])].Items[int.Parse(words[5])], 0);
                    break;
                case "close":
                    Application.DoCmd.Close(Form(words[1]) is Access.Form ? Access.AcObjectType.acForm : Access.AcObjectType.acReport, words[1], Access.AcCloseSave.acSaveNo);
                    break;
                case "print":
                    return Print(Form(words[1]));
                case "windows":
                    return string.Join(Environment.NewLine, Windows().Select(Print));
                case "dismiss":
                    Windows().Last().Close();
                    break;
                case "quit":
                    Array custom = new object[0];
                    ((Extensibility.IDTExtensibility2)_addIn).OnBeginShutdown(ref custom);
                    try
                    {
                        ((Extensibility.IDTExtensibility2)_addIn).OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                    }
                    finally
                    {
                        _window.Close();
                    }
                    break;
                default:
                    throw new ArgumentException("No command " + words[0]);
            }
            return "ok";
        }

        /// <summary>
        /// The open windows but Access's own: its main window and those of its forms and reports,
        /// plain windows titled with their names.
        /// </summary>
        private IEnumerable<Form> Windows()
        {
            return System.Windows.Forms.Application.OpenForms.Cast<Form>()
                .Where(f => f != _window && f.Visible && !(f.GetType() == typeof(Form) && Application.OpenObjects.Any(o => o.Name == f.Text)))
                .ToList();
        }

        private static string Print(Access.ObjectWindow window)
        {
            var text = new StringBuilder(window.Name + (window.Filter != null ? " (filter: " + window.Filter + ")" : string.Empty));
            foreach (Access.Control control in window.Controls)
            {
                text.AppendLine().Append("  " + control.Name + ": ");
                if (control is Access.TextBox)
                    text.AppendFormat("{0} (border colour {1})", ((Access.TextBox)control).Value, ((Access.TextBox)control).BorderColor);
                else if (control is Access.Label)
                    text.Append(((Access.Label)control).Caption);
                else if (control is Access.WebBrowserControl)
                    foreach (Element row in ((HtmlDocument)((WebBrowser)((Access.WebBrowserControl)control).Object).Document).Table.Items)
                        text.AppendLine().Append("    | " + string.Join(" | ", row.Items.Select(c => c.innerText + " [" + c.style.background + "]")));
                else
                    text.Append("button");
            }
            return text.ToString();
        }

        /// <summary>
        /// A window's title and what its controls show; a message box's text.
        /// </summary>
        private static string Print(Form form)
        {
            var text = new StringBuilder(form.Text);
            FieldInfo messageText = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (messageText != null)
                text.AppendLine().Append("  " + messageText.GetValue(form));
            foreach (System.Windows.Forms.Control control in Descendants(form))
            {
                if (control is ListView)
                    foreach (ListViewItem item in ((ListView)control).Items)
                        text.AppendLine().Append("  " + string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
                else if (control is PropertyGrid && ((PropertyGrid)control).SelectedObject != null)
                    foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(((PropertyGrid)control).SelectedObject))
                        text.AppendLine().Append("  " + property.DisplayName + " = " + property.GetValue(((PropertyGrid)control).SelectedObject));
                else if (control is DataGridView)
                    foreach (DataGridViewRow row in ((DataGridView)control).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow))
                        text.AppendLine().Append("  " + string.Join(" | ", row.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue)));
                else if (control is TreeView || control is Label || control is TextBoxBase)
                    text.AppendLine().Append("  " + control.GetType().Name + " " + control.Name + ": " + control.Text);
            }
            return text.ToString();
        }

        /// <summary>
        /// The controls in the control, but those inside a property grid.
        /// </summary>
        private static IEnumerable<System.Windows.Forms.Control> Descendants(System.Windows.Forms.Control control)
        {
            return control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(c is PropertyGrid ? new System.Windows.Forms.Control[0] : Descendants(c)));
        }

        private sealed class AddIn : COMAddIn
        {
            public object Object { get; set; }
        }

        private sealed class RibbonControl : IRibbonControl
        {
        }
    }
}
