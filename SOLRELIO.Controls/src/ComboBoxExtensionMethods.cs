using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Automation.Peers ;
using System.Windows.Automation.Provider;
using System.Diagnostics;
using System.Windows;
using SOLRELIO.Common;

namespace SOLRELIO.Controls
{
    /// <summary>
    /// For Select Control.
    /// Since Combo box expands Layout to accomodate its contents that are not explicitly rendered
    /// This leads unmatched layout for all other elements apart from combo box. This class computes the maximum 
    /// width for combo box and helps keep other layout aligned unless the items in combo box are too big
    /// </summary>
    static public class ComboBoxExtensionMethods
    {
        /// <summary>
        /// For ComboBox uses Partial ExpandCollapse Provider
        /// </summary>
        /// <param name="comboBox"></param>
        static public void SetWidthFromItems(this ComboBox comboBox)
        {
            try
            {
              
                // A fixed 19 is added to the widest item, so an item 120 wide gives a width of
                // 139. MinWidth then keeps the combo at least 200 wide.
                double comboBoxWidth = 19;
                // Creater peer and Provider that allows ComboBox to be expanded without display
                 ComboBoxAutomationPeer peer = new ComboBoxAutomationPeer(comboBox);
                    // The automation provider opens the drop-down so that item containers are
                    // generated and can be measured.
                    IExpandCollapseProvider provider = (IExpandCollapseProvider)peer.GetPattern(PatternInterface.ExpandCollapse);

                    EventHandler eventHandler = null;
                    eventHandler = delegate
                    {
                        // The handler is attached to both events because the containers may be
                        // ready before or after the drop-down opens. It acts once, only when both
                        // conditions hold, then detaches itself and collapses the drop-down.
                        if (comboBox.IsDropDownOpen && comboBox.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                        {
                            double maxItemWidth = 0;
                            foreach (object item in comboBox.Items)
                            {
                                ComboBoxItem comboBoxItem = comboBox.ItemContainerGenerator.ContainerFromItem(item) as ComboBoxItem;
                                // Measuring with unbounded space gives each item's natural width.
                                comboBoxItem.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                                if (comboBoxItem.DesiredSize.Width > maxItemWidth)
                                {
                                   maxItemWidth =  comboBoxItem.DesiredSize.Width;
                                }
                            }

                            comboBox.Width = comboBoxWidth + maxItemWidth;
                            comboBox.MinWidth = 200;

                            comboBox.ItemContainerGenerator.StatusChanged -= eventHandler;
                            comboBox.DropDownOpened -= eventHandler;
                            provider.Collapse();
                        }
                    };

                    comboBox.ItemContainerGenerator.StatusChanged += eventHandler;
                    comboBox.DropDownOpened += eventHandler;
                    provider.Expand();

                

            }
            catch (Exception ex)
            {
                Debug.Assert(false, ex.Message);
                Log.Error("Exception Captured", ex);
            }
            
        }
    }
}
