/*
 * Runs one site server shared by all tests and lets each test swap the site it serves. Serve
 * writes the given XML as site.xml into a folder, starts the server on first use and reloads it
 * afterwards. The server and the add-in settings are static, so test parallelization is off for
 * the assembly; otherwise one test's site could replace another's mid-run.
 */
using System.Configuration;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BralaTro.Tests
{
    /// <summary>
    /// The site server at the SharePointUrl of the tests' configuration, serving the site file
    /// that a test gives it.
    /// </summary>
    public static class Site
    {
        /// <summary>
        /// The users cover both cases the tests check: anna has ManageWeb and bo does not. A system
        /// account, a local service account and a group sit beside the two people.
        /// </summary>
        public const string TeamSite = @"<Site Title='Team Site' CurrentUser='CONTOSO\anna'>
  <User Id='1' Name='Anna Lind' Account='CONTOSO\anna' ContentType='Person' Permissions='ViewListItems AddListItems ManageWeb' />
  <User Id='2' Name='Bo Berg' Account='CONTOSO\bo' ContentType='Person' Permissions='ViewListItems' />
  <User Id='3' Name='System Account' Account='SHAREPOINT\system' ContentType='Person' Permissions='ManageWeb' />
  <User Id='4' Name='NT AUTHORITY\LOCAL SERVICE' Account='NT AUTHORITY\LOCAL SERVICE' ContentType='Person' />
  <User Id='5' Name='Team Site Members' Account='Team Site Members' ContentType='SharePointGroup' />
  <List Title='Tasks'>
    <Field InternalName='Title' Title='Title' Type='Text' />
    <Field InternalName='Hours' Title='Hours' Type='Number' />
    <Item Title='Budget review' Hours='6' />
    <Item Title='Project plan' Hours='2' />
  </List>
  <List Title='Shared Documents'>
    <Field InternalName='FileLeafRef' Title='Name' Type='File' />
  </List>
</Site>";

        private static SiteServer.SiteServer _server;

        public static string Url
        {
            get { return ConfigurationManager.AppSettings["SharePointUrl"]; }
        }

        /// <summary>
        /// Serves siteXml, with the files of its document libraries in folder.
        /// </summary>
        public static void Serve(string siteXml, string folder = null)
        {
            // Without a folder, each call gets a new empty temp folder, so one site's files never
            // mix with an earlier site's.
            folder = folder ?? Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string siteFile = Path.Combine(folder, "site.xml");
            File.WriteAllText(siteFile, siteXml);
            // Only the first call creates the server and points both settings at Url; later calls
            // reuse that server with the new file.
            if (_server == null)
            {
                _server = new SiteServer.SiteServer(siteFile, Url);
                BralaTro.SharePoint.Properties.Settings.Default.SharePointUrl = Url;
                BralaTroAddin.Properties.Settings.Default.SharePointUrl = Url;
            }
            else
                _server.Load(siteFile);
        }
    }
}
