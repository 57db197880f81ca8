/*
 * Turns control definitions into live WPF controls. SelectTemplate finds an application resource
 * keyed by the definition's TypeOf and returns it as a DataTemplate. CreateWidget and
 * CreateControl load that template, attach the definition, device and container, list the control
 * in its container and initialize it. CreateWidget also registers the control's controller with
 * the device. CreateControl goes through InitializeControl, which binds a widget controller and
 * then applies the enable and visible rules.
 */
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Localization;
using SOLRELIO.Network;
using SOLRELIO.UI;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
#pragma warning disable 1591
namespace SOLRELIO.Controls
{
    public class DeviceControlFactory : IControlFactory
    {
        /// <summary>
        /// This counter is static, so every factory draws from one sequence starting at 10000, and
        /// _LockObject guards it.
        /// </summary>
        private static int _TabOrder = 10000;
        private static object _LockObject = new object();

        /// <summary>
        /// Returns the current value and then increments it under the lock, so concurrent callers
        /// never share a number: the first call gets 10000 and the next gets 10001.
        /// </summary>
        public int GetTabOrder()
        {
            lock (_LockObject)
            {
                return _TabOrder++;
            }
        }
        
        public virtual DataTemplate SelectTemplate(object item)
        {
            if (item != null && item is ElementDefinition)
            {
                ElementDefinition element = item as ElementDefinition;
                if (element == null)
                {
                    System.Diagnostics.Debug.Assert(false);
                    Log.Error("ElementDefinition is not found");
                    return null;
                }

                // Application.FindResource throws when no resource has this key, so a missing
                // template surfaces as an exception. Null comes back only when the resource is not
                // a DataTemplate.
                object resource = System.Windows.Application.Current.FindResource(element.TypeOf);

                return resource as DataTemplate;
            }
            return null;
        }

        #region IControlFactory Members

        /// <summary>
        /// Unlike CreateControl, this method catches no exceptions and assigns no widget
        /// controller; the device comes from context.
        /// </summary>
        public IWidget CreateWidget(IDPIContainer dpiContainer, IDevice context, IContainerControl dpiContainerControl, ControlDefinition controlDefinition)
        {
            var template = this.SelectTemplate((object)controlDefinition);
            if (template == null)
            {
                System.Diagnostics.Debug.Assert(false);
                Log.Error(string.Format("ControlFactory::CreateWidget: DataTemplate is not found. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                return null;
            }

            UIElement element = (template.LoadContent() as UIElement);
            if (element == null)
            {
                System.Diagnostics.Debug.Assert(false);
                Log.Error(string.Format("ControlFactory::CreateWidget:Failed to load DataTemplate. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                return null;
            }

            // The container is set before Definition and Initialize so that it is available while
            // the control initializes.
            if (element is IControlEx)
            {
                IControlEx controlEx = element as IControlEx;
                controlEx.Container = dpiContainer;
            }

            if (element is IControl)
            {
                IControl ctrl = (element as IControl);
                ctrl.Definition = controlDefinition;
                ctrl.Device = context;

                if (dpiContainerControl != null && dpiContainerControl.ControlList != null)
                {
                    dpiContainerControl.ControlList.Add(ctrl);
                }
                else
                {
                    Log.Error("ControlFactory::CreateWidget::Failed to add control to IContainerControl list.");
                }
                // Initialize runs after the control is listed in the container. Controller is read
                // only after Initialize, and the cast yields null if it is not an
                // IWidgetController.
                ctrl.Initialize();

                context.AddWidget(ctrl.Controller as IWidgetController);

                // An IControl that is not an IWidget yields null here, even though it has already
                // been initialized and listed.
                return element as IWidget;
            }
            else
            {
                System.Diagnostics.Debug.Assert(false);
                Log.Error(string.Format("ControlFactory::CreateWidget:Control is not a IControl: Name = {0}, type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                return null;
            }
        }

        /// <summary>
        /// The last write wins: Definition.Enabled, then Access, then EnableIf. Access compares
        /// case-sensitively: "Read" disables, "ReadWrite" enables, and anything else keeps
        /// Definition.Enabled. A non-blank EnableIf overrides both with the device's feature-set
        /// match. For example, Enabled true with Access "Read" and a blank EnableIf ends disabled.
        /// </summary>
        public virtual void ApplyEnableRule(IControl DPIControl)
        {
            if (DPIControl == null)
            {
                System.Diagnostics.Debug.Assert(false, "DPI Contorl is null");
                return;
            }

            if (DPIControl.Definition == null)
            {
                System.Diagnostics.Debug.Assert(false, "DPI Contorl is null");
                return;
            }

            DPIControl.Enabled = DPIControl.Definition.Enabled;

            if (String.IsNullOrEmpty(DPIControl.Definition.Access) == false)
            {
                if (DPIControl.Definition.Access == "Read")
                {
                    DPIControl.Enabled = false;
                }
                if (DPIControl.Definition.Access == "ReadWrite")
                {
                    DPIControl.Enabled = true;
                }
            }
            // A whitespace-only EnableIf is ignored, while Access is skipped only when it is null
            // or empty.
            if (String.IsNullOrWhiteSpace(DPIControl.Definition.EnableIf) == false)
            {
                DPIControl.Enabled = DPIControl.Device.IsFeatureSetMatch(DPIControl.Definition.EnableIf);
            }
        }

        /// <summary>
        /// Follows the same pattern as ApplyEnableRule without Access: Definition.Visible applies
        /// unless VisibleIf is non-blank, in which case the feature-set match replaces it.
        /// </summary>
        public void ApplyVisibleRule(IControl DPIControl)
        {
            if (DPIControl == null)
            {
                System.Diagnostics.Debug.Assert(false, "DPI Contorl is null");
                return;
            }

            if (DPIControl.Definition == null)
            {
                System.Diagnostics.Debug.Assert(false, "DPI Contorl is null");
                return;
            }

            DPIControl.Visible = DPIControl.Definition.Visible;

            if (String.IsNullOrWhiteSpace(DPIControl.Definition.VisibleIf) == false)
            {
                DPIControl.Visible = DPIControl.Device.IsFeatureSetMatch(DPIControl.Definition.VisibleIf);
            }
        }


        /// <summary>
        /// An element that is not an IControl returns null, though it may still take
        /// containerControl's container if it is an IControlEx. Exceptions are logged, and the
        /// element is returned anyway, possibly only partly initialized.
        /// </summary>
        public IControl InitializeControl(IControl element, IWidgetController widget, IContainerControl containerControl, ControlDefinition controlDefinition)
        {
            UIElement uiElement = element as UIElement;
            try
            {
                if (uiElement is IControlEx)
                {
                    IControlEx controlex = uiElement as IControlEx;
                    if (containerControl != null)
                    {
                        IControlEx containerControlex = containerControl as IControlEx;
                        if (containerControlex != null)
                        {
                            controlex.Container = containerControlex.Container;
                        }
                    }
                }

                if (uiElement is IControl)
                {
                    IControl ctrl = (uiElement as IControl);
                    ctrl.Definition = controlDefinition;
                    ctrl.Controller = widget;
                    ctrl.Device = widget.Device;

                    if (containerControl != null)
                    {
                        // Duplicates are detected by definition name, so a same-named control is
                        // not listed again but is still added to the widget.
                        if (containerControl.ControlList.Contains(ctrl.Definition.Name) == false)
                        {
                            containerControl.ControlList.Add(ctrl);
                        }
                    }

                    // The control joins the widget and initializes before rule registration, and
                    // the rules run last, so their Enabled and Visible values are the final ones
                    // set here.
                    widget.AddControl(ctrl);
                    ctrl.Initialize();
                    ctrl.Device.RegisterControlWithRule(ctrl);
                    this.ApplyEnableRule(ctrl);
                    this.ApplyVisibleRule(ctrl);

                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.Message);
                System.Diagnostics.Debug.Assert(false);
                Log.Error(string.Format("Failed to InitializeControl. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf), ex);

            }
            return uiElement as IControl;
        }

        public IControl CreateControl(IWidgetController widget, IContainerControl dpiContainer, ControlDefinition controlDefinition)
        {
            try
            {
                var template = this.SelectTemplate((object)controlDefinition);
                if (template == null)
                {
                    System.Diagnostics.Debug.Assert(false);
                    Log.Error(string.Format("DataTemplate is not found. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                    return null;
                }

                UIElement element = (template.LoadContent() as UIElement);
                if (element == null)
                {
                    System.Diagnostics.Debug.Assert(false);
                    Log.Error(string.Format("Failed to load DataTemplate. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf));
                    return null;
                }

                if (element is IContainerControl && element != null)
                {
                    // Continue lets Tab move through the container's children and leave past its
                    // last child.
                    element.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Continue);
                }


                // Exceptions from FindResource or template loading reach the catch below and yield
                // null.
                IControl iControl = InitializeControl(element as IControl, widget, dpiContainer, controlDefinition);

                return iControl;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Assert(false, ex.Message);
                System.Diagnostics.Debug.Assert(false);
                Log.Error(string.Format("Failed to CreateControl. Name = {0}, Type = {1}", controlDefinition.Name, controlDefinition.TypeOf), ex);
            }
            return null;
        }
        #endregion
    }
}
