/*
 * Declares a class that has no members or behavior.
 */
namespace BralaTroAddin.Database.SurfaceView.Controls.WebBrowserControl
{
    class HtmlElement
    {
    }

}
