namespace SOLRELIO.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Shapes;
    using SOLRELIO.Core;
    using SOLRELIO.Data;
    using System.ComponentModel;
    using SOLRELIO.Common;
    using System.Diagnostics;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Interaction logic for TextControl.xaml
    /// </summary>
    public partial class TextControl : DataControl
    {
        #region Fields
        /// <summary>
        /// Mirrors txtValue.MaxLength, which the setter below keeps in step with this field.
        /// </summary>
        private int _MaxLength;
        #endregion //Fields

        #region Properties
        /// <summary>
        /// Gets or sets the enabled.
        /// </summary>
        /// <value>
        /// The enabled.
        /// </value>
        public override bool Enabled
        {
            get
            {
                return txtValue.IsEnabled;
            }
            set
            {
                txtValue.IsEnabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the length of the max.
        /// </summary>
        /// <value>
        /// The length of the max.
        /// </value>
        public int MaxLength
        {
            get
            {
                return _MaxLength;
            }
            set
            {
                _MaxLength = value;
                // WPF treats a TextBox MaxLength of 0 as no limit, so a definition with MaxLength
                // 0 leaves the box unbounded.
                txtValue.MaxLength = value;

            }
        }

        /// <summary>
        /// Set by OnKeyDown and read by OnKeyUp to spot a Ctrl+V paste across the two events.
        /// </summary>
        bool _isControlKeyDown = false;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is control key down.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is control key down; otherwise, <c>false</c>.
        /// </value>
        public bool IsControlKeyDown
        {
            get { return _isControlKeyDown; }
            set { _isControlKeyDown = value; }
        }
        #endregion //Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TextControl"/> class.
        /// </summary>
        public TextControl()
        {
            InitializeComponent();

            // Wired in code because the XAML hooks key, text input, mouse and focus events but not
            // TextChanged.
            txtValue.TextChanged += new TextChangedEventHandler(OnTextChanged);
        }
        #endregion //Constructor

        #region Interface Implementation

        /// <summary>
        /// Creates the control definition.
        /// </summary>
        /// <returns></returns>
        public override ControlDefinition CreateControlDefinition()
        {
            ControlDefinition controlDefinition = null;

            // Only Line, Wave and Plain produce a definition; any other ControlType leaves
            // controlDefinition null and the property copy below throws NullReferenceException.
            switch (ControlType)
            {

                case ControlStyle.Line:
                    controlDefinition = new LineTextDefinition();
                    break;
                case ControlStyle.Wave:
                    controlDefinition = new WaveTextDefinition();
                    break;
                case ControlStyle.Plain:
                    controlDefinition = new TextDefinition();
                    break;
                default:
                    break;
            }

            controlDefinition.Name = ControlName;
            controlDefinition.Label = ControlLabel;
            controlDefinition.Enabled = Enabled;
            controlDefinition.Visible = Visible;
            controlDefinition.IncludeIf = IncludeIf;

            return controlDefinition;
        }

        /// <summary>
        /// Applies the control state.
        /// </summary>
        protected override void ApplyControlState()
        {
        }

        /// <summary>
        /// Initializes the Properties and Events.
        /// </summary>
        public override void Initialize()
        {
            // Base initialization runs first so that Definition and DataItem are in place before
            // any of the reads below.
            base.Initialize();
            InitializeConverter();
            Enabled = Definition.Enabled;

            if (!string.IsNullOrEmpty(Definition.Background))
            {
                BrushConverter bc = new BrushConverter();
                Brush bbc = (Brush)bc.ConvertFrom(Definition.Background);
                txtValue.Background = bbc;
            }
            if (!string.IsNullOrEmpty(Definition.TextAlignment))
            {
                switch (Definition.TextAlignment.ToLower())
                {
                    case "center":
                        txtValue.TextAlignment = TextAlignment.Center;
                        break;
                    case "left":
                        txtValue.TextAlignment = TextAlignment.Left;
                        break;
                    case "right":
                        txtValue.TextAlignment = TextAlignment.Right;
                        break;
                }
            }

            // -1 marks an unset width; any other value overrides the layout width of the text box.
            if (Definition.Width != -1)
            {
                txtValue.Width = Definition.Width;
            }

            // MinWidth sizes the label, not the text box, so labels in a column can line up.
            if (Definition.MinWidth != -1)
            {
                txtLabel.Width = Definition.MinWidth;
            }

            if (!string.IsNullOrWhiteSpace(Definition.Margin))
            {
                // Expects exactly four comma separated numbers, left, top, right, bottom, as in
                // "5,0,5,0"; fewer entries throw IndexOutOfRangeException and non-numbers throw
                // FormatException.
                string[] margin = Definition.Margin.Split(',');
                this.Margin = new Thickness(Convert.ToDouble(margin[0]), Convert.ToDouble(margin[1]), Convert.ToDouble(margin[2]), Convert.ToDouble(margin[3]));
            }
            // An int's ToString is never null or empty, so this branch always runs and MaxLength
            // is always copied.
            if (!string.IsNullOrEmpty(Definition.MaxLength.ToString()))
            {
                MaxLength = Definition.MaxLength;
            }

            ApplyControlState();

            // The control binds to itself, so XAML bindings resolve against this control's
            // properties.
            DataContext = this;
            // Subscribed here and removed in Dispose; DataItem must be non-null at this point or
            // this line throws.
            DataItem.PropertyChanged += OnDataItemPropertyChanged;
        }

        private void OnDataChanged()
        {
            if (DataItem != null)
            {
                // IsHot marks the item as edited by the user; the validators and property handlers
                // clear it again when they replace the text.
                DataItem.IsHot = true;
            }
        }
        #endregion //Interface Implementation

        /// <summary>
        /// Closes this instance.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Validates the type of the float.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private bool ValidateFloatType(string text)
        {
            // Matches the empty string, "5.", ".5" and "1.25"; signs and exponents do not match.
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$"); //regex that matches decimal number.
            // Returns true on error, the inverse of a match, so every Validate*Type method reports
            // failure as true.
            return !regex.IsMatch(text);

        }

        /// <summary>
        /// Validates the control input.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private bool ValidateControlInput(string text)
        {
            bool isError = false;

            // DataType is compared case-sensitively; an unknown or null type is checked as an
            // integer.
            switch (Definition.DataType)
            {
                case "Int":
                case "Int8":
                case "UInt16":
                case "UInt32":
                case "UInt64":
                    isError = ValidateIntegerType(text);
                    break;
                case "Float":
                case "Double":
                    isError = ValidateFloatType(text);
                    break;
                case "String":
                    isError = ValidateStringType(text);
                    break;
                default:
                    isError = ValidateIntegerType(text);
                    break;
            }

            return isError;
        }

        /// <summary>
        /// Validates the type of the interger.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private bool ValidateIntegerType(string text)
        {
            // Matches digits only, including the empty string, so "-3" counts as an error here.
            Regex regex = new Regex("^[0-9]*$"); //regex that matches integer.
            return !regex.IsMatch(text);

        }

        /// <summary>
        /// Validates the type of the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <returns></returns>
        private bool ValidateStringType(string text)
        {
            // Unlike the numeric patterns, this one requires at least one character, so empty text
            // is an error.
            Regex regex = new Regex("^[A-Za-z0-9]+$"); //regex that matches alphanumeric text.
            return !regex.IsMatch(text);

        }

        /// <summary>
        /// Validates the intiger variable.
        /// </summary>
        /// <param name="textBox">The text box.</param>
        private void ValidateIntergerVariables(TextBox textBox)
        {
            // The range check is skipped unless both bounds are set and parse as int; the text
            // itself is left unchecked in that case.
            if (Definition.Minimum == null || Definition.Maximum == null)
            {
                return;
            }
            int minValue;
            if (!int.TryParse(Definition.Minimum.ToString(), out minValue))
            {
                return;
            }
            int maxValue;
            if (!int.TryParse(Definition.Maximum.ToString(), out maxValue))
            {
                return;
            }
            int enteredValue;
            // Text that does not parse, such as "12a", or that overflows int is replaced by the
            // default value.
            if (!int.TryParse(textBox.Text.ToString(), out enteredValue))
            {
                DataItem.IsHot = false;
                textBox.Text = Definition.DefaultValue;
            }
            else if (enteredValue < minValue || enteredValue > maxValue)
            {
                DataItem.IsHot = false;
                textBox.Text = Definition.DefaultValue;
            }
        }

        /// <summary>
        /// Validates the loat variables.
        /// </summary>
        /// <param name="textBox">The text box.</param>
        private void ValidateFloatVariables(TextBox textBox)
        {
            float enteredValue;
            // Unlike the integer path, the text is parsed before the bounds are checked, so bad
            // text resets to the default even when no range is set.
            if (!float.TryParse(textBox.Text.ToString(), out enteredValue))
            {
                DataItem.IsHot = false;
                textBox.Text = Definition.DefaultValue;
                return;
            }
            if (Definition.Minimum == null || Definition.Maximum == null)
            {
                return;
            }
            float minValue;
            if (!float.TryParse(Definition.Minimum.ToString(), out minValue))
            {
                return;
            }
            float maxValue;
            if (!float.TryParse(Definition.Maximum.ToString(), out maxValue))
            {
                return;
            }

            if (enteredValue < minValue || enteredValue > maxValue)
            {
                DataItem.IsHot = false;
                textBox.Text = Definition.DefaultValue;
            }
        }

        /// <summary>
        /// Called when [culture changed].
        /// </summary>
        /// <param name="culture">The culture.</param>
        public override void OnCultureChanged(string culture)
        {
            base.OnCultureChanged(culture);

            // Labels are reapplied after the base handler so that they pick up text for the new
            // culture.
            ApplyLabels();
        }

        /// <summary>
        /// Called when [key up].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || textBox.IsReadOnly) return;

            if (Key.Space == e.Key)
            {
                OnDataChanged();
            }
            // Ctrl+V is detected through the flag set on key down, because the Ctrl key has
            // already been pressed before V arrives.
            if (Key.V == e.Key && IsControlKeyDown == true)
            {
                OnDataChanged();
            }
            if (Key.X == e.Key && Keyboard.Modifiers == ModifierKeys.Control)
            {
                OnDataChanged();
            }
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                OnDataChanged();
            }
        }

        /// <summary>
        /// Called when [key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            Debug.WriteLine(e.Key);
            //Gets the current state of the control
            if (Key.LeftCtrl == e.Key || Key.RightCtrl == e.Key)
            {
                IsControlKeyDown = true;
            }
            else
            {
                IsControlKeyDown = false;
            }

            if (IsControlKeyDown == true && Key.V == e.Key)
            {
                OnDataChanged();
            }
            if (Key.X == e.Key && Keyboard.Modifiers == ModifierKeys.Control)
            {
                OnDataChanged();
            }
            if (e.Key == Key.Back || e.Key == Key.Delete)
            {
                OnDataChanged();
            }

            // A direct cast, unlike the as-casts elsewhere, so a sender that is not a TextBox
            // throws here before the null check.
            TextBox txtBox = (TextBox)sender;

            if (txtBox != null)
            {
                // Marking the event handled blocks all further key handling while the box is
                // read-only or disabled.
                if (txtBox.IsReadOnly || !txtBox.IsEnabled)
                {
                    e.Handled = true;
                    return;
                }
                // Numpad plus and minus are inserted by hand at the caret, with the caret moved
                // past them, and marked handled so the box does not insert them again.
                if (e.Key == Key.Add || e.Key == Key.Subtract)
                {
                    //handle numpads plus and numpadMin for negative numbers
                    string insertLocation = e.Key == Key.Add ? "+" : "-";
                    int caretIndex = txtBox.CaretIndex;

                    txtBox.Text = txtBox.Text.Insert(caretIndex, insertLocation);
                    txtBox.CaretIndex = caretIndex + 1;

                    OnDataChanged();
                    e.Handled = true;

                }
            }

        }

        /// <summary>
        /// Called when [preview text input].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.TextCompositionEventArgs"/> instance containing the event data.</param>
        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || textBox.IsReadOnly) return;
            // Any typed character marks the item hot before the text itself changes.
            OnDataChanged();
        }

        /// <summary>
        /// Called when [preview mouse down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click count above 2 means a triple click, which selects all of the text.
            if (e.ClickCount > 2)
            {
                txtValue.SelectAll();
                txtValue.Focus();
            }
        }

        /// <summary>
        /// Called when [text changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = e.OriginalSource as TextBox;

            // Validation runs only when a default value exists; the result goes into e.Handled,
            // which only stops the event from bubbling further and does not undo the edit.
            if (!e.Handled && DataItem != null && Definition.DefaultValue != null)
            {
                e.Handled = ValidateControlInput(textBox.Text);
            }
        }

        /// <summary>
        /// Called when [data item property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnDataItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Dispatcher.Invoke moves the change to the UI thread and blocks until it is done,
                // because DataItem can raise changes from other threads.
                Dispatcher.Invoke(new PropertyChangedEventHandler(OnProcessPropertyChanged), new object[] { sender, e });
            }
            catch (Exception err)
            {
                Log.Fatal("Exception captured while dataitem property changed in VATextControl", err);
            }
        }


        /// <summary>
        /// Called when [process property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnProcessPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DataItem dataItem = sender as DataItem;

            if (dataItem == null) return;

            if (e.PropertyName == "Visible")
            {
                Visible = dataItem.Visible;
            }
            else if (e.PropertyName == "UserValue" && Definition.DataType == "UInt16")
            {
                // "{0:0}" rounds to a whole number with no decimals, so 12.6 shows as "13".
                txtValue.Text = string.Format("{0:0}", dataItem.UserValue);
                // Cleared after the write because the item now holds the value shown, with no user
                // edit pending.
                dataItem.IsHot = false;
            }
            else if (e.PropertyName == "Value" && Definition.DataType == "UInt16")
            {
                txtValue.Text = string.Format("{0:0}", dataItem.Value);
                dataItem.IsHot = false;
            }
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null || Definition == null || Definition.DataType == null)
                return;

            // Empty text always falls back to the default, whatever the data type.
            if (string.IsNullOrEmpty(textBox.Text))
            {
                DataItem.IsHot = false;
                textBox.Text = Definition.DefaultValue;
            }
            else if (Definition.DataType.Equals("Float") || Definition.DataType.Equals("Double"))
            {
                ValidateFloatVariables(textBox);
            }
            else if (Definition.DataType.Equals("String"))
            {
                return;
            }
            else
            {
                ValidateIntergerVariables(textBox);
            }
        }



        #region Disposable

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="isDisposable">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (DataItem != null)
                {
                    DataItem.PropertyChanged -= OnDataItemPropertyChanged;
                    // The control disposes the DataItem as well as unsubscribing from it, so the
                    // item must not be used after this control is gone.
                    DataItem.Dispose();
                }

                // The handlers wired in XAML are removed here except LostFocus, which stays
                // attached.
                txtValue.KeyUp -= OnKeyUp;
                txtValue.KeyDown -= OnKeyDown;
                txtValue.PreviewTextInput -= OnPreviewTextInput;
                txtValue.PreviewMouseDown -= OnPreviewMouseDown;
                txtValue.TextChanged -= OnTextChanged;

                Resources.Clear();
            }
            base.Dispose(isDisposable);
        }
        #endregion //Disposable
    }
}
