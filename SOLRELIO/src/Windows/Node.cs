/*
 * Holds the display and connection details of one node in a tree, such as its name, icon, serial
 * or IP settings and address, together with its child nodes. Every property setter stores the
 * value and then raises OnPropertyChanged with the property's own name, so bound views refresh;
 * the setters notify even when the value is unchanged. Children are kept in a plain list that
 * AddChild, RemoveChild and UpdateChild edit in place, and those edits raise no notification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Collections.Generic;
using SOLRELIO.Core;
using System.Windows;
using System.Linq;

namespace SOLRELIO.Windows
{
    /// <summary>
    /// Class for storaing information about the node
    /// </summary>
    public class Node : DPIBase, INode
    {
        /// <summary>
        /// Setting Icon through its property raises an Icon notification during construction; the
        /// child list starts empty, so AddChild can be called at once.
        /// </summary>
        public Node()
        {
            Icon = null;
            _Childrens = new List<INode>();
        }

        #region INode Members

        string _DisplayString;
        public string DisplayString
        {
            get
            {
                return _DisplayString;
            }
            set
            {
                _DisplayString = value;
                OnPropertyChanged("DisplayString");
            }
        }
        
        /// <summary>
        /// Set by subclasses to mark the node kind; for example, ComputerNode sets Computer in its
        /// constructor.
        /// </summary>
        NodeTypes _Type;
        public NodeTypes Type
        {
            get 
            {
                return _Type;
            }
            set
            {
                _Type = value;
                OnPropertyChanged("Type");
            }
        }

        string _ID;
        public string ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
                OnPropertyChanged("ID");
            }
        }

        string _Name;
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        string _Label;
        public string Label
        {
            get
            {
                return _Label;
            }
            set
            {
                _Label = value;
                OnPropertyChanged("Label");
            }
        }

        ImageSource _Icon;

        public ImageSource Icon
        {
            get
            {
                return _Icon;
            }
            set
            {
                _Icon = value;
                OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Serial settings (port, baud rate, mode, parity, stop bit, delay) are held as text and
        /// are neither parsed nor checked here.
        /// </summary>
        string _CPort;
        public string ComPort
        {
            get
            {
                return _CPort;
            }
            set
            {
                _CPort = value;
                // The notification name matches the property name ComPort, so
                // bindings to ComPort are told of changes.
                OnPropertyChanged("ComPort");
            }
        }

        string _BaudRate;
        public string BaudRate
        {
            get
            {
                return _BaudRate;
            }
            set
            {
                _BaudRate = value;
                OnPropertyChanged("BaudRate");
            }
        }

        string _Mode;
        public string Mode
        {
            get
            {
                return _Mode;
            }
            set
            {
                _Mode = value;
                OnPropertyChanged("Mode");
            }
        }

        string _Parity;
        public string Parity
        {
            get
            {
                return _Parity;
            }
            set
            {
                _Parity = value;
                OnPropertyChanged("Parity");
            }
        }

        string _StopBit;
        public string StopBit
        {
            get
            {
                return _StopBit;
            }
            set
            {
                _StopBit = value;
                OnPropertyChanged("StopBit");
            }
        }

        string _Delay;
        public string Delay
        {
            get
            {
                return _Delay;
            }
            set
            {
                _Delay = value;
                OnPropertyChanged("Delay");
            }
        }

        /// <summary>
        /// New nodes start expanded, while IsSupported and IsSelected start false.
        /// </summary>
        bool _IsExpanded = true;
        public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                _IsExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        bool _IsSupported = false;
        public bool IsSupported
        {
            get
            {
                return _IsSupported;
            }
            set
            {
                _IsSupported = value;
                OnPropertyChanged("IsSupported");
            }
        }

        /// <summary>
        /// Replacing the whole list through the setter is the only change to the children that
        /// raises a notification.
        /// </summary>
        List<INode> _Childrens;
        public List<INode> Childrens
        {
            get
            {
                return _Childrens;
            }
            set
            {
                _Childrens = value;
                OnPropertyChanged("Childrens");
            }
        }

        /// <summary>
        /// IP address and port are likewise stored as unchecked strings.
        /// </summary>
        string _IPAddress;
        public string IPAddress
        {
            get
            {
                return _IPAddress;
            }
            set
            {
                _IPAddress = value;
                OnPropertyChanged("IPAddress");
            }
        }

        string _IPPort;
        public string IPPort
        {
            get
            {
                return _IPPort;
            }
            set
            {
                _IPPort = value;
                OnPropertyChanged("IPPort");
            }
        }

        bool _IsSelected = false;
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Defaults to 0, and is one of the three values AddChild uses to detect duplicates.
        /// </summary>
        int _Address;
        public int Address
        {
            get
            {
                return _Address;
            }
            set
            {
                _Address = value;
                OnPropertyChanged("Address");
            }
        }
        
        /// <summary>
        /// Adds the children to the node
        /// </summary>
        /// <param name="children"></param>
        public void AddChild(INode children)
        {
            // A child is added only if no existing child has the same Name, ComPort and Address;
            // other properties are ignored. Example: two children named "Drive" on "COM1" at
            // addresses 2 and 3 are both kept, but a later one at address 2 is silently dropped.
            if (Childrens.Where(N => N.Name == children.Name
                && N.ComPort == children.ComPort && N.Address == children.Address).FirstOrDefault() == null)
                Childrens.Add(children);
        }

        /// <summary>
        /// Removes the childrean from the node
        /// </summary>
        /// <param name="children"></param>
        public bool RemoveChild(INode children)
        {
            bool result = false;
            // Contains and Remove use the list's equality for INode, which is reference equality
            // unless the node type overrides Equals; returns false when the node is absent.
            if (Childrens.Contains(children))
            {
                Childrens.Remove(children);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Updates the children
        /// </summary>
        /// <param name="children"></param>
        public bool UpdateChild(INode children)
        {
            bool result = false;
            // Uses the same lookup as RemoveChild; a found child is moved to the end of the list,
            // so UpdateChild also changes the order of the children.
            if (Childrens.Contains(children))
            {
                Childrens.Remove(children);
                Childrens.Add(children);
                result = true;
            }
            return result;
        }
        #endregion
    }
}
