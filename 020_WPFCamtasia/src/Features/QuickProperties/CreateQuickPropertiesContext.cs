/*
 * Holds the tab factory handed to quick-properties code and falls back to a new
 * QuickPropertiesTabFactory when given null, so GetTabFactory never returns null.
 */
namespace WPFCamtasia.Features.QuickProperties
{
    using ObsaDex.ExtensibilityFramework;

    public class CreateQuickPropertiesContext : ICreateQuickPropertiesContext
    {
        protected IQuickPropertiesTabFactory _quickPropertiesTabFactory { get; private set; }

        public CreateQuickPropertiesContext(IQuickPropertiesTabFactory tabFactory)
        { 
            _quickPropertiesTabFactory = tabFactory != null ? tabFactory : new QuickPropertiesTabFactory();
        }

        public IQuickPropertiesTabFactory GetTabFactory()
        {
            return _quickPropertiesTabFactory;
        }
    }
}
