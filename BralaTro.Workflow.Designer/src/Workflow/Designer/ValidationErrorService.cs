/*
 * Implements the designer's validation error service by writing errors into a ListBox supplied at
 * construction. Each call replaces the list's contents: it clears the items, then adds one line
 * per error. That line is prefixed with "PropertyName: " when the error names a property.
 */
using System;
using System.Activities.Presentation.Validation;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BralaTro.Workflow.Designer
{
    public class ValidationErrorService : IValidationErrorService
    {
        ListBox listBox;

        public ValidationErrorService(ListBox listBox)
        {
            this.listBox = listBox;
        }
        public void ShowValidationErrors(IList<ValidationErrorInfo> errors)
        {
            listBox.Items.Clear();
            foreach (ValidationErrorInfo e in errors)
            {
                if (String.IsNullOrEmpty(e.PropertyName))
                {
                    listBox.Items.Add(e.Message);
                }
                else
                {
                    listBox.Items.Add(String.Format("{0}: {1}", e.PropertyName, e.Message));
                }
            }
        }
    }
}
