namespace Identity.Product.UI.ViewModel
{
    /// <summary>
    /// One entry of the item selection window.
    /// </summary>
    public sealed class Item
    {
        public string Name { get; set; }
    }
}
