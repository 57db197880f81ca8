namespace SOLRELIO.Localization
{
    /// <summary>
    /// An object that follows a change of the language.
    /// </summary>
    public interface ILocalizable
    {
        void OnCultureChanged(string culture);
    }
}
