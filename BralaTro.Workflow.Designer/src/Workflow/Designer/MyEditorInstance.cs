/*
 * Implements the workflow designer's expression editor instance on top of a WPF user control. The
 * control's events are re-raised as the interface's events with this instance as sender. Text is
 * read from and written to the control's document, and clipboard and undo calls go straight to its
 * text box. Every IntelliSense member returns false. The designer sets ExpressionPath,
 * OwnerActivity and ExpressionModelItem, which the menu handler reads as the builder's inputs.
 */
using System;
using System.Activities.Presentation.Model;
using System.Activities.Presentation.View;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BralaTro.ExpressionBuilder;
using BralaTro.ExpressionBuilder.Interfaces;
using BralaTro.ExpressionBuilder.Model;
using BralaTro.ExtensionMethods;

namespace BralaTro.Workflow.Designer
{
    /// <summary>
    /// An expression editor: ExpressionEditorUserControl with the expression text. Its Expression
    /// menu runs the builder that the expression map (Settings.ExpressionEditor) names for
    /// ExpressionPath, with that entry's converter and items provider, composed from the
    /// extensions in Settings.ExtensionsPath; what the builder hands back becomes the text.
    /// </summary>
    public class MyEditorInstance : IExpressionEditorInstance
    {
        private readonly ExpressionEditorUserControl _control = new ExpressionEditorUserControl();
        private readonly List<ModelItem> _variables;

        public MyEditorInstance(List<ModelItem> variables, string text)
        {
            // A null variable list becomes an empty one, so the VariableNames projection in the
            // menu handler never meets null.
            _variables = variables ?? new List<ModelItem>();
            Text = text;
            // The handlers re-raise with this instance as sender and empty args, so the designer's
            // subscribers see the editor, not the control.
            _control.TextChanged += (sender, e) => { if (TextChanged != null) TextChanged(this, EventArgs.Empty); };
            _control.UnloadHost += (sender, e) => Close();
            _control.IsKeyboardFocusWithinChanged += (sender, e) =>
            {
                // A single focus-within change picks the event to raise: true raises
                // GotAggregateFocus, false raises LostAggregateFocus.
                EventHandler handler = (bool)e.NewValue ? GotAggregateFocus : LostAggregateFocus;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            };
            _control.expressionMenu.Click += expressionMenu_Click;
        }

        public event EventHandler TextChanged;
        public event EventHandler LostAggregateFocus;
        public event EventHandler GotAggregateFocus;
        public event EventHandler Closing;

        public string ExpressionPath { get; set; }
        public ModelItem OwnerActivity { get; set; }
        public ModelItem ExpressionModelItem { get; set; }

        public Control HostControl { get { return _control; } }
        public bool HasAggregateFocus { get { return _control.IsKeyboardFocusWithin; } }
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }
        public int MinLines { get; set; }
        public int MaxLines { get; set; }
        public bool AcceptsReturn { get; set; }
        public bool AcceptsTab { get; set; }

        public string Text
        {
            // Trailing carriage returns and line feeds are removed, so line breaks at the end
            // never reach the committed expression; setting null stores an empty string.
            get { return _control.expressionText.DocumentText().TrimEnd('\r', '\n'); }
            set { _control.expressionText.DocumentText(value ?? string.Empty); }
        }

        public string GetCommittedText()
        {
            // The committed text is just the current text; nothing is held back as pending.
            return Text;
        }

        public void Close()
        {
            if (Closing != null)
                Closing(this, EventArgs.Empty);
        }

        public void Focus() { _control.expressionText.Focus(); }
        /// <summary>
        /// Collapses the selection to an empty range at the caret.
        /// </summary>
        public void ClearSelection() { _control.expressionText.Selection.Select(_control.expressionText.CaretPosition, _control.expressionText.CaretPosition); }
        public bool Cut() { _control.expressionText.Cut(); return true; }
        public bool Copy() { _control.expressionText.Copy(); return true; }
        public bool Paste() { _control.expressionText.Paste(); return true; }
        public bool Undo() { return _control.expressionText.Undo(); }
        public bool Redo() { return _control.expressionText.Redo(); }
        public bool CanCut() { return true; }
        public bool CanCopy() { return true; }
        public bool CanPaste() { return true; }
        public bool CanUndo() { return _control.expressionText.CanUndo; }
        public bool CanRedo() { return _control.expressionText.CanRedo; }
        public bool CompleteWord() { return false; }
        public bool GlobalIntellisense() { return false; }
        public bool ParameterInfo() { return false; }
        public bool QuickInfo() { return false; }
        public bool IncreaseFilterLevel() { return false; }
        public bool DecreaseFilterLevel() { return false; }
        public bool CanCompleteWord() { return false; }
        public bool CanGlobalIntellisense() { return false; }
        public bool CanParameterInfo() { return false; }
        public bool CanQuickInfo() { return false; }
        public bool CanIncreaseFilterLevel() { return false; }
        public bool CanDecreaseFilterLevel() { return false; }

        /// <summary>
        /// Runs the builder of the map entry for ExpressionPath; a click on an item the builder
        /// put into the menu reaches here too and is left to the builder.
        /// </summary>
        private void expressionMenu_Click(object sender, RoutedEventArgs e)
        {
            ExpressionMapping mapping;
            // The map is parsed anew from the settings on each click; a null ExpressionPath, or
            // one that is not in the map, ends the handler here.
            if (e.OriginalSource != _control.expressionMenu || ExpressionPath == null ||
                !ExpressionMappings.Fill(Properties.Settings.Default.ExpressionEditor).TryGetValue(ExpressionPath, out mapping))
                return;

            // A new composition container over the extensions folder is built on every click, and
            // its exports are listed together with their metadata.
            var extensions = new CompositionContainer(new DirectoryCatalog(Properties.Settings.Default.ExtensionsPath))
                .GetExports<IExpressionExtension, IExpressionBuilderMetadata>().ToList();
            // An empty name gives null, so a mapping may leave the converter or items provider
            // unset; a name with no matching export makes First throw.
            Func<string, object> extension = name => string.IsNullOrEmpty(name) ? null : extensions.First(x => x.Metadata.Name == name).Value;

            var builder = (IExpressionBuilder)extension(mapping.BuilderTypeName);
            builder.Converter = (IExpressionTypeConverter)extension(mapping.ConverterTypeName);
            builder.ItemsProvider = (IExpressionItemsProvider)extension(mapping.ItemsProviderTypeName);
            builder.ItemsControl = _control.expressionMenu;
            // A null result leaves the text unchanged; any other value becomes the text through
            // ToString.
            builder.OnUpdated = value => { if (value != null) Text = value.ToString(); };

            // The menu is emptied first so that items from an earlier run don't stay next to the
            // new ones.
            _control.expressionMenu.Items.Clear();
            // The inputs are passed by name. VariableNames holds each variable's Name property,
            // with null for any variable lacking a string name, and ConnectionStringBuilder starts
            // empty.
            builder.Run(new List<ListItem>
            {
                new ListItem("OwnerActivity", OwnerActivity),
                new ListItem("Path", ExpressionPath),
                new ListItem("ModelItem", ExpressionModelItem),
                new ListItem("VariableNames", _variables.Select(v => v.Properties["Name"].ComputedValue as string).ToList()),
                new ListItem("ConnectionStringBuilder", new SqlConnectionStringBuilder())
            });
        }
    }
}
