using System.Activities;
using System.Activities.Presentation.Model;
using Microsoft.VisualBasic.Activities;

namespace BralaTro.ExpressionBuilder.Model
{
    public static class ExpressionExtensions
    {
        /// <summary>
        /// TargetArgument Tree - The object model involved is Modelitem class
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static object TargetExpression(this ModelItem expression, string path)
        {
            object value = null;
            // A null item yields null, but a null Source or ComputedValue throws.
            if (expression != null)
                if ((expression.Source.ComputedValue.GetType() == typeof(VisualBasicValue<object>)))
                {
                    value = (expression.Source.ComputedValue
                        as VisualBasicValue<object>).ExpressionText
                        .NonQuotedValue();
                }
                else if (expression.Source.ComputedValue.GetType() == typeof(VisualBasicValue<System.Collections.Generic.Dictionary<string, object>>))
                {
                    value = (expression.Source.ComputedValue
                        as VisualBasicValue<System.Collections.Generic.Dictionary<string, object>>).ExpressionText;
                }
                else
                {
                    value = expression.Source.ComputedValue.ToString();
                }
            return value;
        }

        /// <summary>
        /// Evaluation Tree - expression represented as an System.Activities.Expression object tree - the object model is so unintuitive for Expression use that the Modelitem class is preferred
        /// </summary>
        /// <param name="modelItem"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static object Expression<T>(this ModelItem modelItem, string path)
        {
            System.Activities.InArgument<T> argument = modelItem.Properties[path].ComputedValue as System.Activities.InArgument<T>;
            if (argument != null && argument.Expression is System.Activities.Expressions.Literal<T>)
                return ((System.Activities.Expressions.Literal<T>)argument.Expression).Value;
            return argument != null ? argument.Expression.ToString() : string.Empty;
        }

        /// <summary>
        /// Get the base activity (avoid using a base class because of polymophism issues with Activity objects)
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="baseTypeName"></param>
        /// <returns></returns>
        public static ModelItem BaseActivity(this ModelItem activity, string baseTypeName)
        {
            ModelItem value = null;
            if (activity != null)
                value = GetParent(activity, baseTypeName);
            return value;
        }

        /// <summary>
        /// Get the nearest Sequence that holds the activity; the activity itself when none does
        /// (path is not read)
        /// </summary>
        /// <param name="activity"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ModelItem SequenceActivity(this ModelItem activity, string path)
        {
            ModelItem value = activity;
            for (ModelItem mi = activity.Parent; mi != null; mi = mi.Parent)
            {
                if (mi.ItemType == typeof(System.Activities.Statements.Sequence))
                {
                    value = mi;
                    break;
                }
            }
            return value;
        }

        private static ModelItem GetParent(ModelItem mi, string name)
        {
            for (; mi != null; mi = GetParent(mi.Parent, name))
            {
                // Compares only the immediate base type's short Name, so deeper ancestors and
                // namespace are ignored.
                if (mi.ItemType.BaseType.Name == name)
                    break;
            }
            return mi;
        }

    }
}
