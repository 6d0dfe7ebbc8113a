using System;
using System.Collections.Generic;
using System.Linq;
using NeverTranslateNS;


namespace WPFCamtasia.Share
{
    // This is a very simple Rule Validation mechanism that ConsolidationPage can use to check that it is OK to move
    // on to the NEXT page of the WIZARD. 
    //
    // A rule signals failure by throwing a ProductionRuleFailedException with a string that describes the problem.
    //
    public class AlwaysTrueProductionRule : IProductionRule
    {
        /// <summary>
        /// Has no conditions, so it never adds a message and never blocks production.
        /// </summary>
        public void Validate()
        {
        }
    }

    /// <summary>
    /// The protected serialization constructor lets the exception be serialized like a standard
    /// exception.
    /// </summary>
    [System.Serializable]
    public class ProductionRuleFailedException : Exception
    {
        public ProductionRuleFailedException() { }

        public ProductionRuleFailedException(string message) : base(message) { }

        public ProductionRuleFailedException(string message, Exception innerException) : base(message, innerException) { }

        protected ProductionRuleFailedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }

    public static class ProductionRulesValidator
    {
        // Validates a collection of rules
        // and returns a ProductionStatus containing a list of 
        // messages the Consolidation page can display for
        // it
        public static ProductionStatus ValidateAll(IEnumerable<IProductionRule> productionRules)
        {
            if (productionRules == null)
            {
                throw new ArgumentNullException(nameof(productionRules));
            }

            // An empty set of rules is rejected rather than reported as producible. The sequence
            // is enumerated twice, once here and once in the loop below.
            if (!productionRules.Any())
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("Rules cannot be empty."), nameof(productionRules));
            }

            var messages = new List<string>();
            foreach (var rule in productionRules)
            {
                // Every rule runs even after an earlier one fails, so all failure messages are
                // gathered together.
                try
                {
                    rule.Validate();
                }
                catch (ProductionRuleFailedException ex)
                {
                    messages.Add(ex.Message);
                }
            }

            // CanProduce is false exactly when at least one rule produced a message.
            if (messages.Any())
            {
                return new ProductionStatus(false, messages);
            }
            return new ProductionStatus(true, Enumerable.Empty<string>());
        }
    }

    public class ProductionStatus
    {
        public ProductionStatus(bool canProduce, IEnumerable<string> message)
        {
            CanProduce = canProduce;
            Messages = message;
        }

        public bool CanProduce { get; }
        public IEnumerable<string> Messages { get; }
    }
}
