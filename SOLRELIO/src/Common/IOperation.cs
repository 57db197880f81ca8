using System;
using SOLRELIO.Localization;
using SOLRELIO.Network;

namespace SOLRELIO.Common
{
    /// <summary>
    /// An operation a screen runs on a button or an event (base class <see cref="SOLRELIO.DeviceUI.OperationBase"/>).
    /// </summary>
    public interface IOperation : IDisposable
    {
        string Name { get; set; }
        IDevice Device { get; set; }
        OperationDefinition OperationDefinition { get; set; }
        ControlDefinition ControlDefinition { get; set; }
        IResourceProvider ResourceProvider { get; }

        bool Execute();
    }
}
