namespace SOLRELIO.Feature
{
    /// <summary>
    /// Kind of change a <see cref="FeatureChangedEventArgs"/> reports.
    /// </summary>
    public enum FeatureActionType
    {
    }
}
