/*
 * A WPF user control that hosts a rich text box. Each time the context menu opens, it is rebuilt
 * from scratch with Cut, Copy and Paste. When the end of the selection sits on a spelling error,
 * the menu also gets the suggestions and Ignore All. The menu is then shifted so it stays inside
 * the box. Selection changes update the heading combo box and the bold button on
 * ThisDatabase.Addin.RichTextEditor.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Annotations;
using System.ComponentModel;
using System.Xml;


namespace BralaTroAddin
{
    /// <summary>
    /// This is RichTextWpf, which is an Xml supported WPF control for Office
    /// VSTO solutions
    /// </summary>
    public partial class RichTextWpfControl : System.Windows.Controls.UserControl
    {
        #region constructors

        public RichTextWpfControl()
        {
            InitializeComponent();

            try
            {
                // This lowers the default animation frame rate to 10 for every Timeline.
                // OverrideMetadata throws if the metadata for that type is already overridden, for
                // example when a second instance is built, and the empty catch ignores that.
                Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata() { DefaultValue = 10 });
            }
            catch (Exception)
            {
            }
        }

        #endregion constructors

        #region methods_public

        #region event_handlers

        #region richTextBox

        /// <summary>
        /// Create a Context Menu for the Rich Text Box
        /// that has the Copy, Paste, Cut Functionality
        /// and the spelling suggestions, developed in WPF
        /// </summary>

        private void richTextBox_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var richTextBox = sender as RichTextBox;
            // If the sender is not a RichTextBox, the event is left unhandled.
            if (richTextBox == null) return;

            var contextMenu = richTextBox.ContextMenu;
            contextMenu.Placement = PlacementMode.MousePoint;

            TextPointer pointer = richTextBox.Selection.End;
            // Looked up at the end of the selection. The result is null when there is no spelling
            // error there.
            SpellingError spellError = this.richTextBox.GetSpellingError(pointer);

            // Clearing first stops suggestions from an earlier opening from piling up.
            this.richTextBox.ContextMenu.Items.Clear();

            MenuItem item = new MenuItem();
            item.Header = "Cut";
            item.Command = ApplicationCommands.Cut;
            item.CommandTarget = this.richTextBox;
            this.richTextBox.ContextMenu.Items.Insert(0, item);

            item = new MenuItem();
            item.Header = "Copy";
            item.Command = ApplicationCommands.Copy;
            item.CommandTarget = this.richTextBox;
            this.richTextBox.ContextMenu.Items.Insert(1, item);

            MenuItem pasteMI = new MenuItem();
            pasteMI.Header = "Paste";
            // Paste uses a Click handler instead of ApplicationCommands.Paste, so pasteMI_Click
            // only pastes when the clipboard holds text.
            pasteMI.Click += new RoutedEventHandler(pasteMI_Click);
            pasteMI.CommandTarget = this.richTextBox;
            this.richTextBox.ContextMenu.Items.Insert(2, pasteMI);

            Separator separator = new Separator();

            this.richTextBox.ContextMenu.Items.Insert(3, separator);

            // Cut, Copy, Paste and the separator fill indices 0 to 3. Example: two suggestions go
            // to 4 and 5, then the separator to 6, Ignore All to 7 and the last separator to 8.
            var insertPoint = 4;

            if (spellError != null)
            {
                foreach (string replacement in spellError.Suggestions)
                {

                    item = new MenuItem();
                    item.Header = replacement;
                    item.FontWeight = FontWeights.Bold;
                    // CorrectSpellingError replaces the misspelled word with the CommandParameter
                    // text.
                    item.Command = EditingCommands.CorrectSpellingError;
                    item.CommandParameter = replacement;
                    item.CommandTarget = richTextBox;
                    this.richTextBox.ContextMenu.Items.Insert(insertPoint, item);

                    insertPoint++;
                }

                separator = new Separator();
                this.richTextBox.ContextMenu.Items.Insert(insertPoint, separator);
                insertPoint++;

                var ignoreAllMI = new MenuItem();
                ignoreAllMI.Header = "Ignore All";
                // IgnoreSpellingError ignores every occurrence of that word in the box.
                ignoreAllMI.Command = EditingCommands.IgnoreSpellingError;
                ignoreAllMI.CommandTarget = this.richTextBox;
                this.richTextBox.ContextMenu.Items.Insert(insertPoint, ignoreAllMI);
                insertPoint++;

                var ignoreAllSeparator = new Separator();
                this.richTextBox.ContextMenu.Items.Insert(insertPoint, ignoreAllSeparator);
            }

            contextMenu.IsOpen = true;
            // The offsets are reset so a shift from an earlier opening does not carry over.
            contextMenu.HorizontalOffset = 0.0;
            contextMenu.VerticalOffset = 0.0;

            contextMenu.MaxHeight = richTextBox.Height;

            // The check allows a 10-unit margin, but the offset uses the full height. Example:
            // height 300, cursor at 250, menu 120: 370 > 290, so diff = 300 - 250 - 120 = -70,
            // which moves the menu up 70.
            if (e.CursorTop + contextMenu.ActualHeight > (richTextBox.Height - 10))
            {
            var diff = (int) (richTextBox.Height - e.CursorTop - contextMenu.ActualHeight);

                contextMenu.VerticalOffset = diff;
            }

            // This is the same shift to the left as above, but with no margin. Example: width 200,
            // cursor at 150, menu 100 gives an offset of -50.
            if (e.CursorLeft + contextMenu.ActualWidth > richTextBox.Width)
            {
                var diff = (int)(richTextBox.Width - e.CursorLeft - contextMenu.ActualWidth);

                contextMenu.HorizontalOffset = diff;
            }

            // Marking the event handled stops WPF from opening the box's menu again in its default
            // way.
            e.Handled = true;
        }

        /// <summary>
        /// create a Paste functionality for the custom Context menu
        /// </summary>

        void pasteMI_Click(object sender, RoutedEventArgs e)
        {
            // Any clipboard content that is not text is ignored.
            if (System.Windows.Clipboard.ContainsData(DataFormats.Text))
            {
                richTextBox.Paste();

            }
        }
        #endregion

        #region UI_Updates

        private void richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // Cleared first, so the combo box stays empty when the caret is outside a paragraph or
            // the paragraph has no inlines.
            ThisDatabase.Addin.RichTextEditor.headingComboBox.Text = string.Empty;

            if (this.richTextBox.CaretPosition.Paragraph != null)
            {
                // The heading shown is the Name of the paragraph's first inline.
                Inline firstInline = richTextBox.CaretPosition.Paragraph.Inlines.FirstInline;

                if (firstInline != null)
                    ThisDatabase.Addin.RichTextEditor.headingComboBox.Text = firstInline.Name;
            }

            // If the selection mixes font weights, this returns DependencyProperty.UnsetValue. Its
            // text is not "Bold", so the button stays unchecked.
            var fontWeight = richTextBox.Selection.GetPropertyValue(TextElement.FontWeightProperty);

            ThisDatabase.Addin.RichTextEditor.boldToolStripButton.Checked = false;
            if (fontWeight.ToString() == "Bold")
                ThisDatabase.Addin.RichTextEditor.boldToolStripButton.Checked = true;
        }


        #endregion UI_Updates


        #endregion event_handlers

        #endregion methods_public
    }
}
