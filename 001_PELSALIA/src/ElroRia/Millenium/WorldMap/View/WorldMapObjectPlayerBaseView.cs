/*
 * Draws a player's base on the world map: its level label, the owner's name display and three
 * effects (peace shield, fire, smoke). SetupInfo copies server data into the view, and the three
 * flag properties show or hide effects only when their value changes. Effect ids are built from
 * the player's name plus a suffix, so the same name must be in place when an effect is hidden. A
 * per-frame timer clears fire and smoke once the burning time runs out. OnDisable and OnDestroy
 * reset every flag, which hides any effects still shown.
 */
using Com.Elroria.Millennium.Protobuf.Worldmap;
using ElroRia.Millenium.Scripts.WorldMap.Effects;
using ElroRia.Moonshots.Shared;
using UnityEngine;

namespace ElroRia.Millenium.WorldMap.View
{
	public class WorldMapObjectPlayerBaseView : WorldMapObjectView
	{
		[SerializeField] private TextMesh _playerLevelLabel;
		[SerializeField] private WorldMapObjectPlayerNameView _worldMapObjectPlayerNameView;
		[SerializeField] private SpriteRenderer _playerTitleIcon;

		public static string ShieldEffectIdPrefix = "_shield";
		private const string FireEffectIdPrefix = "_fire";
		private const string SmokeEffectIdPrefix = "_smoke";

		private int _currentLevel;
		private bool _hasShield;
		private bool _onFire;
		private bool _smoking;
		private int _titleId;
		/// <summary>
		/// Seconds left before fire and smoke are cleared; ticked down each frame by
		/// UpdateDamagedTimer.
		/// </summary>
		private float _damageTimeRemaining;

		private string _playerName = string.Empty;

		protected override void OnEnable()
		{
			base.OnEnable();
			UpdatesManager.AddUpdate(UpdateDamagedTimer, this);
		}

		protected override void OnDisable()
		{
			// Resetting through the properties hides the effects, so a re-enabled view starts
			// without any.
			IsShielded = false;
			IsOnFire = false;
			IsSmoking = false;
			UpdatesManager.RemoveUpdate(UpdateDamagedTimer);
			base.OnDisable();
		}

		protected override void OnDestroy()
		{
			IsShielded = false;
			IsOnFire = false;
			IsSmoking = false;
			base.OnDestroy();
		}
		
		public override void SetupInfo(WorldMapObject worldMapObject)
		{
			base.SetupInfo(worldMapObject);
			SetupInfo(worldMapObject.PlayerBaseData);
		}

		public void SetupInfo(PlayerBaseData playerBaseData)
		{
			if (playerBaseData == null)
				return;

			// _currentLevel starts at 0, so the label is only written when the level differs from
			// the last one shown.
			if (playerBaseData.Level != _currentLevel)
			{
				_playerLevelLabel.text = playerBaseData.Level.ToString();
			}

			_currentLevel = playerBaseData.Level;

			if (_worldMapObjectPlayerNameView != null)
			{
				_worldMapObjectPlayerNameView.SetupInfo(playerBaseData.OwnerId);
			}

			var worldMapSystem = Systems.Get<WorldMapSystem>();
			// The name is fetched before the flags are set because every effect id below is built
			// from it.
			_playerName = worldMapSystem.WorldMapHelper.GetPlayerName(playerBaseData.OwnerId, true);

			IsShielded = playerBaseData.HasShield;

			// Fire and smoke change only while burning time remains; otherwise they keep their
			// earlier state. A destroyed base burns and a damaged base smokes, so at most one of
			// the two is turned on here.
			if (playerBaseData.BurningSecondsRemaining > 0)
			{
				IsOnFire = playerBaseData.State == BaseState.BsDestroyed;
				IsSmoking = playerBaseData.State == BaseState.BsDamaged;

				_damageTimeRemaining = playerBaseData.BurningSecondsRemaining;
			}

			// With the id reset to 0, SetTitleSprite hides the title icon.
			_titleId = 0;
			SetTitleSprite();
		}

		public bool IsShielded
		{
			get
			{
				return _hasShield;
			}
			set
			{
				var worldMapSystem = Systems.Get<WorldMapSystem>();
				// Without the map system the flag is left unchanged, so a later set will try the
				// show or hide again.
				if (worldMapSystem == null)
					return;

				// Acting only on a change keeps repeated sets from spawning duplicate effects or
				// hiding ones that were never shown.
				if (value && !_hasShield)
				{
					worldMapSystem.EffectsManager.ShowEffectWithId(WorldMapEffectType.PeaceShield, _playerName + ShieldEffectIdPrefix, transform.position);
				}

				if (!value && _hasShield)
				{
					worldMapSystem.EffectsManager.HideEffect(_playerName + ShieldEffectIdPrefix);
				}

				_hasShield = value;
			}
		}

		public bool IsOnFire
		{
			get
			{
				return _onFire;
			}
			set
			{
				var worldMapSystem = Systems.Get<WorldMapSystem>();
				if (worldMapSystem == null)
					return;

				if (value && !_onFire)
				{
					worldMapSystem.EffectsManager.ShowEffectWithId(WorldMapEffectType.BaseFire, _playerName + FireEffectIdPrefix, transform.position);
				}

				if (!value && _onFire)
				{
					worldMapSystem.EffectsManager.HideEffect(_playerName + FireEffectIdPrefix);
				}

				_onFire = value;
			}
		}

		public bool IsSmoking
		{
			get
			{
				return _smoking;
			}
			set
			{
				var worldMapSystem = Systems.Get<WorldMapSystem>();
				if (worldMapSystem == null)
					return;

				if (value && !_smoking)
				{
					worldMapSystem.EffectsManager.ShowEffectWithId(WorldMapEffectType.BaseSmoke, _playerName + SmokeEffectIdPrefix, transform.position);
				}

				if (!value && _smoking)
				{
					worldMapSystem.EffectsManager.HideEffect(_playerName + SmokeEffectIdPrefix);
				}

				_smoking = value;
			}
		}

		private void UpdateDamagedTimer()
		{
			// The guard stops the countdown, and the repeated clearing, once it has reached zero,
			// e.g. 2.5 seconds left clears both effects after about 2.5 seconds of frames.
			if (!(_damageTimeRemaining > 0))
				return;

			_damageTimeRemaining -= Time.deltaTime;

			if (!(_damageTimeRemaining <= 0))
				return;

			IsOnFire = false;
			IsSmoking = false;
		}

		private void SetTitleSprite()
		{
			bool displayPlayerTitleIcon = _titleId != 0;
			// Only touches the GameObject when its active state really changes.
			if (_playerTitleIcon.gameObject.activeSelf != displayPlayerTitleIcon)
			{
				_playerTitleIcon.gameObject.SetActive(displayPlayerTitleIcon);
			}
		}
	}
}
