/*
 * Read-only view matching the ExpressionBuilderMetadata attribute's properties, usable as a MEF
 * metadata view.
 */
namespace BralaTro.ExpressionBuilder.Interfaces
{
    public interface IExpressionBuilderMetadata
    {
        string Name { get; }
        string Description { get; }
        string ImagePath { get; }
    }
}
