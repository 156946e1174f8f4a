/*
 * Loads the shop table once, on first use of Instance, into a dictionary keyed by the first
 * column, so each sprite key maps to one ShopItem holding a name and a price.
 */
using System.Collections.Generic;

namespace Parameter
{
    /// <summary>
    /// The shop table (shop.csv: sprite key, name, price in cents).
    /// </summary>
    public class ShopParameter
    {
        static ShopParameter instance;
        Dictionary<string, ShopItem> items = new Dictionary<string, ShopItem>();

        public static ShopParameter Instance
        {
            get
            {
                if (instance == null)
                    instance = new ShopParameter();

                return instance;
            }
        }

        ShopParameter()
        {
            foreach (string[] c in Csv.Read("shop"))
            {
                ShopItem item = new ShopItem();
                item.name = c[1];
                item.price = int.Parse(c[2]);
                // Indexer assignment, so a duplicate key keeps the last row instead of throwing.
                items[c[0]] = item;
            }
        }

        public ShopItem GetShopItem(string spriteKey)
        {
            // A key absent from the table throws KeyNotFoundException.
            return items[spriteKey];
        }
    }
}
