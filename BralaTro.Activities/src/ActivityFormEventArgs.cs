using System;
using System.Net;

namespace BralaTro.Activities
{
    /// <summary>
    /// Carries the credentials chosen for an activity.
    /// </summary>
    public class ActivityFormEventArgs : EventArgs
    {
        private ICredentials networkCredential;
        private bool isSqlAzure;

        /// <summary>
        /// Gets or sets the network credentials
        /// </summary>
        public ICredentials NetworkCredential
        {
            get { return networkCredential; }
            set { networkCredential = value; }
        }

        /// <summary>
        /// Gets or sets whether the target is SQL Azure
        /// </summary>
        public bool IsSqlAzure
        {
            get { return isSqlAzure; }
            set { isSqlAzure = value; }
        }

        /// <summary>
        /// Both values are stored as given, and null credentials are kept as null.
        /// </summary>
        public ActivityFormEventArgs(ICredentials networkCredential, bool isSqlAzure)
        {
            this.NetworkCredential = networkCredential;
            this.IsSqlAzure = isSqlAzure;
        }
    }
}
