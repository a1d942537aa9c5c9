/*
 * Stands in for Telerik UI for Xamarin's DataControls assembly (not served by any registry here):
 * RadListView is a ListView whose ItemHold event the phone raises through OnItemHold.
 */
using System;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Telerik.XamarinForms.DataControls
{
    public class RadListView : Xamarin.Forms.ListView
    {
        public SelectionGesture SelectionGesture { get; set; }

        public event EventHandler<ItemHoldEventArgs> ItemHold;

        // Called when the user holds a row showing the item.
        public void OnItemHold(object item)
        {
            ItemHold?.Invoke(this, new ItemHoldEventArgs(item));
        }
    }
}

namespace Telerik.XamarinForms.DataControls.ListView
{
    public enum SelectionGesture
    {
        Tap,
        Hold
    }

    public class ListViewTemplateCell : ViewCell
    {
    }

    public class ItemHoldEventArgs : EventArgs
    {
        public ItemHoldEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }
}
