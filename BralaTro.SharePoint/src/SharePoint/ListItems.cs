/*
 * Stores the full web URL passed to its constructor in a private field.
 */
namespace BralaTro.SharePoint
{
    internal class ListItems
    {
        private string _url = string.Empty;

        public ListItems(string webFullUrl)
        {
            _url = webFullUrl;
        }
    }
}
