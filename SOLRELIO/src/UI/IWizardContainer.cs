namespace SOLRELIO.UI
{
    /// <summary>
    /// The container that hosts the pages of a wizard.
    /// </summary>
    public interface IWizardContainer
    {
    }
}
