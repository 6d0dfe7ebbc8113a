/*
 * Stores per-user badge visibility in the registry, one value per badge id under a Badging subkey
 * of the editor key, and raises an event after each write so attached adapters can refresh.
 */
using NeverTranslateNS;
using System;
using WPFSharedFiles.Registry;

namespace WPFSharedFiles.Badging;

public class BadgeRepository : IBadgeRepository
{
    private readonly string _badgingRegPath = NeverTranslateClass.NeverTranslate(EditionConstantsCS.RegistryKeyPathProvider.EditorRegKeyPath + "\\Badging");

    private readonly IRegistryManager _registryManager = null;

    public BadgeRepository(IRegistryManager registryManager)
    {
        _registryManager = registryManager ?? throw new ArgumentNullException(nameof(registryManager));
    }

    public event EventHandler<BadgeVisiblityChangedEventArgs> BadgeVisibilityChanged;

    public bool GetIsBadgeVisible(string badgeId)
    {
        if (string.IsNullOrEmpty(badgeId))
        {
            throw new ArgumentException(NeverTranslateClass.NeverTranslate("Badge Id cannot be null or empty"));
        }

        // A badge is visible unless the stored value parses as false: a missing value yields the
        // default "True", so true; "False" yields false; an unparseable string such as "abc" also
        // falls back to true.
        var defaultState = true;
        var isVisible = bool.TryParse(_registryManager.ReadCurrentUserKey<string>(_badgingRegPath, badgeId, defaultState.ToString()), out var isBadgeVisible);
        return isVisible ? isBadgeVisible : defaultState;
    }

    public void SetIsBadgeVisible(string badgeId, bool isBadgeVisible)
    {
        if (string.IsNullOrEmpty(badgeId))
        {
            throw new ArgumentException(NeverTranslateClass.NeverTranslate("Badge Id cannot be null or empty"));
        }

        _registryManager.WriteCurrentUserKey(_badgingRegPath, badgeId, isBadgeVisible);
        // Raised after the write, so handlers that reread the state get the new value.
        BadgeVisibilityChanged?.Invoke(this, new BadgeVisiblityChangedEventArgs() { BadgeID = badgeId });
    }
}
