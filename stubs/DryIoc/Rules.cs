// Stands in for DryIoc.Rules of the DryIoc package.
namespace DryIoc
{
    /// <summary>
    /// The resolution rules a container is made with.
    /// </summary>
    public sealed class Rules
    {
        private Rules(bool concreteTypeDynamicRegistrations)
        {
            ConcreteTypeDynamicRegistrations = concreteTypeDynamicRegistrations;
        }

        /// <summary>
        /// Resolves registered types only.
        /// </summary>
        public static Rules Default { get; } = new Rules(false);

        internal bool ConcreteTypeDynamicRegistrations { get; }

        /// <summary>
        /// Also builds unregistered concrete classes, a new one on each request.
        /// </summary>
        public Rules WithConcreteTypeDynamicRegistrations()
        {
            return new Rules(true);
        }
    }
}
