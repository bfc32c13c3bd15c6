using Microsoft.Office.Interop.Access;

namespace BralaTroAddin
{
	public abstract partial class SurfaceView
	{
        /// <summary>
        /// The Access form or report this surface manages. A report's Unload and KeyDown are
        /// joined here; FormView joins a form's.
        /// </summary>
        protected object SurfaceObject
        {
            get
            {
                return _surfaceObject;
            }
            set
            {
                _surfaceObject = value;

                ReportClass report = value as ReportClass;
                if (report != null)
                {
                    report.OnUnload = bindEvent;
                    report.Unload += This_Unload;
                    report.OnKeyDown = bindEvent;
                    report.KeyDown += _form_KeyDown;
                }
            }
        }
	}
}
