// Stand-in for Telerik UI for WPF, which no registry here serves: only the members that src/ calls.
// A plain WPF drag between drag-enabled trees raises PreviewDragEnded on the tree it started in;
// the stand-in itself moves and copies nothing.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.TreeView;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls.TreeView
{
    public enum DropPosition
    {
        Before,
        After,
        Inside
    }
}

namespace Telerik.Windows.Controls
{
    public class EditableHeaderedItemsControl : TreeViewItem
    {
    }

    public class RadTreeViewItem : EditableHeaderedItemsControl
    {
        public RadTreeViewItem ParentItem
        {
            get { return Parent as RadTreeViewItem; }
        }

        public RadTreeView ParentTreeView
        {
            get { return Parent as RadTreeView ?? ParentItem?.ParentTreeView; }
        }

        public int Index
        {
            get { return ((ItemsControl)Parent).Items.IndexOf(this); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }
    }

    public class RadTreeViewDragEndedEventArgs : EventArgs
    {
        public RadTreeViewDragEndedEventArgs(IEnumerable draggedItems, RadTreeViewItem targetDropItem, DropPosition dropPosition)
        {
            DraggedItems = draggedItems;
            TargetDropItem = targetDropItem;
            DropPosition = dropPosition;
        }

        /// <summary>
        /// Nothing in this stub reads Handled, whereas in Telerik a PreviewDragEnded handler that
        /// sets it cancels the tree's own drop.
        /// </summary>
        public bool Handled { get; set; }

        public IEnumerable DraggedItems { get; }

        public RadTreeViewItem TargetDropItem { get; }

        public DropPosition DropPosition { get; }
    }

    public class RadTreeView : System.Windows.Controls.TreeView
    {
        private Point pressPoint;
        private RadTreeViewItem pressedItem;

        public event EventHandler<RadTreeViewDragEndedEventArgs> PreviewDragEnded;

        // Only drag-enabled trees start a drag or take a drop.
        public bool IsDragDropEnabled
        {
            get { return AllowDrop; }
            set { AllowDrop = value; }
        }

        public void ExpandAll()
        {
            Expand(this);
        }

        private static void Expand(ItemsControl parent)
        {
            foreach (RadTreeViewItem item in parent.Items)
            {
                item.IsExpanded = true;
                Expand(item);
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTreeViewItem();
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            pressPoint = e.GetPosition(this);
            pressedItem = IsDragDropEnabled ? ItemAt(e.OriginalSource) : null;
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            Vector moved = e.GetPosition(this) - pressPoint;
            if (pressedItem == null || e.LeftButton != MouseButtonState.Pressed
                || Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            RadTreeViewItem dragged = pressedItem;
            pressedItem = null;
            DragDrop.DoDragDrop(this, new DataObject(typeof(RadTreeViewItem), dragged), DragDropEffects.Copy);
        }

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            RadTreeViewItem dragged = e.Data.GetData(typeof(RadTreeViewItem)) as RadTreeViewItem;
            if (dragged == null)
            {
                return;
            }

            RadTreeViewItem target = ItemAt(e.OriginalSource);
            DropPosition position = DropPosition.Inside;
            if (target != null)
            {
                // Where on the target's own header row: upper quarter Before, lower quarter After.
                FrameworkElement header = (FrameworkElement)target.Template.FindName("PART_Header", target);
                double y = e.GetPosition(header).Y;
                if (y < header.ActualHeight / 4)
                {
                    position = DropPosition.Before;
                }
                else if (y > header.ActualHeight * 3 / 4)
                {
                    position = DropPosition.After;
                }
            }

            RadTreeView source = dragged.ParentTreeView;
            source.PreviewDragEnded?.Invoke(source, new RadTreeViewDragEndedEventArgs(new object[] { dragged }, target, position));
        }

        private static RadTreeViewItem ItemAt(object originalSource)
        {
            DependencyObject element = originalSource as DependencyObject;
            while (element is Visual && !(element is RadTreeViewItem))
            {
                element = VisualTreeHelper.GetParent(element);
            }

            return element as RadTreeViewItem;
        }
    }
}
