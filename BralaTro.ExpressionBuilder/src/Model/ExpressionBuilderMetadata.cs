/*
 * MEF export attribute: putting it on a class exports that class under the IExpressionExtension
 * contract, with Name, Description and ImagePath as export metadata; one use per class.
 */
using System;
using System.ComponentModel.Composition;

namespace BralaTro.ExpressionBuilder.Model
{
    [MetadataAttribute, AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ExpressionBuilderMetadata : ExportAttribute
    {
        public ExpressionBuilderMetadata()
            : base(typeof(IExpressionExtension))
        {
        }

        public string Name { get; set; }
        public string Description { get; set; }
        public string ImagePath { get; set; }
    }
}
