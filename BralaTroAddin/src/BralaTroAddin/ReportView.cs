using System;
using Microsoft.Office.Interop.Access;
using System.Windows.Forms;

namespace BralaTroAddin
{
	/// <summary>
	/// Wraps an Access Database report that is opened by name.
	/// </summary>
	public sealed class ReportView : BralaTroAddin.SurfaceView
	{

		private ReportClass _report = null;

        public ReportView(string name)
        {
            Name = name;
        }

		/// <summary>
		/// Open this report
		/// </summary>
		public new void Open()
		{
            // The report must open before base.Open marks the view loaded.
            this.OpenReport();

            // This is mainly for the IsLoaded
            if (_report != null)
                base.Open();
		}

        /// <summary>
        /// Open this report
        /// </summary>
        public new void Open(string whereCondition)
        {
           this.OpenReport(whereCondition);
            
            // This is mainly for the IsLoaded
            if (_report != null)
                base.Open();
        }

        public override string Filter
        {
            get { return _report.Filter; }
            set { _report.Filter = value; }
        }

        private void OpenReport()
        {
            // Open the report through DoCmd.
            BralaTroAddin.ThisDatabase.Addin.Application.DoCmd.OpenReport(
                Name,
                AcView.acViewReport,
                System.Reflection.Missing.Value,
                System.Reflection.Missing.Value,
                AcWindowMode.acWindowNormal,
                System.Reflection.Missing.Value);

            SetSurfaceObject();
        }

        private void OpenReport(string whereCondition)
        {
            // Open the report through DoCmd.
            BralaTroAddin.ThisDatabase.Addin.Application.DoCmd.OpenReport(
                Name,
                AcView.acViewReport,
                Type.Missing,
                whereCondition,
                AcWindowMode.acWindowNormal,
                System.Reflection.Missing.Value);

            SetSurfaceObject();
        }

        private void SetSurfaceObject()
        {
            // This assumes the report just opened is the active one. ActiveReport is read right
            // after DoCmd.OpenReport for that reason.
            _report = (ReportClass)BralaTroAddin.ThisDatabase.Addin.Screen.ActiveReport;

            // A report without a module is closed and dropped, so no surface object is set for it
            // and Open leaves IsLoaded unset.
            if (_report.HasModule == false)
            {
                // Close it and get a new one.
                ThisDatabase.Addin.Application.DoCmd.Close(AcObjectType.acReport, Name, AcCloseSave.acSavePrompt);
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_report);
                _report = null;
                MessageBox.Show("Object.HasModule=false");
            }
            else
            {
                SurfaceObject = _report;
            }
        }

    }
}
