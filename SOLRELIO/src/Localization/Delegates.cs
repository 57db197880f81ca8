namespace SOLRELIO.Localization
{
    /// <summary>Raised when the language changes; carries the new culture name.</summary>
    public delegate void LanguageChangedDelegate(string culture);
}
