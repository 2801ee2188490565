/*
 * Holds the values set in the inspector, which the buffs system reads through the public
 * properties, and builds the beginner's boost texts and icon for a game constant id. Each text
 * method picks the delivery or the march variant by comparing the id with the delivery constant
 * alone. It then formats that variant with the max newbie level or with the scaled boost value.
 * Awake must run before the system reads Helper, and before GetLocalizedBoostInfo1, which uses the
 * system cached there.
 */
using ElroRia.Moonshots.Shared;
using PELSALIA.Millennium;
using UnityEngine;

namespace ElroRia.Millennium.Buffs
{
	/// <summary>
	/// The scene's settings for the buffs system: the beginner's boost constants, texts and icons,
	/// and the screens it opens. Awake registers it as the MillenniumBuffsSystem helper.
	/// </summary>
	public class MillenniumBuffsSystemHelper : MonoBehaviour
	{
		[SerializeField]
		private WodIdAsset _baseLevelStatWodId = null;
		/// <summary>
		/// This is an inclusive upper bound. With 10, a base level of 10 still has the boost and 11
		/// ends it. A building whose level is above it makes the system show the expiration
		/// warning.
		/// </summary>
		[SerializeField]
		private int _maxNewbieBaseLevel = 0;
		[SerializeField]
		private WodIdAsset _newbieBoostMarchGameConstantWodId = null;
		[SerializeField]
		private WodIdAsset _newbieBoostDeliveryMarchGameConstantWodId = null;
		/// <summary>
		/// GetNewbieBoostValue multiplies the game constant's value by this. A constant of 0.25
		/// with a multiplier of 100 is shown as 25, and the default of 1 shows the value unchanged.
		/// </summary>
		[SerializeField]
		private double _newbieBoostMultiplier = 1;
		[SerializeField]
		private LocalizationKey _newbieBeginnerLevelDurationKey = null;
		[SerializeField]
		private LocalizationKey _marchBoostNameKey = null;
		[SerializeField]
		private LocalizationKey _marchBoostInfo1Key = null;
		[SerializeField]
		private LocalizationKey _marchBoostInfo2Key = null;
		[SerializeField]
		private LocalizationKey _deliveryBoostNameKey = null;
		[SerializeField]
		private LocalizationKey _deliveryBoostInfo1Key = null;
		[SerializeField]
		private LocalizationKey _deliveryBoostInfo2Key = null;
		[SerializeField]
		private Sprite _marchBoostIcon = null;
		[SerializeField]
		private Sprite _deliveryBoostIcon = null;
		[SerializeField]
		private AssetReference _boostScreenAsset = null;
		[SerializeField]
		private AssetReference _newbieDialogAsset = null;
		[SerializeField]
		private AssetReference _warningDialogAsset = null;
		[SerializeField]
		private WarningDialogParameters _newbieExpirationWarningParameters = null;

		/// <summary>
		/// Cached in Awake and used to get the scaled boost value in GetLocalizedBoostInfo1.
		/// </summary>
		private MillenniumBuffsSystem _buffsSystem;

		public WodIdAsset BaseLevelStatWodId { get { return _baseLevelStatWodId; } }
		public int MaxNewbieBaseLevel { get { return _maxNewbieBaseLevel; } }
		public WodIdAsset NewbieBoostMarchGameConstantWodId { get { return _newbieBoostMarchGameConstantWodId; } }
		public WodIdAsset NewbieBoostDeliveryMarchGameConstantWodId { get { return _newbieBoostDeliveryMarchGameConstantWodId; } }
		public double NewbieBoostMultiplier { get { return _newbieBoostMultiplier; } }
		public AssetReference BoostScreenAsset { get { return _boostScreenAsset; } }
		public AssetReference NewbieDialogAsset { get { return _newbieDialogAsset; } }
		public AssetReference WarningDialogAsset { get { return _warningDialogAsset; } }
		public WarningDialogParameters NewbieExpirationWarningParameters { get { return _newbieExpirationWarningParameters; } }

		public void Awake()
		{
			_buffsSystem = Systems.Get<MillenniumBuffsSystem>();
			_buffsSystem.SetHelper(this);
		}

		public string GetLocalizedNewbieBeginnerLevelDuration()
		{
			// The max newbie level fills the key's format argument.
			return _newbieBeginnerLevelDurationKey.Text(_maxNewbieBaseLevel);
		}

		public string GetLocalizedBoostName(int gameConstantWodId)
		{
			return (IsDeliveryBoost(gameConstantWodId) ? _deliveryBoostNameKey : _marchBoostNameKey).Text();
		}

		public string GetLocalizedBoostInfo1(int gameConstantWodId)
		{
			return (IsDeliveryBoost(gameConstantWodId) ? _deliveryBoostInfo1Key : _marchBoostInfo1Key).Text(_buffsSystem.GetNewbieBoostValue(gameConstantWodId));
		}

		public string GetLocalizedBoostInfo2(int gameConstantWodId)
		{
			return (IsDeliveryBoost(gameConstantWodId) ? _deliveryBoostInfo2Key : _marchBoostInfo2Key).Text(_maxNewbieBaseLevel);
		}

		/// <summary>
		/// The sprite's asset name is the sprite id.
		/// </summary>
		public string GetNewbieMarchBoostIcon(int gameConstantWodId)
		{
			return IsDeliveryBoost(gameConstantWodId) ? _deliveryBoostIcon.name : _marchBoostIcon.name;
		}

		private bool IsDeliveryBoost(int gameConstantWodId)
		{
			// Only the delivery constant is matched, so any other id, the march constant's
			// included, gets the march texts and icon.
			return gameConstantWodId == _newbieBoostDeliveryMarchGameConstantWodId.Id;
		}
	}
}
