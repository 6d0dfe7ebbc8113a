namespace Identity.Product.Common.Model
{
    /// <summary>
    /// Kind of product key held in a licence; Evaluation when there is no key.
    /// </summary>
    public enum KeyType
    {
        Evaluation,
        SingleUser,
        MultiUser,
    }
}
