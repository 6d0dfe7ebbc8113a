namespace Identity.Product.Services.Impl
{
    internal static class HelpersImpl
    {
        /// <summary>
        /// A key as it may be logged: all but its last four characters masked.
        /// </summary>
        public static string MaskedKey(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            return key.Length <= 4 ? new string('*', key.Length) : new string('*', key.Length - 4) + key.Substring(key.Length - 4);
        }
    }
}
