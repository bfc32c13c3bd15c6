/*
 * Reads the binding path of an expression text box's Expression property; this throws when that
 * property has no binding.
 */
using System.Activities.Presentation.View;

namespace BralaTro.ExtensionMethods
{
    public static class ExpressionTextBoxExtensions
    {
        public static string ExpressionPath(this ExpressionTextBox expressionTextBox)
        {
            return expressionTextBox.GetBindingExpression(ExpressionTextBox.ExpressionProperty).ParentBinding.Path.Path;
        }

    }
}
