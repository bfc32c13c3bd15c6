/*
 * Hosts a Workflow Foundation designer with a custom toolbox and error list, and writes the
 * workflow back to its file on each model change. The constructor registers the built-in activity
 * designers, builds the toolbox, creates the error service and then the designer, in that order,
 * because InitializeDesigner publishes the error service. Only after a successful Load does a
 * model change trigger a flush and save. Focus and selection events on activity designers pass the
 * focused expression's path, owner and model item to the expression editor service instance.
 * Selecting a Flowchart adds its flow-only tools to the toolbox.
 */
using System;
using System.Collections.Generic;
using System.Activities.Presentation;
using System.Activities.Presentation.Toolbox;
using BralaTro.Activities;
using BralaTro.Activities.OfficeXml;
using BralaTro.Activities.SharePointCSOM;
using BralaTro.ExtensionMethods;
using System.Activities.Statements; // Assign, Flowchart
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using System.Activities.Core.Presentation;
using System.Activities.Presentation.Validation;
using BralaTro.Activities.ViewPublishers;
using System.Activities.Presentation.View;
using System.Activities.Presentation.Model;

namespace BralaTro.Workflow.Designer
{
    /// <summary>
    /// Interaction logic for WorkflowDesignerControl.xaml
    /// </summary>
    public partial class WorkflowDesignerControl : UserControl, IPartImportsSatisfiedNotification
    {
        public ListBox listBox;
        /// <summary>
        /// Activity types already placed in a standard category; CreateToolboxCategory skips any
        /// type listed here, so a type appears in at most one standard category.
        /// </summary>
        HashSet<Type> loadedToolboxActivities = new HashSet<Type>();
        Dictionary<string, ToolboxCategory> referencedCategories = new Dictionary<string, ToolboxCategory>();
        /// <summary>
        /// The FlowDecision and FlowSwitch&lt;&gt; tools of the Flowchart category, kept so
        /// OnItemSelected can remove them from that category and restore them as the selection
        /// changes.
        /// </summary>
        List<ToolboxItemWrapper> flowchartActivities = new List<ToolboxItemWrapper>();
        /// <summary>
        /// Published as the designer's expression editor service; its instance field, when not
        /// null, receives the focused expression's details.
        /// </summary>
        MyEditorService expressionEditorService;
        private WorkflowDesigner wd;
        private ToolboxControl toolboxControl;
        private ValidationErrorService errorService;
        /// <summary>
        /// Set by CreateToolbox to the category named Flowchart; if that category is missing it
        /// stays null, which turns off the tool switching in OnItemSelected.
        /// </summary>
        ToolboxCategory flowchartCategory;
        /// <summary>
        /// Set only by a successful Load; while it is null, wd_ModelChanged returns at once and
        /// model changes are not saved.
        /// </summary>
        DesignerView dView;

        /// <summary>
        /// Path of the loaded workflow file and the target of every save; empty when nothing has
        /// loaded.
        /// </summary>
        string _currentWorkflowPath = string.Empty;

        public WorkflowDesignerControl()
        {
            this.InitializeComponent();

            // Registers the built-in activity designers before any designer is created, so
            // activities such as Sequence or Flowchart show their standard designers.
            DesignerMetadata designerMetadata = new DesignerMetadata();
            designerMetadata.Register();
            toolboxControl = CreateToolbox();
            toolboxArea.Child = toolboxControl;
            // Must exist before InitializeDesigner runs, because that method publishes it to the
            // designer context.
            errorService = new ValidationErrorService(messageListBox);

            InitializeDesigner();
        }

        /// <summary>
        /// Loads the workflow at path into the single designer made by the constructor and returns
        /// that designer; a load exception reaches the caller after the path is cleared.
        /// </summary>
        public WorkflowDesigner Load(string path)
        {

            // Set before loading, and cleared again when loading fails, so no edit is saved over a
            // file that did not load.
            _currentWorkflowPath = path;

            try
            {
                wd.Load(_currentWorkflowPath);

                // The focus handler is attached only after a successful load; if loading throws,
                // dView stays unset and model changes are not saved.
                dView = wd.Context.Services.GetService<DesignerView>();
                dView.GotFocus += new RoutedEventHandler(dView_GotFocus);

            }
            catch (Exception )
            {
                _currentWorkflowPath = string.Empty;
                throw;
            }

            return wd;
        }

        /// <summary>
        /// Creates the designer, puts its view in the designer area, publishes the expression
        /// editor and validation error services on its context, then subscribes to selection
        /// changes, all before any Load.
        /// </summary>
        void InitializeDesigner()
        {
            wd = new WorkflowDesigner();
            wd.ModelChanged += new EventHandler(wd_ModelChanged);
            designerArea.Child = wd.View;

            expressionEditorService = new MyEditorService();

            wd.Context.Services.Publish<IExpressionEditorService>(expressionEditorService);
            // pass errors on to the error list box
            wd.Context.Services.Publish<IValidationErrorService>(errorService); 

            // OnItemSelected runs on each change of the Selection context item, which is how newly
            // selected activity designers get their focus handler.
            wd.Context.Items.Subscribe<Selection>(new System.Activities.Presentation.SubscribeContextCallback<Selection>(OnItemSelected));

        }

        /// <summary>
        /// Saves the whole workflow XAML on every model change; Flush writes pending model edits
        /// into wd.Text before that text goes to _currentWorkflowPath.
        /// </summary>
        void wd_ModelChanged(object sender, EventArgs e)
        {
            if (dView == null)
                return;
            // with flush the property grid will lose focus when expressions are created using a visual form
            wd.Flush();
            // A failed write is shown in a message box by SaveXamlFile and does not stop editing.
            SaveXamlFile(_currentWorkflowPath, wd.Text);
            dView.UpdateLayout(); //forces render of activities. Like F5
        }

        /// <summary>
        /// When the designer view gets focus with a focused element, attaches ad_GotFocus to the
        /// view of the current primary selection. A null primary selection or a view that is not an
        /// ActivityDesigner throws, and the empty catch skips it.
        /// </summary>
        void dView_GotFocus(object sender, RoutedEventArgs e)
        {
            DesignerView view = (DesignerView)sender;
            if (view.FocusedViewElement != null)
            {
                Selection selection = this.wd.Context.Items.GetValue<Selection>();
                if (selection != null)
                {
                    try
                    {
                        ActivityDesigner ad = (ActivityDesigner)selection.PrimarySelection.View;
                        ad.GotFocus += new RoutedEventHandler(ad_GotFocus);
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// GotFocus bubbles, so this runs when the activity designer or any control inside it takes
        /// focus; OriginalSource is the control that actually took focus.
        /// </summary>
        void ad_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor; // brush may not paint on time

                // When focus landed in an expression text box, the editor gets that box's binding
                // path, its owning activity and the model item of its current expression, or null
                // when the box has no expression yet.
                ExpressionTextBox expressionTextBox = e.OriginalSource as ExpressionTextBox;
                if (expressionTextBox != null)
                {
                    ModelItem mi = null;
                    if (expressionTextBox.Expression != null)
                        mi = expressionTextBox.Expression.Source.Value;

                    this.SetInstanceExpression(expressionTextBox.ExpressionPath(), expressionTextBox.OwnerActivity, mi);
                }

                // Most Activities
                ActivityDesigner ad = sender as ActivityDesigner;
                if (ad != null)
                {
                    // Assign is not well suited for drop down completion using an ExpressionEditor as 
                    // the user must type a complete Expression, its Value starts as null regardless if
                    // rediting the Expressions. Its Assign To is a VariableReference tree.

                    if (ad.ModelItem.ItemType == typeof(Assign))
                    {
                        // Uses the fixed key "Assign", the same path as the Assign entry in the
                        // ExpressionEditor setting, with the Assign item as both owner and
                        // expression item. Since this runs after the text box branch, for an
                        // Assign it overwrites what that branch set.
                        this.SetInstanceExpression("Assign", ad.ModelItem, ad.ModelItem);
                    }
                }
            }
            finally { System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default; }
        }


        /// <summary>
        /// Copies the three values onto the editor service's current instance; when no instance
        /// exists, the values are dropped, not kept for later.
        /// </summary>
        private void SetInstanceExpression (string path, ModelItem ownerActivity, ModelItem expressionModelItem )
        {
            if( this.expressionEditorService.instance != null)
            {
                this.expressionEditorService.instance.ExpressionPath = path;
                this.expressionEditorService.instance.OwnerActivity = ownerActivity;
                this.expressionEditorService.instance.ExpressionModelItem = expressionModelItem;
            }
        }
      

        /// <summary>
        /// Attaches ad_GotFocus to the selected activity's designer, then shows FlowDecision and
        /// FlowSwitch&lt;&gt; in the Flowchart category only while a Flowchart is selected.
        /// </summary>
        void OnItemSelected(Selection item)
        {
            ModelItem mi = item.PrimarySelection;
            try
            {
                // A null selection or a view that is not an ActivityDesigner throws here and is
                // ignored; the null check below guards the toolbox switching.
                ActivityDesigner ad = (ActivityDesigner)mi.View;
                ad.GotFocus += new RoutedEventHandler(ad_GotFocus);
            }
            catch { }

            if (mi != null)
            {

                // Switching runs only when the designer has a context menu; without one, the flow
                // tools stay as they are.
                if (flowchartCategory != null && wd.ContextMenu != null)
                {
                    if (mi.ItemType == typeof(Flowchart))
                    {
                        foreach (ToolboxItemWrapper flowchartItem in flowchartActivities)
                        {
                            // The Contains check stops a tool from being added twice when a
                            // Flowchart is selected again.
                            if (!flowchartCategory.Tools.Contains(flowchartItem))
                            {
                                flowchartCategory.Tools.Add(flowchartItem);
                            }
                        }
                    }
                    else
                    {
                        foreach (ToolboxItemWrapper flowchartItem in flowchartActivities)
                        {
                            // Removing a tool that is already gone just returns false, so repeated
                            // non-Flowchart selections change nothing.
                            flowchartCategory.Tools.Remove(flowchartItem);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Builds one toolbox category per dictionary entry, records the Flowchart category and its
        /// FlowDecision and FlowSwitch&lt;&gt; tools for later switching, and returns the control
        /// for the constructor to place.
        /// </summary>
        ToolboxControl CreateToolbox()
        {
            Dictionary<string, List<Type>> categories = new Dictionary<string, List<Type>>();
            categories.Add("Essential", new List<Type>() { typeof(Sequence), 
                                                           typeof(If), 
                                                           typeof(Assign),
                                                           typeof(While),
                                                           typeof(DoWhile)});
            categories.Add("Microsoft SharePoint 2010", new List<Type>() { 
                                                           typeof(SharePointPermissions),
                                                           typeof(SharePointAddItem),
                                                           typeof(SharePointItems),
                                                           typeof(CamlWhere)});
            categories.Add("Open XML (ServerContext)", new List<Type>() { 
                                                           typeof(DocumentParts),
                                                           typeof(RangePartActivity),
                                                           typeof(ContentControlPartActivity)});
            categories.Add("View Publishers", new List<Type>() { 
                                                           typeof(FormattingActivity)});

            categories.Add("Forms", new List<Type>() { 
                                                           typeof(LoginFormActivity)});

            categories.Add("Flowchart", new List<Type>() { typeof(Flowchart), 
                                                           typeof(FlowDecision), 
                                                           typeof(FlowSwitch<>)});


            ToolboxControl tools = new ToolboxControl();
            ToolboxCategory category;
            foreach (KeyValuePair<string, List<Type>> categoryItem in categories)
            {
                category = CreateToolboxCategory(categoryItem.Key, categoryItem.Value, true);
                tools.Categories.Add(category);
                // Matched by name, so renaming the "Flowchart" key above would leave
                // flowchartCategory null and turn off the switching.
                if (category.CategoryName == "Flowchart")
                {
                    flowchartCategory = category;
                    foreach (ToolboxItemWrapper toolboxItem in category.Tools)
                    {
                        if (toolboxItem.Type == typeof(FlowDecision) ||
                            toolboxItem.Type == typeof(FlowSwitch<>))
                        {
                            flowchartActivities.Add(toolboxItem);
                        }
                    }
                }
            }

            return tools;
        }

        /// <summary>
        /// Creates a category with one tool per type not yet loaded, naming each tool after its
        /// type and taking its icon from the ToolboxImagesPath folder.
        /// </summary>
        ToolboxCategory CreateToolboxCategory(string categoryName, List<Type> activities, bool isStandard)
        {
            ToolboxCategory category = new ToolboxCategory(categoryName);
            string activityName = "";
            foreach (Type t in activities)
            {
                if (loadedToolboxActivities.Contains(t) == false)
                {
                    // Generic type names carry a backtick and arity: FlowSwitch`1 splits into
                    // FlowSwitch and 1, giving the display name FlowSwitch<>, while a plain name
                    // such as Assign stays as it is.
                    string[] genericSplit = t.Name.Split('`');
                    if (genericSplit.Length == 1)
                    {
                        activityName = t.Name;
                    }
                    else
                    {
                        activityName = string.Format("{0}<>", genericSplit[0]);
                    }

                    // Plain concatenation, so the setting must end with a path separator; for
                    // Assign the icon is Assign.png in that folder.
                    string iconPath = BralaTro.Workflow.Designer.Properties.Settings.Default.ToolboxImagesPath +
                        activityName + ".png";

                    ToolboxItemWrapper tool = new ToolboxItemWrapper(
                        t.FullName,
                        t.Assembly.FullName,
                        iconPath,
                        activityName
                    );
                    category.Add(tool);
                    // Only standard categories mark their types as loaded; every call in this
                    // class passes true.
                    if (isStandard)
                    {
                        loadedToolboxActivities.Add(t);
                    }
                }
            }
            return category;
        }

        /// <summary>
        /// Creates or overwrites the file at path with the markup. StreamWriter writes UTF-8
        /// without a byte order mark. Any failure, an empty path included, is shown in a message
        /// box titled with the path and is not thrown.
        /// </summary>
        public void SaveXamlFile(String path, string markup)
        {
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Create))
                {
                    using (StreamWriter sw = new StreamWriter(fs))
                    {
                        sw.Write(markup);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, path);
            }
        }

        /// <summary>
        /// Required by IPartImportsSatisfiedNotification and does nothing here.
        /// </summary>
        public void OnImportsSatisfied()
        {
        }
    }
}
