namespace SOLRELIO.UI
{
    /// <summary>
    /// A widget that can be shown inside a wizard.
    /// </summary>
    public interface IWizardWidget
    {
    }
}
