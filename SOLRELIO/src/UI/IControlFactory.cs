/*
 * Declares how screens are built. CreateWidget makes a widget for a device inside a container
 * control, CreateControl makes a control for a widget from its definition, and InitializeControl
 * sets up an already created element and returns the control.
 */
using SOLRELIO.Common;
using SOLRELIO.Network;

namespace SOLRELIO.UI
{
    /// <summary>
    /// Creates the controls and widgets of the screens (implemented by SOLRELIO.Controls.DeviceControlFactory).
    /// </summary>
    public interface IControlFactory
    {
        int GetTabOrder();
        IWidget CreateWidget(IDPIContainer dpiContainer, IDevice context, IContainerControl dpiContainerControl, ControlDefinition controlDefinition);
        IControl CreateControl(IWidgetController widget, IContainerControl dpiContainer, ControlDefinition controlDefinition);
        IControl InitializeControl(IControl element, IWidgetController widget, IContainerControl containerControl, ControlDefinition controlDefinition);
    }
}
