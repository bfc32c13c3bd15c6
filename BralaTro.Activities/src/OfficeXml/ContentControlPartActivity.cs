using System.Activities;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using BralaTro.Activities.SharePointCSOM;

namespace BralaTro.Activities.OfficeXml
{
    /// <summary>
    /// A content part that refers to a content control of a document.
    /// </summary>
    public sealed class ContentControlPartActivity : ContentPart
    {
    }
}
