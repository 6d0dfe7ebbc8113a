namespace ObsaDex.ExtensibilityFramework
{
    /// <summary>
    /// A module that a feature hands to the host; the host looks for the module interfaces it extends
    /// (menus, buttons, import handlers, project settings ...).
    /// </summary>
    public interface IFeatureModule
    {
    }
}
