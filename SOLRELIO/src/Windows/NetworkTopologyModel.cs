/*
 * Keeps a tree of nodes rooted at a ComputerNode and provides factories for the nodes placed in
 * it. BuildNetworkTopology only empties the root's children through Reset. The static CreateNode
 * overloads instantiate whatever type they are given and fill its properties through dynamic
 * binding. Each node's icon is looked up as an application resource, falling back to a
 * placeholder. A 100 ms timer is created with the model and released in Dispose.
 */
using System;
using System.Timers;
using System.Windows;
using System.Threading;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Net;
using System.Collections.Generic;
using System.Linq;


namespace SOLRELIO.Windows
{
    using SOLRELIO.Core;

    /// <summary>
    /// Class for building a NetworkTopologyModel from a DiSCModel ie all Containers and Devices
    /// </summary>
    public class NetworkTopologyModel : DPIBase, IDisposable
    {
        #region public Data Members

        /// <summary>
        /// The setter raises a change notification so bound views pick up a new root; the
        /// constructor writes _Root directly, so no notification fires for the initial node.
        /// </summary>
        public ComputerNode Root { get { return _Root; } private set { _Root = value; OnPropertyChanged("Root"); } }

        #endregion public Data Members

        #region protected Data Members

        protected ComputerNode _Root = null;
        private System.Timers.Timer _RefreshTimer = null;
        protected Int32 _NodeIndex = 0;

        #endregion protected Data Members

        #region public Constructors
        /// <summary>
        /// Construct a DiSC Network topology mode
        /// </summary>
        public NetworkTopologyModel()
        {
            // Create the root node
            _Root = new ComputerNode();
            // The interval is in milliseconds; the constructor does not start the timer.
            _RefreshTimer = new System.Timers.Timer(100.0);
        }
        #endregion public Constructors

        #region public Methods
        /// <summary>
        /// Clears all items of the topology tree.
        /// <param name="stateInfo">state passed by the caller, not used</param>
        /// </summary>
        public void BuildNetworkTopology(Object stateInfo)
        {
            // stateInfo is ignored; the single object parameter matches the WaitCallback shape, so
            // the method can be queued to a thread pool as it stands.
            Reset();
        }

        /// <summary>
        /// Create COM serve node
        /// </summary>
        public static dynamic CreateNode(Type nodeType, string id, string name, string label, string comPort, string baudRate, string mode, string parity, string stopBit, string delay, string imageSource)
        {
            // Needs a public parameterless constructor on nodeType; because newNode is dynamic,
            // each property below is bound at run time, and a type lacking one throws at that
            // assignment, after the instance already exists.
            dynamic newNode = Activator.CreateInstance(nodeType); 

            newNode.ID = id;
            // DisplayString and Label both receive label.
            newNode.DisplayString = label;
            newNode.Name = name;
            newNode.Label = label;
            newNode.ComPort = comPort;
            newNode.BaudRate = baudRate;
            newNode.Mode = mode;
            newNode.Parity = parity;
            newNode.StopBit = stopBit;
            newNode.Delay = delay;
            newNode.Icon = GetImageSource(imageSource);

            return newNode;
        }

        /// <summary>
        /// Create TCP/IP server node
        /// </summary>
        public static dynamic CreateNode(Type nodeType, string id, string name, string label, string mode, string ipAddres, string ipPort, string imageSource)
        {
            dynamic newNode = Activator.CreateInstance(nodeType);

            newNode.ID = id;
            newNode.DisplayString = label;
            newNode.Name = name;
            newNode.Label = label;
            // ComPort is filled with the label here, and BaudRate, Parity, StopBit and Delay are
            // not set, so they keep whatever the node type gives them by default.
            newNode.ComPort = label;
            newNode.Mode = mode;

            newNode.IPAddress = ipAddres;
            newNode.IPPort = ipPort;

            newNode.Icon = GetImageSource(imageSource);

            return newNode;
        }

        /// <summary>
        /// Create <b>client</b> node
        /// </summary>
        public static dynamic CreateNode(Type nodeType, string id, string name, string label, string imageSource, string comPort)
        {
            // The overloads are told apart by argument count: 6 selects this one, 8 the TCP/IP one
            // and 11 the COM one; here imageSource comes before comPort.
            dynamic newNode = Activator.CreateInstance(nodeType);

            newNode.ID = id;
            newNode.DisplayString = label;
            newNode.Name = name;
            newNode.ComPort = comPort;
            newNode.Label = label;
            
            newNode.Icon = GetImageSource(imageSource);

            return newNode;
        }

        private static ImageSource GetImageSource(string imageSource)
        {
            ImageSource iS = null;

            try
            {
                // A null or empty key skips the lookup, leaving iS null for the finally block to
                // replace; a missing key makes FindResource throw, and the catch substitutes the
                // placeholder.
                if (!string.IsNullOrEmpty(imageSource))
                    iS = System.Windows.Application.Current.FindResource(imageSource) as ImageSource;
            }
            catch (Exception)
            {
                iS = System.Windows.Application.Current.FindResource("PlaceHolderIcon") as ImageSource;
            }
            finally
            {
                // Also covers a resource that exists but is not an ImageSource, since the as cast
                // yields null.
                if (iS == null)
                    iS = System.Windows.Application.Current.FindResource("PlaceHolderIcon") as ImageSource;
            }

            return iS;
        }

        /// <summary>
        /// The list only ever holds one entry, the local machine's host name.
        /// </summary>
        private List<string> GetAllHostNames()
        {
            List<string> hostNames = new List<string>();

            hostNames.Add(Dns.GetHostName());
            
            return hostNames;
        }

        /// <summary>
        /// Must be called in order to reset all data in containers
        /// </summary>
        private void Reset()
        {
            // Clears the existing collection in place, so anything bound to Root.Childrens sees it
            // empty rather than receiving a new collection.
            Root.Childrens.Clear();
        }

        /// <summary>
        /// Dispose allocated resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The disposing flag is not checked; the timer is released on every call.
            _RefreshTimer.Close();
            _RefreshTimer.Dispose();
            _RefreshTimer = null;
        }

        #endregion public Methods
    }
}
