using System.Runtime.InteropServices;

namespace BralaTroActiveX
{
    /// <summary>
    /// The ActiveX control that the add-in's custom task panes are created with, by this ProgId;
    /// the add-in puts the pane's own control into it.
    /// </summary>
    [ComVisible(true)]
    [Guid("F6EA845D-1F04-428C-A58C-C0F62AFB6E9E")]
    [ProgId("BralaTroActiveX.HostUserControl")]
    public class HostUserControl : System.Windows.Forms.UserControl
    {
    }
}
