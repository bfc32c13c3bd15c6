/*
 * Checks the permission and list views against a site served by Site. Each test first serves the
 * team site XML, then reads one property of a new object and compares it with what that XML holds.
 */
using System.Linq;
using BralaTro.SharePoint;
using BralaTro.WordAddIn.ViewModel;
using Xunit;

namespace BralaTro.Tests
{
    public class SharePointTests
    {
        [Fact]
        public void CanManageFollowsTheCurrentUsersManageWebPermission()
        {
            Site.Serve(Site.TeamSite);
            Assert.True(new Permissions().CurrentUser.CanManage);

            // Swapping the current user to bo, who has only ViewListItems, must turn CanManage
            // off.
            Site.Serve(Site.TeamSite.Replace(@"CurrentUser='CONTOSO\anna'", @"CurrentUser='CONTOSO\bo'"));
            Assert.False(new Permissions().CurrentUser.CanManage);
        }

        [Fact]
        public void PersonUserInfoListHoldsOnlyPeopleWithoutTheServiceAccounts()
        {
            Site.Serve(Site.TeamSite);

            var people = new Permissions().PersonUserInfoList;

            // Users 3 and 4 are service accounts and 5 is a SharePointGroup, so only the first two
            // remain, in the site's order.
            Assert.Equal(new[] { "Anna Lind", "Bo Berg" }, people.Select(p => p.Name));
            Assert.Equal(@"CONTOSO\bo", people[1].Account);
            Assert.Equal(2, people[1].Id);
        }

        [Fact]
        public void ItemsAreTheSitesListTitles()
        {
            Site.Serve(Site.TeamSite);

            var items = new SharePointItems(Site.Url, "ModelItem.ListTitle").Items;

            Assert.Equal(new[] { "Tasks", "Shared Documents" }, items.Select(i => i.Name));
            Assert.Equal("Tasks", items[0].Value);
        }

        [Fact]
        public void FieldItemsAreTheListsFieldsByInternalName()
        {
            Site.Serve(Site.TeamSite);

            var items = new SharePointItemFields(Site.Url, "Tasks").Items;

            Assert.Equal(new[] { "Title", "Hours" }, items.Select(i => i.Name));
            // Unlike list items, whose Value is the list title, field items carry no Value.
            Assert.Null(items[0].Value);
        }
    }
}
