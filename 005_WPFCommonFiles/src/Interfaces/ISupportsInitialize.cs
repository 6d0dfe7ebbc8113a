namespace WPFCommonFiles.Interfaces
{
    // Implement this when you wish your object to support Initialize, so it can be called from our ServiceLocator.
    // 
    // In ICustomFactory.CreateService after your interface is created.  Return false if your object doesn't require initialization.
    //      T service = new T();
    //      service.Initialize();
    //      return true;
    //
    // NOTE: Much faster startup time for Camtasia Editor results from not having any ServiceLocator code in CreateService.
    // If you have a class that you wish to create on-demand, do not register with ServiceLocator like the majority of
    // other systems here.  Create and initialize your class when you need it.
    // 
    public interface ISupportsInitialize
    {
        /// <summary>
        /// Called once right after construction by the service factory, before the service is used.
        /// </summary>
        void Initialize();
    }
}
