/*
 * Holds inspector-set consumable ids, default icon ids, screen and dialog asset references, a
 * loading sprite and localization keys for the player profile system. On Awake it looks up the
 * shared PlayerProfileSystem and registers itself as that system's helper. From then on the system
 * can reach these settings.
 */
using Com.Elroria.Millennium.Protobuf.Marches;
using ElroRia.Millenium.PlayerProfile;
using ElroRia.Moonshots.Shared;
using UnityEngine;

public class PlayerProfileSystemHelper : MonoBehaviour {
    /// <summary>
    /// Kept only from Awake onward, and null before it.
    /// </summary>
    private PlayerProfileSystem _profileSystem;

    [SerializeField]
    public int ChangeNameConsumableId;

    [SerializeField]
    public int ChangeVisualConsumableId;

    [SerializeField]
    public AssetReference PlayerProfileScreenAsset;

    [SerializeField]
    public AssetReference PlayerProfileHeroScreenAsset;

    [SerializeField]
    public AssetReference PlayerProfileChangeVisualScreenAsset;

    [SerializeField]
    public AssetReference ChangeStatusDialogAsset;

    [SerializeField]
    public Sprite PlayerProfileLoadingIcon;

    [SerializeField]
    public int DefaultPlayerProfileIconId;
    [SerializeField]
    public int DefaultAllianceIconId;

    [SerializeField]
    public LocalizationKey NoAllianceTextKey;

    [SerializeField]
    public LocalizationKey LockedCatKey;

    [SerializeField]
    public LocalizationKey UnlockedCatKey;

    /// <summary>
    /// Runs in Awake, so registration happens before this object's Start. This relies on Systems
    /// already being able to supply PlayerProfileSystem at that point.
    /// </summary>
    public void Awake () {
        _profileSystem = Systems.Get<PlayerProfileSystem> ();
		_profileSystem.SetHelper (this);
	}
}
