/*
 * A WPF user control around a rich text box builds its own right-click menu and keeps ribbon
 * controls in step with the selection. When the context menu opens, the menu is emptied and
 * refilled with Cut, Copy and Paste. If there is a spelling error at the selection end, the menu
 * also gets that error's suggestions and Ignore All. The menu is then opened and shifted so that
 * it stays within the box. Selection changes push the caret paragraph's first inline name and the
 * bold state to controls reached through ThisDatabase.Addin.RichTextEditor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace MelreTia
{
    /// <summary>
    /// Interaction logic for RichTextWpfControl.xaml
    /// </summary>
    public partial class RichTextWpfControl : UserControl
    {
        public RichTextWpfControl()
        {
            InitializeComponent();
            // Overriding metadata a second time for the same type throws, so every instance after
            // the first lands in the empty catch. The override applies to every Timeline in the
            // application, not only to this control.
            try
            {
                //sets the framerate for animation to 10 frames per second. This is for the cursor blink
                Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 10 });
            }
            catch (Exception)
            {
            }
        }

        #region Context Menu
        private void richTextBox_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            RichTextBox _rtb = sender as RichTextBox;
            // Events from anything other than a RichTextBox are ignored.
            if (_rtb == null) return;
            
            // Set the Context menu parent to RichTextBox, set the open position to mouse point, and get the underlining spelling error at that mouse point
            System.Windows.Controls.ContextMenu _contextMenu = _rtb.ContextMenu;
            _contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint;
            TextPointer _pointer = _rtb.Selection.End;
            // The error is looked up at the selection end, not at the mouse point. A null result
            // skips the suggestions section. Items go into richTextBox.ContextMenu, which is the
            // same menu as _contextMenu only when the sender is richTextBox.
            SpellingError _spellingError = richTextBox.GetSpellingError(_pointer);
            
            // Clear the default context menu
            richTextBox.ContextMenu.Items.Clear();
            
            // Add custom context menu items (Cut, Copy, Paste, Separator, then spelling suggestions, Separator, Ignore All, Separator)
            MenuItem _menuItem = new MenuItem();
            _menuItem.Header = "Cut";
            _menuItem.Command = System.Windows.Input.ApplicationCommands.Cut;
            _menuItem.CommandTarget = richTextBox;
            richTextBox.ContextMenu.Items.Insert(0, _menuItem);

            _menuItem = new MenuItem();
            _menuItem.Header = "Copy";
            _menuItem.Command = System.Windows.Input.ApplicationCommands.Copy;
            _menuItem.CommandTarget = richTextBox;
            richTextBox.ContextMenu.Items.Insert(1, _menuItem);

            MenuItem _pasteMenuItem = new MenuItem();
            _pasteMenuItem.Header = "Paste";
            // Paste is handled by a Click handler instead of a command, so it runs only when the
            // clipboard holds text.
            _pasteMenuItem.Click += pasteMI_Click;
            _pasteMenuItem.CommandTarget = richTextBox;
            richTextBox.ContextMenu.Items.Insert(2, _pasteMenuItem);

            Separator _separator = new Separator();
            richTextBox.ContextMenu.Items.Insert(3, _separator);

            // i is the next insert index after the four fixed entries. With three suggestions,
            // they take indexes 4 to 6, then the separator takes 7, Ignore All takes 8 and the
            // last separator takes 9.
            int i = 4;
            if (_spellingError != null)
            {
                foreach (String suggestion in _spellingError.Suggestions)
                {
                    _menuItem = new MenuItem();
                    _menuItem.Header = suggestion;
                    _menuItem.FontWeight = FontWeights.Bold;
                    _menuItem.Command = EditingCommands.CorrectSpellingError;
                    _menuItem.CommandParameter = suggestion;
                    _menuItem.CommandTarget = richTextBox;
                    richTextBox.ContextMenu.Items.Insert(i, _menuItem);
                    i++;
                }

                _separator = new Separator();
                richTextBox.ContextMenu.Items.Insert(i, _separator);
                i++;

                MenuItem _ignoreAllMenuItem = new MenuItem();
                _ignoreAllMenuItem.Header = "Ignore All";
                _ignoreAllMenuItem.Command = EditingCommands.IgnoreSpellingError;
                _ignoreAllMenuItem.CommandTarget = richTextBox;
                richTextBox.ContextMenu.Items.Insert(i, _ignoreAllMenuItem);
                i++;

                Separator _ignoreAllSeparator = new Separator();
                richTextBox.ContextMenu.Items.Insert(i, _ignoreAllSeparator);
            }

            _contextMenu.IsOpen = true;
            // The same menu object is reused on every opening, so the offsets are reset here;
            // otherwise an earlier shift would remain.
            _contextMenu.HorizontalOffset = 0;
            _contextMenu.VerticalOffset = 0;

            _contextMenu.MaxHeight = richTextBox.Height;
            // If the menu would come within 10 units of the bottom, it is moved up by the full
            // overflow. For example, Height 200, CursorTop 150 and a menu height of 120 give an
            // offset of 200 - 150 - 120 = -70.
            if (e.CursorTop + _contextMenu.ActualHeight > richTextBox.Height - 10)
            {
                int verticalOffset = (int)(richTextBox.Height - e.CursorTop - _contextMenu.ActualHeight);
                _contextMenu.VerticalOffset = verticalOffset;
            }
            // The right edge has no margin. For example, Width 300, CursorLeft 250 and a menu
            // width of 100 give a horizontal offset of -50.
            if (e.CursorLeft + _contextMenu.ActualWidth > richTextBox.Width)
            {
                int horizontalOffset = (int)(richTextBox.Width - e.CursorLeft - _contextMenu.ActualWidth);
                _contextMenu.HorizontalOffset = horizontalOffset;
            }

            // Marking the event handled stops WPF from opening the menu a second time by its own
            // default handling.
            e.Handled = true;
        }

        private void pasteMI_Click(object sender, RoutedEventArgs e)
        {
            if (Clipboard.ContainsData(DataFormats.Text))
            {
                richTextBox.Paste();
            }
        }

        /// <summary>
        /// This function will update the RibbonItem displays depending on the selection highlighted by the user
        /// </summary>
        private void richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // The heading box is cleared first, so it stays empty when the caret has no paragraph
            // or the paragraph has no inlines.
            ThisDatabase.Addin.RichTextEditor.headingComboBox.Text = string.Empty;
            if (richTextBox.CaretPosition.Paragraph != null)
            {
                // The heading shown is the Name of the first inline, not anything taken from its
                // formatting.
                Inline firstInline = richTextBox.CaretPosition.Paragraph.Inlines.FirstInline;
                if (firstInline != null) ThisDatabase.Addin.RichTextEditor.headingComboBox.Text = firstInline.Name;
            }

            //Update the RibbonItems
            object _fontWeight = richTextBox.Selection.GetPropertyValue(TextBlock.FontWeightProperty);
            ThisDatabase.Addin.RichTextEditor.boldToolStripButton.Checked = false;
            // For a selection that mixes weights, GetPropertyValue returns
            // DependencyProperty.UnsetValue. Its string is not "Bold", so mixed bold and normal
            // text leaves the button unchecked.
            if (_fontWeight.ToString() == "Bold") ThisDatabase.Addin.RichTextEditor.boldToolStripButton.Checked = true;
        }

        #endregion
    }
}
