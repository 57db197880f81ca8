// Kind of change of a feature of the SOLRELIO framework, written from its callers.
namespace SOLRELIO.Feature
{
    /// <summary>
    /// Kind of change a <see cref="FeatureChangedEventArgs"/> reports.
    /// </summary>
    public enum FeatureActionType
    {
    }
}
