// Stand-in for the pendant framework's list (Tps.Windows.Forms): a Windows Forms list whose items
// are activated with one touch and carry the pendant's item name.
using System;
using System.Collections;
using System.Windows.Forms;

namespace DRAVEVIO.Robotics.Tps.Windows.Forms
{
    /// <summary>
    /// The order of a list's items.
    /// </summary>
    public enum SortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// A column of a list.
    /// </summary>
    public class ColumnHeader : System.Windows.Forms.ColumnHeader
    {
    }

    /// <summary>
    /// An item of a list.
    /// </summary>
    public class ListViewItem : System.Windows.Forms.ListViewItem
    {
        /// <summary>
        /// Creates an item without text.
        /// </summary>
        public ListViewItem()
        {
        }

        /// <summary>
        /// Creates an item with its text.
        /// </summary>
        public ListViewItem(string text) : base(text)
        {
        }

        /// <summary>
        /// The name of what the item stands for.
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// Releases the item from its list, so that another list can show it.
        /// </summary>
        public void Dispose()
        {
            if (ListView != null)
            {
                Remove();
            }
        }
    }

    /// <summary>
    /// A list of pendant items; touching an item selects and activates it.
    /// </summary>
    public class ListView : System.Windows.Forms.ListView
    {
        /// <summary>
        /// Creates the list.
        /// </summary>
        public ListView()
        {
            Activation = ItemActivation.OneClick;
            FullRowSelect = true;
            Items = new ItemCollection(base.Items);
        }

        /// <summary>
        /// The list's items.
        /// </summary>
        public new ItemCollection Items { get; }

        /// <summary>
        /// The selected item, or null.
        /// </summary>
        public ListViewItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? (ListViewItem)SelectedItems[0] : null; }
        }

        /// <summary>
        /// The order of the items.
        /// </summary>
        public new SortOrder Sorting
        {
            get { return (SortOrder)base.Sorting; }
            set { base.Sorting = (System.Windows.Forms.SortOrder)value; }
        }

        /// <summary>
        /// Whether the selected item is marked.
        /// </summary>
        public bool ShowSelection { get; set; }

        /// <summary>
        /// Whether the number of items is shown.
        /// </summary>
        public bool ShowNumberOfItems { get; set; }

        /// <summary>
        /// The height of an item.
        /// </summary>
        public int ItemHeigth { get; set; }

        /// <summary>
        /// Activating an item of a list with check boxes toggles its check.
        /// </summary>
        protected override void OnItemActivate(EventArgs e)
        {
            if (CheckBoxes && SelectedItem != null)
            {
                SelectedItem.Checked = !SelectedItem.Checked;
            }
            base.OnItemActivate(e);
        }

        /// <summary>
        /// The items of a pendant list.
        /// </summary>
        public class ItemCollection : IEnumerable
        {
            private readonly ListViewItemCollection _items;

            internal ItemCollection(ListViewItemCollection items)
            {
                _items = items;
            }

            /// <summary>
            /// The number of items.
            /// </summary>
            public int Count
            {
                get { return _items.Count; }
            }

            /// <summary>
            /// The item at the index.
            /// </summary>
            public ListViewItem this[int index]
            {
                get { return (ListViewItem)_items[index]; }
            }

            /// <summary>
            /// Adds the item.
            /// </summary>
            public void Add(ListViewItem item)
            {
                _items.Add(item);
            }

            /// <summary>
            /// Removes all items.
            /// </summary>
            public void Clear()
            {
                _items.Clear();
            }

            /// <summary>
            /// Enumerates a copy of the items, so that an item can leave the list meanwhile.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return new ArrayList(_items).GetEnumerator();
            }
        }
    }
}
