/*
 * Holds the property path of a model item expression and declares the ExpressionManagerHandler
 * delegate type, whose events carry ExpressionManagerEventArgs.
 */
using System.Activities.Presentation.Model;

namespace BralaTro.ExpressionBuilder.Model
{
    public class ModelItemExpression
    {
        public ModelItemExpression(string expressionPath)
        {
            this.ExpressionPath = expressionPath;
        }
        public string ExpressionPath { get; set; }
        // ReSharper disable once UnusedMember.Global
        public delegate void ExpressionManagerHandler(object sender, ExpressionManagerEventArgs e);
    }
}
