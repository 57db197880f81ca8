namespace SOLRELIO.Feature
{
    /// <summary>Raised when a feature changes.</summary>
    public delegate void FeatureChangedDelegate(object sender, FeatureChangedEventArgs args);
}
