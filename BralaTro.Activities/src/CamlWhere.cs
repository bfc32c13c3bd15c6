/*
 * A workflow activity, opened in the QueryDesigner, that holds the parts of one comparison. The
 * field reference and the value are input arguments evaluated at run time, while the operator and
 * value type are plain enum properties. The class defines no execution logic of its own.
 */
using System.Activities;

namespace BralaTro.Activities
{
    /// <summary>
    ///     A single Where clause that you can combine to a composite or pass as a composite
    /// </summary>
    [System.ComponentModel.Designer(typeof (Designers.QueryDesigner))]
    public sealed class CamlWhere : 
        Activity
    {

        #region Dependency properties

        /// <summary>
        /// Being an InArgument, the string is evaluated per run rather than fixed.
        /// </summary>
        public InArgument<string> FieldRef { get; set; }

        private ComparisonOperatorEnum comparisonoperator;
        public ComparisonOperatorEnum ComparisonOperator
        {
            get { return comparisonoperator; }
            set { comparisonoperator = value; }
        }

        /// <summary>
        /// The field has the same name as the setter's implicit parameter, so the setter must write
        /// this.value to reach the field.
        /// </summary>
        private InArgument<object> value;
        public InArgument<object> Value
        {
            get { return value; }
            set { this.value = value; }
        }

        private SharePointTypeEnum valuetype;

        public SharePointTypeEnum ValueType
        {
            get { return valuetype; }
            set { valuetype = value; }
        }

        private LogicalOperatorEnum LogicalOperator { get; set; }

        #endregion
    }
}
