/*
 * A workflow activity that returns a connection string builder for the given server and database.
 * It chooses SQL authentication or integrated security from the optional credential argument.
 */
using System.Activities;
using System.Data.SqlClient;
using System.Net;

namespace BralaTro.Activities.SQLAzure
{
    /// <summary>
    /// Builds the connection to a SQL Azure database: with credentials as that SQL login,
    /// encrypted, or else with the Windows account.
    /// </summary>
    public sealed class ConnectionBuilderActivity : CodeActivity<SqlConnectionStringBuilder>
    {
        [RequiredArgument]
        public InArgument<string> DataSource { get; set; }

        [RequiredArgument]
        public InArgument<string> InitialCatalog { get; set; }

        public InArgument<ICredentials> NetworkCredential { get; set; }

        protected override SqlConnectionStringBuilder Execute(CodeActivityContext context)
        {
            var sqlConnectionStringBuilder = new SqlConnectionStringBuilder
            {
                DataSource = DataSource.Get(context),
                InitialCatalog = InitialCatalog.Get(context)
            };

            ICredentials credentials = NetworkCredential.Get(context);
            // The credential is asked for with a null URI and the Basic scheme; a null
            // ICredentials or a null result both lead to integrated security.
            NetworkCredential credential = credentials == null ? null : credentials.GetCredential(null, "Basic");
            // A credential whose user name is empty counts as none, so a password on its own never
            // switches to SQL authentication.
            if (credential != null && !string.IsNullOrEmpty(credential.UserName))
            {
                sqlConnectionStringBuilder.UserID = credential.UserName;
                sqlConnectionStringBuilder.Password = credential.Password;
                sqlConnectionStringBuilder.Encrypt = true;
            }
            else
            {
                sqlConnectionStringBuilder.IntegratedSecurity = true;
            }
            return sqlConnectionStringBuilder;
        }
    }
}
