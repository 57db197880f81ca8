// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the definition a control is built from.
namespace uFdiUIP.Core
{
    /// <summary>
    /// The definition a control is built from. Each kind of control derives its own definition;
    /// the callers only test its type.
    /// </summary>
    public class ControlDefinition
    {
    }
}
