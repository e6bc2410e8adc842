/*
 * Copies entries between two Telerik tree views by drag and drop, adding header-only copies while
 * the dragged originals stay where they were. The preview drag-ended handler takes over every drop
 * and asks for confirmation once per drop. It then chooses a destination: the target entry's
 * parent list for Before and After, the target's own children for Inside or any other position, or
 * the right tree's root list when no entry was hit. CopyItem builds each new entry.
 */
using System;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls.TreeView;


namespace WpfTreeViewDragNDrop
{
public partial class MainWindow : Window { 
	
	private Boolean isRightTreeViewEmpty = true;
        
    public MainWindow()
        {
            InitializeComponent();
            // Both trees start fully expanded so nested entries are visible as drag sources and
            // drop targets.
            radTreeViewLeft.ExpandAll();
            radTreeViewRight.ExpandAll();
        }

    private void radTreeView_PreviewDragEnded(object sender, RadTreeViewDragEndedEventArgs e)
        {
            RadTreeView source = (RadTreeView)sender;
            RadTreeViewItem dragedItemCopy;

            // This is set before any early return, so refused drops are marked handled as well.
            e.Handled = true;

            if (e.TargetDropItem != null)
            {
                // Drops onto an entry of the tree the drag came from are ignored, so copies only
                // land in the other tree.
                if (e.TargetDropItem.ParentTreeView == source)
                {
                    return;
                }

                // One answer covers every item in DraggedItems.
                var result = MessageBox.Show("Allow drop ?", "Confirmation", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    // Copies dropped After follow the target in the order DraggedItems yields them.
                    int insertedAfter = 0;
                    // get dragged item
                    foreach (object item in e.DraggedItems)
                    {
                        dragedItemCopy = CopyItem(item as EditableHeaderedItemsControl);
                        switch (e.DropPosition)
                        {
                            case DropPosition.After:
                                if (e.TargetDropItem.ParentItem != null)
                                {
                                    // For example, if the target sits at Index 2 and three items
                                    // are dragged, the copies go to 3, 4 and 5, keeping their
                                    // dragged order.
                                    e.TargetDropItem.ParentItem.Items.Insert(e.TargetDropItem.Index + 1 + insertedAfter, dragedItemCopy);
                                }
                                else
                                    e.TargetDropItem.ParentTreeView.Items.Insert(e.TargetDropItem.Index + 1 + insertedAfter, dragedItemCopy);
                                insertedAfter++;
                                break;
                            case DropPosition.Before:
                                if (e.TargetDropItem.ParentItem != null)
                                {
                                    // Unlike After, no counter is used here; each copy goes to
                                    // whatever Index the target reports at that moment.
                                    e.TargetDropItem.ParentItem.Items.Insert(e.TargetDropItem.Index, dragedItemCopy);
                                }
                                else
                                    e.TargetDropItem.ParentTreeView.Items.Insert(e.TargetDropItem.Index, dragedItemCopy);
                                break;
                            case DropPosition.Inside:
                                e.TargetDropItem.Items.Add(dragedItemCopy);
                                break;
                            // Any other drop position is handled like Inside, so the copy becomes
                            // a child of the target.
                            default:
                                e.TargetDropItem.Items.Add(dragedItemCopy);
                                break;
                        }
                    }
                }
            }
            else
            {

                // Only the right tree accepts drops on empty space; a drop there from the right
                // tree itself is refused before any confirmation is shown.
                if (source == radTreeViewRight)
                {
                    return;
                }
                
                var result = MessageBox.Show("Allow drop ?", "Confirmation", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    foreach (object item in e.DraggedItems)
                    {
                        dragedItemCopy = CopyItem(item as EditableHeaderedItemsControl);
                        // Copies dropped on the right tree's empty area are appended after its
                        // existing root entries.
                        radTreeViewRight.Items.Add(dragedItemCopy);
                    }
                }


            }
        }

        /// <summary>
        /// A new container is built because a WPF element can have only one logical parent. Only
        /// the header is set and no child entries are added, so a dragged branch arrives as a
        /// single leaf.
        /// </summary>
        public RadTreeViewItem CopyItem(EditableHeaderedItemsControl item)
        {
            RadTreeViewItem copy = new RadTreeViewItem();
            copy.Header = item.Header;
           
            return copy;
        }
    }
}
