// Interface of the SOLRELIO framework, written from its implementation (SOLRELIO.Controls.MethodWidget).

namespace SOLRELIO.UI
{
    /// <summary>
    /// The container that hosts the pages of a wizard.
    /// </summary>
    public interface IWizardContainer
    {
    }
}
