using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;

namespace BralaTro.ExtensionMethods
{
    /// <summary>
    /// Reads or replaces the full document text of a RichTextBox as one plain string.
    /// </summary>
    public static class RichTextBoxExtensions
    {
        public static string DocumentText( this RichTextBox richTextBox)
        {
            // The range spans the whole document, so the returned text includes the paragraph
            // break WPF adds at the end.
            TextRange textRange = new TextRange( 
                // TextPointer to the start of content in the RichTextBox.
     richTextBox.Document.ContentStart,
                // TextPointer to the end of content in the RichTextBox.
     richTextBox.Document.ContentEnd 
            );
            return textRange.Text;
        }

        public static void DocumentText(this RichTextBox richTextBox, string text)
        {
            TextRange textRange = new TextRange(
                // TextPointer to the start of content in the RichTextBox.
     richTextBox.Document.ContentStart,
                // TextPointer to the end of content in the RichTextBox.
     richTextBox.Document.ContentEnd
            );
            // Assigning text to the whole range drops any existing formatting and blocks.
            textRange.Text = text;
        }
    }
}
