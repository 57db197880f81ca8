/*
 * An Image control configured from an ImageDefinition. Initialize loads the definition's source
 * path and applies its margin, size and alignment strings, and it stores the definition in the
 * CurrentStateDefinition dependency property so bindings can reach it. Enabled, Visible and
 * SetImage move writes made on another thread onto the control's dispatcher thread, and Visible
 * maps its flag to Visible or Collapsed. Close removes the control from its Device, and Dispose
 * clears the references to the definition, device and controller.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using SOLRELIO.Common;
using System.Windows.Media;
using System.Windows.Threading;
using SOLRELIO.UI;
using SOLRELIO.Network;
using SOLRELIO.Localization;
using SOLRELIO.Configuration;
#pragma warning disable 1591
namespace SOLRELIO.Controls
{
    public class ImageControl : Image, IControl, IDisposable, ILocalizable
    {
        /// <summary>
        /// will be used to set the image dependency property when the set image method is called
        /// </summary>
        public static readonly DependencyProperty CurrentStateDefinitionProperty =
            DependencyProperty.Register("CurrentStateDefinition", typeof(ImageDefinition),
                typeof(ImageControl), new UIPropertyMetadata());
        /// <summary>
        /// A stored flag only; nothing in this class applies it to IsEnabled.
        /// </summary>
        public bool _Enabled;
        public bool _Visible;
        public ImageControl()
        {
        }
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                // A write from another thread runs synchronously through Dispatcher.Invoke, so the
                // field is set before the setter returns.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke((Action)(() => _Enabled = value));
                }
                else
                {
                    _Enabled = value;
                }
            }
        }
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                // _Visible is set right away on the calling thread, while Visibility itself
                // changes on the dispatcher thread.
                _Visible = value;
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke((Action)(() => Visibility = (value) ? Visibility.Visible : Visibility.Collapsed));
                }
                else
                {
                    Visibility = (value) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
        public ControlDefinition Definition { set; get; }
        public IWidgetController Controller { set; get; }
        public IDevice Device { set; get; }
        public ImageDefinition CurrentStateDefinition
        {
            get
            {
                return (ImageDefinition)GetValue(CurrentStateDefinitionProperty);
            }

            set
            {
                SetValue(CurrentStateDefinitionProperty, value);
            }
        }
        public void Initialize()
        {
            // Only an ImageDefinition configures this control; for null or any other definition
            // type, Initialize returns with nothing applied.
            ImageDefinition layout = Definition as ImageDefinition;
            if (layout == null)
            {
                return;
            }
            // An image with no imageSource gets its source from the page that shows it.
            if (!String.IsNullOrEmpty(layout.ImageSource))
                Source = GetImageSource(layout.ImageSource);
            CurrentStateDefinition = layout;


            if (!String.IsNullOrWhiteSpace(Definition.Margin))
            {
                string[] margin = Definition.Margin.Split(',');
                Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }
            // A value of -1 means the size is unset, so the WPF default sizing stays in place.
            if (Definition.Height != -1)
            {
                Height = Definition.Height;
                Height = (double)Definition.Height;
            }
            if (Definition.Width != -1)
            {
                Width = Definition.Width;
                Width = (double)Definition.Width;
            }
            // Alignment strings are lowercased before matching, so "Top" and "top" both select
            // VerticalAlignment.Top.
            if (!string.IsNullOrEmpty(Definition.VerticalAlignment))
                SetVerticalAlignment(Definition.VerticalAlignment.ToLower());
            if (!string.IsNullOrEmpty(Definition.HorizontalAlignment))
                SetHorizontalAlignment(Definition.HorizontalAlignment.ToLower());
            DataContext = this;
        }

        /// <summary>
        /// Sets HorizontalAlignment property for the control.
        /// </summary>
        /// <param name="hAlignment"></param>
        private void SetHorizontalAlignment(string hAlignment)
        {
            // A value outside the four cases leaves HorizontalAlignment unchanged.
            switch (hAlignment)
            {
                case "left":
                    HorizontalAlignment = HorizontalAlignment.Left;
                    break;
                case "right":
                    HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case "center":
                    HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case "stretch":
                    HorizontalAlignment = HorizontalAlignment.Stretch;
                    break;
            }
        }

        /// <summary>
        /// gets the vertical alignment based on the configuration
        /// </summary>
        /// <param name="vAlignment"></param>
        private void SetVerticalAlignment(string vAlignment)
        {
            switch (vAlignment)
            {
                case "top":
                    VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "center":
                    VerticalAlignment = VerticalAlignment.Center;
                    break;
                case "stretch":
                    VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }
        }
        private delegate void SetImageSourceDelegate(BitmapImage image);
        /// <summary>
        /// sets image source dependency property with the associated bitmap image passed to it ny the binding factory when the binding occurs
        /// if it fails first time default image will be set
        /// </summary>
        /// <param name="image">bitmap image that has to be displayed</param>
        public void SetImage(BitmapImage image)
        {
            // On the UI thread the source is assigned directly. On any other thread the call goes
            // back into this method through Dispatcher.Invoke, which blocks the caller until it
            // has run on the UI thread.
            if (Dispatcher.CheckAccess())
            {
                try
                {
                    Source = image;
                }
                catch (Exception e1)
                {
                    Debug.Assert(false, e1.Message.ToString());
                    Log.Error("Exception Captured in SetImage ", e1);
                    // After a failure the same assignment is tried once more; a second failure is
                    // only asserted and logged, so no exception leaves this method.
                    try
                    {
                        Source = image;
                    }
                    catch (Exception e2)
                    {
                        Debug.Assert(false, e2.Message.ToString());
                        Log.Error("Exception1 Captured in SetImage ", e2);
                    }
                }
            }
            else
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new SetImageSourceDelegate(SetImage), new object[] { image });
            }
        }
        public System.Windows.Media.ImageSource GetImageSource(string imageSource)
        {
            BitmapImage bi3 = new BitmapImage();
            // BitmapImage.UriSource must be in a BeginInit/EndInit block.
            bi3.BeginInit();
            // The string must form a relative URI; otherwise the Uri constructor throws
            // UriFormatException.
            bi3.UriSource = new Uri(imageSource, UriKind.Relative);
            bi3.EndInit();
            return bi3;
        }
        public void Close()
        {
            // Device must still be set, so Close has to come before Dispose, which clears it.
            Device.RemoveControl(this);
        }
        /// <summary>
        /// Function to reapply labels with new (shared) language
        /// </summary>
        public void OnCultureChanged(string culture)
        {
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public virtual void Dispose(bool disposable)
        {
            // Only the managed path clears references; Dispose(false) does nothing.
            if (disposable==true)
            {
                if (Definition != null)
                    Definition = null;

                // Setting null writes through the dependency property, so bindings on
                // CurrentStateDefinition see null.
                if (CurrentStateDefinition != null)
                    CurrentStateDefinition = null;

                if (Device != null)
                {            
                    Device = null;
                }
          
                if (Controller != null)
                    Controller = null;
            }
        }
    }
}
