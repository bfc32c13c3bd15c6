/*
 * Abstract base that gives SharePoint items a URL and an overridable title.
 */
using Microsoft.SharePoint.Client;

namespace BralaTro.SharePoint
{
    public abstract class SharePointItemBase
    {
        public string Url { get; set; }
        public virtual string Title { get; set; }
    }
}
