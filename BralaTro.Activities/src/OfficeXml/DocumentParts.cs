using System;
using System.Activities;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using DocumentFormat.OpenXml.Spreadsheet;
using SpreadsheetTags = DocumentFormat.OpenXml.Spreadsheet;
using BralaTro.Activities.SharePointCSOM;
using BralaTro.SharePoint;
using Microsoft.SharePoint.Client;

namespace BralaTro.Activities.OfficeXml
{
    /// <summary>
    /// Reads the values of the given content parts from a Word or Excel document.
    /// </summary>
    [Designer(typeof(BralaTro.Activities.Designers.OfficeXml.DocumentPartsDesigner))]
    public sealed class DocumentParts : SharePointBaseActivity
    {
        /// <summary>
        /// Each child is cast to ContentPart when the document is read, so a child of any other
        /// Activity type raises InvalidCastException.
        /// </summary>
        private Collection<Activity> activities;

        /// <summary>
        /// List of ContentPart activities
        /// </summary>
        [Browsable(false)]
        public Collection<Activity> Activities
        {
            get { return activities; }
            set { activities = value; }
        }

        /// <summary>
        /// The name of the SharePoint list
        /// </summary>
        public InArgument<string> LibraryTitle { get; set; }

        /// <summary>
        /// The name of the SharePoint Document
        /// </summary>
        public InArgument<string> DocumentName { get; set; }

        /// <summary>
        /// The output dictionary variable of all the item's field value pairs
        /// </summary>
        public OutArgument<Dictionary<string, object>> ArgFileMetaData { get; set; }

        /// <summary>
        ///  Document information
        /// </summary>
        public OutArgument<FileInformation> ArgFileInformation { get; set; }

        /// <summary>
        /// The output dictionary variable of all the Document Parts field value pairs
        /// </summary>
        public OutArgument<Dictionary<string, string>> ContentParts { get; set; }

        private Variable<int> activityIndex = new Variable<int>("ActivityIndex", 0);
        private Stream fileStream = null;
        private Dictionary<string, string> contentParts = null;
        private string documentName = string.Empty;

        /// <summary>
        /// Initializes a new instance of the DocumentParts.
        /// </summary>
        public DocumentParts()
            : base()
        {
            this.Activities = new Collection<Activity>();
        }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            // The children and the index variable have to be declared here, or the workflow
            // runtime will not let this activity schedule or use them.
            metadata.SetChildrenCollection(this.Activities);
            metadata.AddImplementationVariable(activityIndex);
            base.CacheMetadata(metadata);
        }

        /// <summary>
        /// Reads the document DocumentName from the library LibraryTitle at Url and sets the values
        /// of its content parts, its item's field values and its file information.
        /// </summary>
        protected override void Execute(NativeActivityContext context)
        {
            documentName = DocumentName.Get(context);
            using (var clientContext = ClientContext(context))
            {
                var item = Common.DocumentItem(clientContext, LibraryTitle.Get(context), documentName);
                var fileInformation = Microsoft.SharePoint.Client.File.OpenBinaryDirect(clientContext, (string)item["FileRef"]);
                fileStream = fileInformation.Stream;

                FillParts();

                ContentParts.Set(context, contentParts);
                ArgFileMetaData.Set(context, item.FieldValues);
                ArgFileInformation.Set(context, fileInformation);
            }
        }

        /// <summary>
        /// Rebuilds contentParts on every call. A null fileStream leaves the dictionary empty. The
        /// extension check ignores case; any other type also leaves it empty.
        /// </summary>
        private void FillParts()
        {
            string value = string.Empty;
            string namedRange = string.Empty;
            string reference = string.Empty;

            contentParts = new Dictionary<string, string>();

            if (fileStream != null)
            {
                // The stream is copied into a seekable MemoryStream because the Open XML package
                // has to seek while reading. Both document types are opened read-only.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Common.CopyStream(fileStream, memoryStream);
                    if (Path.GetExtension(documentName).ToLowerInvariant() == ".docx")
                        FillWordParts(memoryStream, namedRange, value);
                    else if (Path.GetExtension(documentName).ToLowerInvariant() == ".xlsx")
                        FillCellParts(memoryStream, namedRange, value);
                }
            }
        }

        private void FillWordParts(MemoryStream memoryStream, string namedRange, string reference)
        {
            string value = string.Empty;
          
                using (WordprocessingDocument wordDocument = WordprocessingDocument.Open(memoryStream, false))
                {
                    foreach (ContentPart contentPart in Activities)
                    {
                                      
                        // NamedRange is optional for Word documents; only the tag reference is
                        // matched.
                        if(contentPart.NamedRange != null)
                        {  
                           namedRange = contentPart.NamedRange.Expression.ToString();
                        }

                        reference = contentPart.Reference.Expression.ToString();

                        // Matches block, run and cell content controls whose first Tag value
                        // equals the reference exactly; a control without a tag matches none.
                        // Only the first match's text is used.
                        var matchingTexts = from c in wordDocument.MainDocumentPart.Document.Body.Descendants()
                         where (c is DocumentFormat.OpenXml.Wordprocessing.SdtBlock || c is DocumentFormat.OpenXml.Wordprocessing.SdtRun || c is DocumentFormat.OpenXml.Wordprocessing.SdtCell) &&
                             c.Descendants<DocumentFormat.OpenXml.Wordprocessing.Tag>().FirstOrDefault()?.Val?.ToString() == reference
                         select c.InnerText;
                        value = matchingTexts.Count() > 0 ? matchingTexts.First().ToString() : string.Empty;

                        // The reference expression is the dictionary key, so two parts with the
                        // same reference make Add throw ArgumentException.
                        contentParts.Add(contentPart.Reference.Expression.ToString(), value);
                    }
                }
        }

        private void FillCellParts(MemoryStream memoryStream, string namedRange, string reference)
        {
            string value = string.Empty;
            contentParts = new Dictionary<string, string>();
            using (SpreadsheetDocument spreadSheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(memoryStream, false))
            {            
                foreach (ContentPart contentPart in Activities)
                {
                    // In spreadsheets NamedRange is the sheet name and must be set.
                    namedRange = contentPart.NamedRange.Expression.ToString();
                    reference = contentPart.Reference.Expression.ToString();

                    Sheet theSheet = spreadSheetDocument.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == namedRange).FirstOrDefault();
                    // One unknown sheet name stops the whole read, and none of the values are
                    // returned.
                    if (theSheet == null)
                    {
                        throw new ArgumentException("sheetName");
                    }
                    contentParts.Add(contentPart.Reference.Expression.ToString(), GetCellValue(spreadSheetDocument, theSheet.Id, reference));
                }
            }
        }
        /// <summary>
        /// Returns an empty string when no cell matches. The reference, such as "B3", is compared
        /// exactly.
        /// </summary>
        private string GetCellValue(SpreadsheetDocument document, StringValue sheetid, string reference)
        {
            string value = string.Empty;
            WorksheetPart wsPart = (WorksheetPart)(document.WorkbookPart.GetPartById(sheetid));
            DocumentFormat.OpenXml.Spreadsheet.Cell theCell = wsPart.Worksheet.Descendants<SpreadsheetTags.Cell>().Where(c => (string)c.CellReference == reference).FirstOrDefault();
            
            if (theCell != null)
            {
                // Extracting the cell value from the cell element
                value = theCell.InnerText;

                // Text
                if (theCell.DataType != null)
                {
                    switch (theCell.DataType.Value)
                    {
                        case SpreadsheetTags.CellValues.SharedString:

                            // For shared strings, look up the value in the shared strings table.
                            var stringTable = document.WorkbookPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();

                            // If the shared string table is missing, something's wrong.
                            // Just return the index that is in the cell.
                            // Otherwise, look up the correct text in the table.
                            if (stringTable != null)
                            {
                                // A shared-string cell stores an index into the table, so "3"
                                // gives the text of the fourth entry.
                                value = stringTable.SharedStringTable.ElementAt(int.Parse(value)).InnerText;
                            }
                            break;

                        case DocumentFormat.OpenXml.Spreadsheet.CellValues.Boolean:
                            switch (value)
                            {
                                // Boolean cells store "0" or "1". Any value other than "0" is
                                // reported as TRUE.
                                case "0":
                                    value = "FALSE";
                                    break;
                                default:
                                    value = "TRUE";
                                    break;
                            }
                            break;
                    }
                }
            }
            return value;
        } 
    }
}
