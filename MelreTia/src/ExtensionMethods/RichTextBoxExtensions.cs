/*
 * Reads or replaces the whole plain text of a WPF RichTextBox through a TextRange running from the
 * document's start to its end. Setting the text replaces all existing content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;


namespace MelreTia.ExtensionMethods
{
  public static class RichTextBoxExtensions
  {
    public static string DocumentText(this RichTextBox richTextBox)
    {
      TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
      return textRange.Text;
    }
    public static void DocumentText(this RichTextBox richTextBox, string text)
    {
      TextRange textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
      textRange.Text = text;
    }
  }
}
