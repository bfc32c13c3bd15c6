// The client of the team site's ListData.svc (WCF Data Services), written by hand in the form of a
// service reference's proxy, as far as the permissions read it: the UserInformationList and its
// items.

namespace BralaTro.SharePoint.TeamSiteServiceReference
{
    public partial class TeamSiteDataContext : global::System.Data.Services.Client.DataServiceContext
    {
        /// <summary>
        /// Both resolvers are installed so that the feed's entity type names map to this
        /// namespace's classes and back; the two methods below invert each other.
        /// </summary>
        public TeamSiteDataContext(global::System.Uri serviceRoot) :
                base(serviceRoot)
        {
            this.ResolveName = new global::System.Func<global::System.Type, string>(this.ResolveNameFromType);
            this.ResolveType = new global::System.Func<string, global::System.Type>(this.ResolveTypeFromName);
        }

        /// <summary>
        /// Names outside the prefix give null and stay unresolved; GetType with false also returns
        /// null rather than throwing when no class matches.
        /// </summary>
        protected global::System.Type ResolveTypeFromName(string typeName)
        {
            if (typeName.StartsWith("Microsoft.SharePoint.DataService", global::System.StringComparison.Ordinal))
            {
                // The prefix is 32 characters long, so the leading dot is kept:
                // Microsoft.SharePoint.DataService.UserInformationListItem becomes
                // BralaTro.SharePoint.TeamSiteServiceReference.UserInformationListItem.
                return this.GetType().Assembly.GetType(string.Concat("BralaTro.SharePoint.TeamSiteServiceReference", typeName.Substring(32)), false);
            }
            return null;
        }

        protected string ResolveNameFromType(global::System.Type clientType)
        {
            if (clientType.Namespace.Equals("BralaTro.SharePoint.TeamSiteServiceReference", global::System.StringComparison.Ordinal))
            {
                // In reverse, UserInformationListItem in this namespace becomes
                // Microsoft.SharePoint.DataService.UserInformationListItem; types from any other
                // namespace give null.
                return string.Concat("Microsoft.SharePoint.DataService.", clientType.Name);
            }
            return null;
        }

        public global::System.Data.Services.Client.DataServiceQuery<UserInformationListItem> UserInformationList
        {
            get
            {
                // The query is created on first read and cached, so every later read returns the
                // same DataServiceQuery object.
                if ((this._UserInformationList == null))
                {
                    this._UserInformationList = base.CreateQuery<UserInformationListItem>("UserInformationList");
                }
                return this._UserInformationList;
            }
        }
        private global::System.Data.Services.Client.DataServiceQuery<UserInformationListItem> _UserInformationList;
    }

    [global::System.Data.Services.Common.EntitySetAttribute("UserInformationList")]
    [global::System.Data.Services.Common.DataServiceKeyAttribute("Id")]
    public partial class UserInformationListItem
    {
        /// <summary>
        /// Id is the entity key that DataServiceKey names, which the context uses to identify each
        /// item.
        /// </summary>
        public int Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }
        private int _Id;

        public string ContentType
        {
            get { return this._ContentType; }
            set { this._ContentType = value; }
        }
        private string _ContentType;

        public string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
        private string _Name;

        public string Account
        {
            get { return this._Account; }
            set { this._Account = value; }
        }
        private string _Account;
    }
}
