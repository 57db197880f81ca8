using uFdiUIP.Core;

namespace ZALREVAN_ButterflyDiagnosticsUIP.Control
{
    /// <summary>
    /// Definition of the butterfly diagnostics control. The control reads no settings from it (its
    /// labels come from the device's resources); it only checks the definition's type.
    /// </summary>
    public class ButterflyDiagnosticsControlDefinition : ControlDefinition
    {
    }
}
