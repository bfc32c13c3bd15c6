using System;
using System.Activities;
using System.Net;

namespace BralaTro.Activities
{
    /// <summary>
    /// Asks for the credentials to sign in with, in a dialog owned by the window at Handle.
    /// Cancel leaves NetworkCredential null.
    /// </summary>
    public sealed class LoginFormActivity : CodeActivity
    {
        public InArgument<IntPtr> Handle { get; set; }

        public OutArgument<ICredentials> NetworkCredential { get; set; }

        public OutArgument<bool> IsSqlAzure { get; set; }

        protected override void Execute(CodeActivityContext context)
        {
            using (LoginForm loginForm = new LoginForm())
            {
                loginForm.Login += (sender, e) =>
                {
                    NetworkCredential.Set(context, e.NetworkCredential);
                    IsSqlAzure.Set(context, e.IsSqlAzure);
                };
                loginForm.ShowDialog(new MyWin32Window(Handle.Get(context)));
            }
        }
    }
}
