using System;
using SOLRELIO.Util;
using System.Windows;

namespace SOLRELIO.Windows
{
    public class ComputerNode : Node
    {
        public ComputerNode()
        {
            Type = NodeTypes.Computer;
            #region Initialize its icon
            //The application is not available when the usercontrol is created at design time
            if (System.Windows.Application.Current != null)
                Icon = System.Windows.Application.Current.FindResource("ComputerIcon") as System.Windows.Media.ImageSource;
            #endregion
        }
    }
}
