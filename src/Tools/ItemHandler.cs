/*
 * Holds a list of display items, each a name with an optional bitmap icon.
 */
using System.Collections.Generic;
using System.Windows.Media.Imaging;

namespace BA.Tools
{
    public class ItemHandler
    {
        public ItemHandler()
        {
            Items = new List<Item>();
        }

        /// <summary>
        /// Set once in the constructor and never null. Add appends in order and keeps duplicates,
        /// and a null list throws from AddRange.
        /// </summary>
        public List<Item> Items { get; private set; }

        public void Add(List<Item> items)
        {
            Items.AddRange(items);
        }
    }

    public class Item
    {
        public Item(string name)
        {
            Name = name;
        }

        public Item(BitmapImage icon, string name)
        {
            Icon = icon;
            Name = name;
        }

        public BitmapImage Icon { get; set; }
        public string Name { get; set; }
    }
}
