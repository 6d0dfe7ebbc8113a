/*
 * Triggers the editor's YouTube share through the interop only when validating the production
 * rules reports CanProduce. An empty rule sequence keeps a default list containing one
 * AlwaysTrueProductionRule.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;

namespace WPFCamtasia.Share
{
    public class YouTubeShareDestination : IShareDestination
    {
        private readonly IEditorInterop _editorInterop;
        /// <summary>
        /// Default list, replaced only by a non-empty constructor argument.
        /// </summary>
        private readonly IEnumerable<IProductionRule> _productionRules = new List<IProductionRule>() { new AlwaysTrueProductionRule() };
        public YouTubeShareDestination(IEditorInterop editorInterop, IEnumerable<IProductionRule> productionRules)
        {
            if (productionRules == null)
            {
                throw new ArgumentNullException(nameof(productionRules));
            }
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            // An empty but non-null sequence is accepted and leaves the default in place.
            if (productionRules.Any())
            {
                _productionRules = productionRules;
            }
        }
        /// <summary>
        /// Not cached, so the rules are validated again on every read.
        /// </summary>
        public ProductionStatus Producibility => ProductionRulesValidator.ValidateAll(_productionRules);

        public void Produce()
        {
            // If production is not allowed, the method returns silently without error.
            if (Producibility.CanProduce)
            {
                _editorInterop.ShareToYouTube();
            }
        }
    }
}
