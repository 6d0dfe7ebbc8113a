namespace Identity.Product.Services.Model
{
    /// <summary>
    /// This is an item that contains a key and a full model for the key
    /// </summary>
    public class ProductKey
    {
        /// <summary>
        /// The key to decrypt should this item be decryptable
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// The item with the model about the properties of the key
        /// </summary>
        public KeyItem KeyItem { get; set; }
    }
}
