// Plain stand-in for the uFdiUIP framework, written from this project's callers (not the vendor's code):
// the interfaces of a control, its container and its controller.
using System;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Delegates;
using uFdiUIP.Core.Device;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;

namespace uFdiUIP.Core.UI
{
    /// <summary>The container a control is placed in.</summary>
    public interface IDPIContainer
    {
    }

    /// <summary>Reads the device for a control.</summary>
    public interface IWidgetController
    {
        /// <summary>The device model read.</summary>
        IDeviceModel Device { get; }

        /// <summary>Reads device parameters; the callback receives one result per specifier.</summary>
        /// <param name="context">Mode and priority of the read.</param>
        /// <param name="readSpecifiers">The parameters to read.</param>
        /// <param name="callback">Receives the results.</param>
        void ReadAsync(OperationContext context, DpiList<ReadSpecifier> readSpecifiers, ReadAsyncCallback callback);
    }

    /// <summary>A control of a device UI as its container drives it.</summary>
    public interface IControl
    {
        /// <summary>The container the control is placed in.</summary>
        IDPIContainer Container { get; set; }

        /// <summary>The definition the control was built from.</summary>
        ControlDefinition Definition { get; set; }

        /// <summary>The controller the control reads the device through.</summary>
        IWidgetController Controller { get; set; }

        /// <summary>The device model.</summary>
        IDeviceModel Device { get; set; }

        /// <summary>Whether the control takes input.</summary>
        bool Enabled { get; set; }

        /// <summary>Whether the control is shown.</summary>
        bool Visible { get; set; }

        /// <summary>Whether the control offers to close its widget.</summary>
        bool EnableCloseWidget { get; set; }

        /// <summary>Whether the control holds changes not yet written.</summary>
        bool IsDirty { get; }

        /// <summary>The logger of the control.</summary>
        ILogger Logger { get; set; }

        /// <summary>Called once the control's definition, device, controller and logger are set.</summary>
        void Initialize();

        /// <summary>Called when the control is closed.</summary>
        void Close();

        /// <summary>Adds a child control built from a definition.</summary>
        /// <param name="controlDefinition">The child's definition.</param>
        void AddControl(ControlDefinition controlDefinition);

        /// <summary>Removes a child control.</summary>
        /// <param name="name">The child's name.</param>
        void RemoveControl(String name);
    }
}
