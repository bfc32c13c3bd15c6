/*
 * Abstract root for extensions that uses each subclass's runtime type name as its Name.
 */
using BralaTro.ExpressionBuilder.Interfaces;

namespace BralaTro.ExpressionBuilder.BaseExtensions
{
    public abstract class ExpressionBase : IExpressionExtension
    {
        public string Name
        {
            get
            {
                return GetType().Name;
            }
        }
    }
}
