using System.Activities;
using System.Activities.Presentation.Model;
using System.ComponentModel;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using BralaTro.Activities.Designers.OfficeXml;

namespace BralaTro.Activities
{
    /// <summary>
    /// Base class for a part of a document that is looked up by its reference.
    /// </summary>
    [Designer(typeof(ContentPartDesigner))]
    public abstract class ContentPart : Activity
    {
        /// <summary>
        /// For spreadsheets this is the sheet name the reference is looked up in.
        /// </summary>
        public InArgument<string> NamedRange { get; set; }
        /// <summary>
        /// This is the content control tag or the cell reference. Its expression text is also the
        /// key in the output dictionary.
        /// </summary>
        public InArgument<string> Reference { get; set; }
        public OutArgument<string> Value { get; set; }
   }
}
