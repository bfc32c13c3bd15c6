/*
 * Wraps an Access report as a Surface. Open asks Access to open the named report in report view,
 * optionally with a where condition, then takes the now-active report from the screen. A report
 * with a code module becomes the SurfaceObject before the base Open runs. A report without one is
 * closed again, its COM object is released and a message is shown.
 */
using System;
using Microsoft.Office.Interop.Access;
using Microsoft.Office.Interop.Access.Dao;


namespace MelreTia
{
	public sealed class AccessReport : Surface
	{
		private ReportClass _report = null;

		public AccessReport(string name)
		{
			Name = name;
		}
		public void Open()
		{
			OpenReport();
			base.Open();
		}

		public void Open(string whereCondition)
		{
			OpenReport(whereCondition);
			base.Open();
		}

		/// <summary>
		/// Reads and writes the live report's Filter, so it needs a successful Open first; until
		/// then the report field is null.
		/// </summary>
		public override string Filter
		{
			get { return _report.Filter; }
			set { _report.Filter = value; }
		}

		private void OpenReport()
		{
			ThisDatabase.Addin.Application.DoCmd.OpenReport(Name, AcView.acViewReport);

			SetSurfaceObject();
		}

		private void OpenReport(string whereCondition)
		{
			ThisDatabase.Addin.Application.DoCmd.OpenReport(Name, AcView.acViewReport, Type.Missing, whereCondition);
			SetSurfaceObject();
		}

		private void SetSurfaceObject()
		{
			// The report just opened by DoCmd is the active one, which is why the active report is
			// read right after the open call.
			_report = (ReportClass)ThisDatabase.Addin.Screen.ActiveReport;
			if (!_report.HasModule)
			{
				ThisDatabase.Addin.Application.DoCmd.Close(AcObjectType.acReport, Name, AcCloseSave.acSavePrompt);
				System.Runtime.InteropServices.Marshal.FinalReleaseComObject(_report);
				_report = null;
				System.Windows.Forms.MessageBox.Show("Object.HasModule=false");
			}
			else
			{
				SurfaceObject = _report;
			}
		}
	}
}
