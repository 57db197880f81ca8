/*
 * Node given the ComPort node type that carries a bag of named connection properties; replacing
 * the bag through the property raises PropertyChanged with the property's name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SOLRELIO.Network;
using SOLRELIO.Common;

namespace SOLRELIO.Windows
{
    public class IOPeriPheralNode : Node
    {
        private NamedProperties _ConnectionProperties = null ;

        public NamedProperties ConnectionProperties
        {
            get { return _ConnectionProperties; }
            set
            {
                _ConnectionProperties = value;
                OnPropertyChanged("ConnectionProperties");
            }
        }

        /// <summary>
        /// The icon is looked up only when a WPF application is running, so the node can be built
        /// outside one; the property bag is set through the field, so construction raises no change
        /// notification.
        /// </summary>
        public IOPeriPheralNode()
        {
            Type = NodeTypes.ComPort ;
            if (System.Windows.Application.Current != null)
                Icon = System.Windows.Application.Current.FindResource("PlaceHolderIcon") as ImageSource;
            _ConnectionProperties = new NamedProperties();
        }
    }
}
