using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using SOLRELIO.Common;
using SOLRELIO.Network;
using SOLRELIO.Controls;
using SOLRELIO.Configuration;
using SOLRELIO.UI;
using ColumnDefinition = System.Windows.Controls.ColumnDefinition;
using RowDefinition = System.Windows.Controls.RowDefinition;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// Lays out child controls in rows from a GridDefinition; each child takes Prepend, Span and
    /// Append columns in order, and a child marked IsLast closes the row.
    /// </summary>
    public class GridLayout : Grid, IControl, IContainerControl
    {
        public bool _Enabled = true;
        public bool _Visible = true;



        /// <summary>
        /// Gets and sets the Container reference
        /// </summary>
        public SOLRELIO.UI.IDPIContainer Container
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the grid definition element loaded
        /// from the container configuration
        /// </summary>
        public ControlDefinition Definition
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Widget Controller
        /// </summary>
        public IWidgetController Controller
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Device this grid is related to
        /// </summary>
        public IDevice Device
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the Enabled state of the grid
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                // Dispatcher.Invoke blocks until the UI thread has applied IsEnabled, so a caller
                // on another thread sees the change done on return.
                if (!Dispatcher.CheckAccess())
                {

                    Dispatcher.Invoke(new Action(() =>
                    {
                        this.IsEnabled = value;
                    }));
                }
                else
                {
                    this.IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets the value of whether the 
        /// grid is visible on the screen.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
                // _Visible is stored before marshalling, so the getter reports the new value even
                // while the Invoke is still pending.
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        // Hidden grids collapse rather than hide, so they give up their row and
                        // column space.
                        Visibility = (_Visible == true) ? Visibility.Visible : Visibility.Collapsed;
                    }));
                }
                else
                {
                    Visibility = (_Visible == true) ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// The list of resource controls
        /// </summary>
        public ControlCollection ControlList
        {
            get;
            set;
        }

        public GridLayout()
        {
            ControlList = new ControlCollection();



        }

        /// <summary>
        /// Definition must be set before this is called; a non-empty Margin must hold four
        /// comma-separated numbers, as in "5,0,5,0", or Convert and the indexing throw.
        /// </summary>
        public void Initialize()
        {
            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                string[] s = Definition.Margin.Split(new[] { ',' });
                Margin = new Thickness(Convert.ToDouble(s[0]), Convert.ToDouble(s[1]), Convert.ToDouble(s[2]), Convert.ToDouble(s[3]));
            }
            // If Definition is not a GridDefinition the cast yields null and BuildLayout throws on
            // ColumnCount.
            BuildLayout(Definition as GridDefinition);


            // Local tab navigation keeps Tab cycling among this grid's children before it moves to
            // the next container.
            KeyboardNavigation.SetTabNavigation(this, KeyboardNavigationMode.Local);
            IsEnabled = Definition.Enabled;
        }

        private void BuildLayout(GridDefinition gridDefinition)
        {

            
            // Registration comes first so the grid is known to the device before any child is
            // created through the factory.
            Device.RegisterControlWithRule(this);
            for (int i = 0; i < gridDefinition.ColumnCount; i++)
            {
                ColumnDefinition col = new ColumnDefinition();
                // A Width of -1 gives every column an equal star share; any other width gives
                // every column that many pixels.
                if (Definition.Width == -1)
                    col.Width = new GridLength(1, GridUnitType.Star);
                else
                    col.Width = new GridLength(Definition.Width, GridUnitType.Pixel);
                ColumnDefinitions.Add(col);
            }
            // One Auto row always exists, so an empty definition still yields a single row.
            RowDefinition firstRow = new RowDefinition();
            firstRow.Height = new GridLength(1, GridUnitType.Auto);
            RowDefinitions.Add(firstRow);
            int cols = 0;
            int r = 0;
            foreach(IConfigurationElement element in gridDefinition.Children)
            {
                ControlDefinition cDef = element as ControlDefinition;
                UIElement control = Device.ControlFactory.CreateControl(Controller, this, cDef) as UIElement;
                // Prepend and Append columns only advance the column index; the placeholder
                // TextBlocks are never added to Children, so those cells stay empty.
                if (cDef.Prepend > 0)
                {
                    TextBlock addition = new TextBlock();
                    Grid.SetColumn(addition, cols);
                    Grid.SetRow(addition, r);
                    Grid.SetColumnSpan(addition, cDef.Prepend);
                    cols += cDef.Prepend;
                }
                // Example: Prepend 1, Span 2, Append 1 places the control at column 1 spanning 2,
                // and the next child starts at column 4.
                Grid.SetColumn(control, cols);
                Grid.SetRow(control, r);
                Grid.SetColumnSpan(control, cDef.Span);
                Children.Add(control);
                cols += cDef.Span;
                if (cDef.Append > 0)
                {
                    TextBlock addition = new TextBlock();
                    Grid.SetColumn(addition, cols);
                    Grid.SetRow(addition, r);
                    Grid.SetColumnSpan(addition, cDef.Append);
                    cols += cDef.Append;
                }
                // Each IsLast adds another Auto row, so a definition whose last child is IsLast
                // ends with one empty trailing row.
                if (cDef.IsLast)
                {
                    RowDefinition newRow = new RowDefinition();
                    newRow.Height = new GridLength(1, GridUnitType.Auto);
                    RowDefinitions.Add(newRow);
                    r++;
                    cols = 0;
                }
            }

        }

        /// <summary>
        /// Adding controls is not supported by the grid
        /// </summary>
        /// <param name="controlDefinition"></param>
        public void AddControl(ControlDefinition controlDefinition)
        {
            throw new NotSupportedException();
        }



        /// <summary>
        /// Removing controls is not supported by the grid
        /// </summary>
        /// <param name="name"></param>
        public void RemoveControl(string name)
        {
            throw new NotSupportedException();
        }

 

        /// <summary>
        /// Called when the grid is closing
        /// </summary>
        public void Close()
        {
            // Close only unregisters from the device; children and ControlList stay until Dispose.
            Device.RemoveControl(this);
        }

        /// <summary>
        /// Called when a culture change is requited 
        /// on the grid controls
        /// </summary>
        /// <param name="culture"></param>
        public void OnCultureChanged(string culture)
        {
        }


        /// <summary>
        /// diposes the grid
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// diposes the grid
        /// </summary>
        public virtual void Dispose(bool disposable)
        {
            // Unregistration happens here as well as in Close, so disposing an unclosed grid still
            // removes it from the device.
            if (disposable == true)
            {
                if (ControlList != null)
                {
                    ControlList.Dispose();
                    ControlList = null;
                }
                if (Children != null)
                    Children.Clear();


                if (Device != null)
                {
                    Device.RemoveControl(this);
                    Device = null;
                }
                Controller = null;
                Container = null;
                Definition = null;
            }
          
        }

    }
}
