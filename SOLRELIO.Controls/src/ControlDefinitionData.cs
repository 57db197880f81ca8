namespace SOLRELIO.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    /// <summary>
    /// Specification used to construct widgets from XML.
    /// </summary>
    public class ControlDefinitionData : SOLRELIO.Core.DPIBase
    {
        #region Fields
        private string _Name = string.Empty;
        private string _Label = string.Empty;
        /// <summary>
        /// CanPrint is held as a string expression, not as a bool, like the other *If fields.
        /// </summary>
        private string _CanPrint = string.Empty;
        private bool _Enabled = false;
        private string _CommandName = string.Empty;
        private string _LicensedIf = string.Empty;
        private string _IncludeIf = string.Empty;
        private string _LaunchModeIf = string.Empty;
        private string _PrivilegeIf = string.Empty;
        private string _Source = string.Empty;
        private string _SmallIconPath = string.Empty;
        private string _ShortCutKey = string.Empty;
        private List<ControlDefinitionData> _Children;

        private ICommand _Command;
        private bool _Action = false;
        /// <summary>
        /// The field is typed object but starts as a boxed false, not null, so ObjectInfo is never
        /// null until it is assigned.
        /// </summary>
        private object _ObjectInfo = false;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating the name of the control.
        /// </summary>
        /// <value>The name of the control.</value>
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                _Name = value;
                // Every setter raises a notification on each assignment, even when the value does
                // not change, so bound views refresh on every write.
                this.OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the label of the control.
        /// </summary>
        /// <value>The label expression.</value>
        public string Label
        {
            get
            {
                return this._Label;
            }
            set
            {
                this._Label = value;
                this.OnPropertyChanged("Label");
            }
        }

        /// <summary>
        /// Gets or sets the CanPrint the key.
        /// </summary>
        /// <value>The CanPrint key expression.</value>
        public string CanPrint
        {
            get
            {
                return this._CanPrint;
            }
            set
            {
                this._CanPrint = value;
                this.OnPropertyChanged("CanPrint");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SOLRELIO.Controls.ControlDefinitionData"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get
            {
                return this._Enabled;
            }
            set
            {
                this._Enabled = value;
                this.OnPropertyChanged("Enabled");
            }
        }

        /// <summary>
        /// Gets or sets the command to execute. This can be a path from the root viewmodel to the specific command.
        /// <remarks>
        /// <para>
        ///<code>
        ///command="Commands.OpenFile"  
        ///</code>
        ///</para>
        /// </remarks>
        /// </summary>
        /// <value>The name of the command.</value>
        public string CommandName
        {
            get
            {
                return this._CommandName;
            }
            set
            {
                this._CommandName = value;
                this.OnPropertyChanged("CommandName");
            }
        }

        /// <summary>
        /// Gets or sets the license type this control must support.
        /// </summary>
        /// <value>The type of the "LicensedIf" expression.</value>
        public string LicensedIf
        {
            get
            {
                return this._LicensedIf;
            }
            set
            {
                this._LicensedIf = value;
                this.OnPropertyChanged("LicensedIf");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to include the control.
        /// </summary>
        /// <value>The "IncludeIf" expression.</value>
        public string IncludeIf
        {
            get
            {
                return this._IncludeIf;
            }
            set
            {
                this._IncludeIf = value;
                this.OnPropertyChanged("IncludeIf");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether include a control in background or foreground mode.
        /// </summary>
        /// <value>The "LaunchModeIf" expression.</value>
        public string LaunchModeIf
        {
            get
            {
                return this._LaunchModeIf;
            }
            set
            {
                this._LaunchModeIf = value;
                this.OnPropertyChanged("LaunchModeIf");
            }
        }

        /// <summary>
        /// Gets or sets if a control should only be displayed when a user has certain privileges.
        /// </summary>
        /// <value>The "PrivilegeIf" key.</value>
        public string PrivilegeIf
        {
            get
            {
                return this._PrivilegeIf;
            }
            set
            {
                this._PrivilegeIf = value;
                this.OnPropertyChanged("PrivilegeIf");
            }
        }

        /// <summary>
        /// Gets or sets the source (used by a launcher).
        /// <code>
        /// command="LaunchApp" source="Copy.exe"
        /// </code>
        /// is equivalent to
        /// <code>
        /// command="LaunchEmbeddedApp" source="C:\myapps\Copy.exe"
        /// </code>.
        /// </summary>
        /// <value>The source path.</value>
        public string Source
        {
            get
            {
                return this._Source;
            }
            set
            {
                this._Source = value;
                this.OnPropertyChanged("Source");
            }
        }

        /// <summary>
        /// Gets or sets the small icon path.
        /// </summary>
        /// <value>The small icon path.</value>
        public string SmallIconPath
        {
            get
            {
                return this._SmallIconPath;
            }
            set
            {
                this._SmallIconPath = value;
                this.OnPropertyChanged("SmallIconPath");
            }
        }

        public string ShortCutKey
        {
            get
            {
                return this._ShortCutKey;
            }
            set
            {
                this._ShortCutKey = value;
                this.OnPropertyChanged("ShortCutKey");
            }
        }
        /// <summary>
        /// If true, this control should be treated as a launcher.
        /// </summary>
        /// <value>The is launcher.</value>
		public bool IsLauncher { get; set; }

        public List<ControlDefinitionData> Children
        {
            get
            {
                return this._Children;
            }
            set
            {
                // Assigning null is allowed. Callers that iterate Children, such as
                // GroupLayout.Initialize, would then throw.
                this._Children = value;
                this.OnPropertyChanged("Children");
            }
        }

        /// <summary>
        /// WPF attribute command for button
        /// </summary>
        /// <value>The command.</value>
        public ICommand Command
		{
			get
			{
				return this._Command;
			}
            set
            {
                this._Command = value;
                this.OnPropertyChanged("Command");
            }
		}

        /// <summary>
        /// Action attribute for button (true/false)
        /// </summary>
        /// <value>The action.</value>
		public bool Action
        {
            get
            {
                return this._Action;
            }
            set
            {
                this._Action = value;
                this.OnPropertyChanged("Action");
            }
        }

        /// <summary>
        /// ContentInfo attribute for button ()
        /// </summary>
        /// <value>The ContentInfo (Image or other object).</value>
        public object ObjectInfo
        {
            get
            {
                return this._ObjectInfo;
            }
            set
            {
                this._ObjectInfo = value;
                this.OnPropertyChanged("ObjectInfo");
            }
        }



        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="ControlDefinitionData"/> class.
        /// </summary>
        public ControlDefinitionData()
        {
            IsMenuItem = false;
            this._Children = new List<ControlDefinitionData>();
        }

        /// <summary>
        /// Each read builds a new one-element list holding this record, so a binding can treat a
        /// single definition as a collection. Changes to the returned list do not persist.
        /// </summary>
        public List<ControlDefinitionData> SelfList
        {
            get
            {
                List<ControlDefinitionData> ret = new List<ControlDefinitionData>();
                ret.Add(this);
                return ret;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ControlDefinitionData"/>  is menuitem or menu (SubMenu).menu.
        /// </summary>
        /// <value><c>true</c> if is menu item; otherwise, <c>false</c>.</value>
        public bool IsMenuItem { get; set; }
        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._Children != null)
                {
                    // The untyped enumerator with an "as" cast skips null entries in Children. The
                    // list must not be changed while it is walked, because List enumerators throw
                    // on modification.
                    System.Collections.IEnumerator iter = this._Children.GetEnumerator();
                    if (iter != null)
                    {
                        while (iter.MoveNext())
                        {
                            ControlDefinitionData cd = iter.Current as ControlDefinitionData;
                            if (cd != null)
                            {
                                // Disposing a child recursively disposes its own children, so the
                                // whole definition tree is torn down from the root.
                                cd.Dispose();
                                cd = null;
                            }
                        }
                    }
                    this._Children.Clear();
                    // Children becomes null after disposal, so readers of a disposed record get
                    // null, not an empty list.
                    this._Children = null;
                }
 
            }
            // The base class is always called, even when disposing is false.
            base.Dispose(disposing);
        }

        #endregion IDisposable Members
    }
}
