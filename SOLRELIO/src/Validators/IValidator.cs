using SOLRELIO.Network;

namespace SOLRELIO.Validators
{
    /// <summary>
    /// Checks a value before it is written (base class <see cref="Validator"/>).
    /// </summary>
    public interface IValidator
    {
        IDevice Device { set; }

        void InitializeValidator();
    }
}
