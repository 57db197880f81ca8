using System;
using System.Windows;
using System.Windows.Media;

namespace SOLRELIO.Windows
{
    //Class representing the Protocol Node in a DPI Explorer
    public class ProtocolNode : Node
    {
        public ProtocolNode()
        {
            Type = NodeTypes.Protocol;
            // Without a running WPF application, such as in tests, the node has no icon.
            if (System.Windows.Application.Current != null) Icon = System.Windows.Application.Current.FindResource("PlaceHolderIcon") as ImageSource;
        }
    }
}
