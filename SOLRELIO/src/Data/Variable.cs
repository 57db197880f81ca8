/*
 * Wraps one named device value together with its configuration. Initialize pulls the definition
 * from the device and resolves the unit variable, the formatter and the related variables to
 * refresh. UpdateValue records new readings and queues the variable on the device's
 * change-notification queue, and FireValueChanged separately raises the event to subscribers. The
 * IPrintable members turn the raw value into localized text, enumeration labels and unit strings
 * through the device's resource provider and configuration. Construction must be followed by
 * Initialize before the definition-dependent members are used, and Dispose releases the
 * definition, enumeration, unit, formatter and refresh variables.
 */
using System;
using System.Text;
using SOLRELIO.Common;
using SOLRELIO.Configuration;
using SOLRELIO.Network;
using System.Linq;
using SOLRELIO.Localization;

namespace SOLRELIO.Data
{
    public class Variable : IVariable, IDisposable, IPrintable
    {
        /// <summary>
        /// Subscribers are kept in the private _ValueChanged delegate, which Close clears and
        /// FireValueChanged invokes.
        /// </summary>
        public event ValueChangedDelegate ValueChanged
        {
            add
            {
                _ValueChanged += value;
            }
            remove
            {
                _ValueChanged -= value;
            }
        }

        protected IDevice _Device;

        public IDevice Device
        {
            get { return _Device; }
            protected set { _Device = value; }
        }

        private string _Name;

        public string Name
        {
            get { return _Name; }
            protected set { _Name = value; }
        }

        private object _OldValue;

        public object OldValue
        {
            get { return _OldValue; }
            protected set { _OldValue = value; }
        }

        private object _Value;

        public object Value
        {
            get { return _Value; }
            protected set { _Value = value; }
        }

        private DateTime _Updated;

        /// <summary>
        /// Stamped on every UpdateValue call, whether or not the value differs.
        /// </summary>
        public DateTime Updated
        {
            get { return _Updated; }
            protected set { _Updated = value; }
        }

        private VariableDefinition _Definition;

        public VariableDefinition Definition
        {
            get { return _Definition; }
            protected set { _Definition = value; }
        }

        private EnumerationDefinition _Enumeration;

        public EnumerationDefinition Enumeration
        {
            get { return _Enumeration; }
            protected set { _Enumeration = value; }
        }

        private IVariable _Unit;

        public IVariable Unit
        {
            get { return _Unit; }
            protected set { _Unit = value; }
        }

        private VariableCollection _RefreshVariables;

        /// <summary>
        /// Filled by Initialize with the variables named under the definition's relational
        /// collection; Dispose disposes the collection and every variable in it.
        /// </summary>
        public VariableCollection RefreshVariables
        {
            get { return _RefreshVariables; }
            protected set { _RefreshVariables = value; }
        }

        private bool _IsExpired;

        public bool IsExpired
        {
            get { return _IsExpired; }
            protected set { _IsExpired = value; }
        }

        private bool _IsCacheable;

        public bool IsCacheable
        {
            get { return _IsCacheable; }
            protected set { _IsCacheable = value; }
        }


        private IValueFormatter _Formatter;

        public IValueFormatter Formatter
        {
            get { return _Formatter; }
            protected set { _Formatter = value; }
        }

        private DateTime _LastReadTimeStamp;

        /// <summary>
        /// UpdateValue sets this only when the new value is not the same reference as the old one.
        /// </summary>
        public DateTime LastReadTimeStamp
        {
            get { return _LastReadTimeStamp; }
            protected set { _LastReadTimeStamp = value; }
        }

        ValueChangedDelegate _ValueChanged;

        /// <summary>
        /// Removes every subscriber at once, so later FireValueChanged calls raise nothing until
        /// handlers are added again.
        /// </summary>
        public void Close()
        {
            _ValueChanged = null;
        }

        /// <summary>
        /// -1 means no unit code is known yet; the UnitCode getter retries the lookup for as long
        /// as it stays -1.
        /// </summary>
        private int _unitCode = -1;

        /// <summary>
        /// Only stores the name and device; the definition and every related member stay null until
        /// Initialize runs.
        /// </summary>
        public Variable(string name, IDevice device)
        {
            Name = name;
            Device = device;
            RefreshVariables = new VariableCollection();
        }

        /// <summary>
        /// Device must be set, since the definition and every related object are looked up through
        /// it by name. If no definition exists for Name, all other members keep their defaults.
        /// </summary>
        public virtual void Initialize()
        {
            Definition = Device.GetVariableDefinition(Name);

            if (Definition != null)
            {
                IsCacheable = Definition.IsCacheable;
                IsExpired = Definition.IsExpired;

                if (!string.IsNullOrEmpty(Definition.Unit))
                {
                    Unit = Device.GetVariable(Definition.Unit);
                }

                if (!string.IsNullOrEmpty(Definition.Formatter))
                {
                    Formatter = Device.GetFormatter(Definition.Formatter);
                }

                if (Definition.Children != null)
                {
                    // The match is on the exact runtime type, so a subclass of
                    // RelationalVariableCollectionDefinition is not picked up, and only the first
                    // matching child is used.
                    RelationalVariableCollectionDefinition relationalVariableCollectionDefinition = Definition.Children.Where(C => C.GetType().Equals(typeof(RelationalVariableCollectionDefinition))).FirstOrDefault() as RelationalVariableCollectionDefinition;
                    if (relationalVariableCollectionDefinition != null)
                    {
                        if (relationalVariableCollectionDefinition.Children != null)
                        {
                            IVariable variable;
                            foreach (ElementDefinition child in relationalVariableCollectionDefinition.Children)
                            {
                                // Null entries are skipped; each remaining child's name is
                                // resolved through the device and added, and the keyed collection
                                // throws if two children resolve to variables with the same name.
                                if (child == null)
                                    continue;

                                variable = Device.GetVariable(child.Name);
                                RefreshVariables.Add(variable);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shifts the current value into OldValue before storing the new one. The != test compares
        /// object references, so two separately boxed equal numbers count as a change while the
        /// same instance passed twice does not. Only a change stamps LastReadTimeStamp and queues
        /// this variable on the device, when the device has a queue; raising the event is left to
        /// FireValueChanged.
        /// </summary>
        public void UpdateValue(Object value)
        {
            OldValue = Value;
            Value = value;
            Updated = DateTime.Now;

            if (OldValue != Value)
            {
                LastReadTimeStamp = System.DateTime.Now;
                if (Device != null && Device.PublishChangeNotificationQueue != null)
                {
                    Device.PublishChangeNotificationQueue.Enqueue(this);
                }
            }
        }

        /// <summary>
        /// Does nothing without subscribers. Old and new values are compared by their string forms
        /// with null read as empty, so old 5 and a separately boxed new 5, or null followed by an
        /// empty string, raise no event.
        /// </summary>
        public void FireValueChanged()
        {
            if (_ValueChanged != null)
            {
                string valueString = Value == null ? string.Empty : Value.ToString();
                string oldValueString = OldValue == null ? string.Empty : OldValue.ToString();
                if (!valueString.Equals(oldValueString))
                {
                    _ValueChanged(this, new ValueChangedEventArgs(Value, OldValue));
                }
            }
        }


        /// <summary>
        /// Forwards only the result's Value; nothing else from the result is stored.
        /// </summary>
        public void UpdateValue(ItemValueResult valueResult)
        {
            UpdateValue(valueResult.Value);
        }


        #region IPrintable
        public bool IsPrintable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Reads the label from the definition, empty when there is none; setting it writes into
        /// the definition object itself, so Definition must be present.
        /// </summary>
        public string Title
        {
            get
            {
                return (Definition != null) ? Definition.Label : string.Empty;
            }
            set
            {
                Definition.Label = value;
            }
        }

        /// <summary>
        /// Empty when either the value or the definition is missing.
        /// </summary>
        public string Text
        {
            get
            {
                string result = string.Empty;
                if ((Value != null) && (Definition != null))
                {
                    // The value's string form is matched against the enumeration's items, so a
                    // value 2 matching an item for "2" yields that item's localized label; without
                    // the enumeration or a matching item the raw string is returned.
                    if ( Definition is EnumVariableDefinition )
                    {
                        EnumerationDefinition enumeration = Device.GetEnumeration(Definition.Enum);
                        if (enumeration != null)
                        {
                            EnumItemDefinition enumListItemDef = enumeration.GetItemMatchingValue(this.Value.ToString());
                            if (enumListItemDef != null)
                            {
                                result = Device.ResourceProvider.GetString(enumListItemDef.Label);
                                return result;
                            }
                        }
                    }

                    result = Value.ToString();
                }

                return result;
            }
        }

        /// <summary>
        /// A fixed unit returns the localized text of its stored value; otherwise the unit
        /// variable's current value is read as an integer code. Reading this property also stores
        /// that code in UnitCode, replacing any cached one, and Convert.ToInt32 throws if the unit
        /// value cannot be converted.
        /// </summary>
        public string UnitText
        {
            get
            {
                if (Definition != null)
                {
                    if (!string.IsNullOrEmpty(Definition.Unit))
                    {
                        VariableDefinition unitDefinition = Device.GetVariableDefinition(Definition.Unit);
                        if (unitDefinition != null)
                        {
                            if (unitDefinition is FixedUnitVariableDefinition)
                            {
                                string result = Device.ResourceProvider.GetString(unitDefinition.Value);
                                return result;
                            }

                            IVariable unitWrapper = Device.GetOrCreateVariable(unitDefinition.Name);
                            if (unitWrapper != null && unitWrapper.Value != null)
                            {
                                this.UnitCode = Convert.ToInt32(unitWrapper.Value);
                                // Codes 255 and 253 take their text from the variable named in
                                // SpecialUnit, or the literal "Special" when none is configured;
                                // if that variable has no value, the result falls through to an
                                // empty string.
                                if (unitWrapper.Value.ToString() == "255" || unitWrapper.Value.ToString() == "253")
                                {
                                    if (string.IsNullOrEmpty(unitDefinition.SpecialUnit))
                                    {
                                        return "Special";
                                    }

                                    IVariable special = Device.GetOrCreateVariable(unitDefinition.SpecialUnit);
                                    if (special.Value != null)
                                    {
                                        string unit = special.Value.ToString();
                                        return unit;
                                    }
                                }
                                else
                                {
                                    // Any other code is mapped to a resource key by the device
                                    // configuration from this variable's name and the code, then
                                    // localized.
                                    string unitStringKey = Device.FDADeviceConfiguration.GetUnitText(this.Name, UnitCode);
                                    string result = Device.ResourceProvider.GetString(unitStringKey);
                                    return result;
                                }
                            }
                        }
                    }
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Depends only on whether a value has been stored, not on the definition.
        /// </summary>
        public string Status
        {
            get
            {
                return Value != null ? "ok" : "error";
            }
        }

        /// <summary>
        /// Localized definition description, or the literal "Error" when Initialize found no
        /// definition.
        /// </summary>
        public string Description
        {
            get
            {
                return Definition != null ? Device.ResourceProvider.GetString(Definition.Description) : "Error";
            }
        }

        /// <summary>
        /// Computed lazily by GetUnitCode and cached; since GetUnitCode returns -1 when no code can
        /// be read, the lookup repeats on each read until it succeeds, so a unit variable holding 7
        /// caches 7. UnitText can overwrite the cached code.
        /// </summary>
        public int UnitCode
        {
            get
            {
                if (this._unitCode != -1)
                    return this._unitCode;
                else
                {
                    this._unitCode = GetUnitCode();
                    return this._unitCode;
                }
            }
            private set
            {
                this._unitCode = value;
            }
        }

        /// <summary>
        /// Returns the localized description of the definition named by Definition.Unit, or empty
        /// when no such definition exists; Definition must be set before this is read.
        /// </summary>
        public string UnitDescription
        {
            get
            {
                VariableDefinition unitDefinition = Device.GetVariableDefinition(Definition.Unit);
                if (unitDefinition != null)
                {
                    string description = Device.ResourceProvider.GetString(unitDefinition.Description);
                    return description;
                }
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns -1 when there is no unit name, no unit definition, a fixed unit, or no current
        /// unit value; otherwise the unit variable's value converted to int. Unlike UnitText it
        /// gives no special handling to 255 or 253.
        /// </summary>
        private int GetUnitCode()
        {
            int unitcode = -1;
            if (!string.IsNullOrEmpty(Definition.Unit))
            {
                VariableDefinition unitDefinition = Device.GetVariableDefinition(Definition.Unit);
                if (unitDefinition != null)
                {
                    if (!(unitDefinition is FixedUnitVariableDefinition))
                    {
                        IVariable unitWrapper = Device.GetOrCreateVariable(unitDefinition.Name);
                        if (unitWrapper != null && unitWrapper.Value != null)
                        {
                            unitcode = Convert.ToInt32(unitWrapper.Value);
                        }
                    }
                }
            }
            
            return unitcode;
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Runs the managed cleanup and suppresses finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposable is true, each owned object is disposed and its reference cleared, so a
        /// second call finds nulls and does nothing more.
        /// </summary>
        protected virtual void Dispose(bool disposable)
        {
            if (disposable)
            {
                if (Definition != null)
                {
                    Definition.Dispose();
                    Definition = null;
                }

                if (Enumeration != null)
                {
                    Enumeration.Dispose();
                    Enumeration = null;
                }

                if (Unit != null)
                {
                    Unit.Dispose();
                    Unit = null;
                }

                if (RefreshVariables != null)
                {
                    RefreshVariables.Dispose();
                    RefreshVariables = null;
                }

                if (Formatter != null)
                {
                    Formatter.Dispose();
                    Formatter = null;
                }   
            }
        }
        #endregion
    }

    public class EnumVariable : Variable
    {
        public EnumVariable(string name, IDevice device)
            : base(name, device)
        {
        }

        /// <summary>
        /// Adds the enumeration named in the definition to the base lookup; Definition must have
        /// been found by base.Initialize, since it is read here without a check.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (!string.IsNullOrEmpty(Definition.Enum))
            {
                Enumeration = Device.GetEnumeration(Definition.Enum);
            }
        }
    }

    /// <summary>
    /// Adds nothing to Variable beyond its type.
    /// </summary>
    public class FixedVariable : Variable
    {
        public FixedVariable(string name, IDevice device)
            : base(name, device)
        {
        }
    }

    /// <summary>
    /// Adds nothing to EnumVariable beyond its type.
    /// </summary>
    public class UnitVariable : EnumVariable
    {

        public UnitVariable(string name, IDevice device)
            : base(name, device)
        {
        }
    }

}
