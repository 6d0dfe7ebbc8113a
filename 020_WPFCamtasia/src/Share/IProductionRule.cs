namespace WPFCamtasia.Share
{
    // Interface all Production Rules should inherit from
    public interface IProductionRule
    {
        /// <summary>
        /// Throw ProductionRuleFailedException to fail. Returning normally means the rule passes.
        /// </summary>
        void Validate();
    }
}
