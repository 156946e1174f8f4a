namespace Parameter
{
    /// <summary>
    /// A shop entry; price is in cents.
    /// </summary>
    public class ShopItem
    {
        public string name;
        public int price;
    }
}
