// Stand-in for System.Activities, the .NET Framework's WF4 engine, which no package registry
// serves: the expressions of arguments. A literal gives its value; a Visual Basic expression is
// only read here when it names an argument or variable in scope, as "[ArgBudget]" does in XAML.
using System;
using System.Activities;
using System.Activities.Expressions;

namespace System.Activities.Expressions
{
    public sealed class Literal<T> : CodeActivity<T>
    {
        public Literal(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }

        protected override T Execute(CodeActivityContext context)
        {
            return Value;
        }

        public override string ToString()
        {
            return Value == null ? "null" : Value.ToString();
        }
    }
}

namespace Microsoft.VisualBasic.Activities
{
    public sealed class VisualBasicValue<TResult> : CodeActivity<TResult>
    {
        public VisualBasicValue(string expressionText)
        {
            ExpressionText = expressionText;
        }

        public string ExpressionText { get; private set; }

        protected override TResult Execute(CodeActivityContext context)
        {
            // The expression's own scope holds its Result; the names it reads stand around it.
            Location location = context.Scope.Parent.FindByName(ExpressionText.Trim());
            if (location == null)
                throw new InvalidOperationException(string.Format("The expression '{0}' names no argument or variable in scope.", ExpressionText));
            return (TResult)location.Value;
        }
    }
}
