namespace SOLRELIO.Feature
{
    /// <summary>
    /// An expression over features (implemented by <see cref="FeatureExpression"/>).
    /// </summary>
    public interface IExpression
    {
    }
}
