namespace BralaTro.ExpressionBuilder
{
    /// <summary>
    /// MEF contract under which builders, converters and items providers are exported
    /// (ExpressionBuilderMetadata) and imported by the expression editor.
    /// </summary>
    public interface IExpressionExtension
    {
    }
}
