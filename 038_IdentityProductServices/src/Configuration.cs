using System.Linq;

namespace Identity.Product.Services
{
    /// <summary>
    /// Process-wide settings reached only through Instance; the constructor is private, so no
    /// second copy can be built outside this class.
    /// </summary>
    public sealed class Configuration
    {
        public enum ServerEnum
        {
            /// <summary>
            /// Development is value 0, so an unset server field starts here.
            /// </summary>
            Development = 0,
            Stage,
            Live,
            Local
        }

        //singleton object
        private static Configuration instance;

        //private members
        private ServerEnum server;

        //singleton property
        public static Configuration Instance { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return instance ?? (instance = new Configuration()); } }

        //public members to control how application performs, default is Development. If you have a server hosting the web api that you would prefer to use for testing, change this member at startup time (e.g. from within the Main method).
        public ServerEnum Server { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return this.server; } [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set { this.server = value; } }

        /// <summary>
        /// Private so Instance is the only source; Instance's lazy creation has no lock, so
        /// concurrent first reads may each build one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Configuration()
        {
        }
    }
}
