using System;
using System.Activities.Presentation.Validation;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BralaTro.Workflow.Designer
{
    /// <summary>
    /// Publishing this to the designer context makes the workflow designer route validation results
    /// into the given list box.
    /// </summary>
    public class ValidationErrorService : IValidationErrorService
    {
        ListBox lb;

        public ValidationErrorService(ListBox listBox)
        {
            lb = listBox;
        }
        public void ShowValidationErrors(IList<ValidationErrorInfo> errors)
        {
            // Each call replaces the whole list, so only the latest set of errors is shown.
            lb.Items.Clear();
            foreach (ValidationErrorInfo e in errors)
            {
                // Errors tied to a property get a "Property: message" prefix, others show the
                // message alone.
                if (String.IsNullOrEmpty(e.PropertyName))
                {
                    lb.Items.Add(e.Message);
                }
                else
                {
                    lb.Items.Add(String.Format("{0}: {1}", e.PropertyName, e.Message));
                }
            }
        }
    }
}
