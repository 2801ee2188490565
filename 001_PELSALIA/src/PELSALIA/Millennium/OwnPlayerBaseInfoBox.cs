/*
 * Extends the player base info box for the local player's own base. It counts down the peace
 * shield time on the shield button and prefers the icon from the player's last saved profile. The
 * shield end time is fixed once at initialization. A repeating handler created there is started
 * and stopped with the listeners, and it refreshes the button text.
 */
namespace PELSALIA.Millennium {
	using ElroRia.Moonshots.Millenium.Consumables.Handlers;
	using ElroRia.Millenium.PlayerProfile;
	using ElroRia.Moonshots.Millenium.Consumables;
	using ElroRia.Moonshots.Shared;

	public class OwnPlayerBaseInfoBox : PlayerBaseInfoBox {
		/// <summary>
		/// Interval handed to the update handler between UpdateTimers calls.
		/// </summary>
		private const float UPDATE_FREQUENCY = 1f;

		private UpdateHandler _updateHandler;
		private double _shieldEndTime;
		private PlayerProfileSystem _playerProfileSystem;

		protected override void Awake()
		{
			_playerProfileSystem = Systems.Get<PlayerProfileSystem>();
			base.Awake();
		}

		protected override IPromise InitializeData() {
			_updateHandler = this.CreateUpdateHandler(UpdateTimers, UPDATE_FREQUENCY);
			// Turns the shield handler's time left into an absolute end time, so each tick only
			// subtracts the current time. The shield is not re-read after this point.
			_shieldEndTime = TimestampUtil.CurrentTime + Systems.Get<ConsumablesSystem>().GetHandler<ConsumablePeaceShieldHandler>().TimeLeft;
			return base.InitializeData();
		}
		
		protected override void AddListeners()
		{
			base.AddListeners();
			
			_updateHandler.StartUpdate();
		}

		protected override void RemoveListeners()
		{
			base.RemoveListeners();
			
			_updateHandler.StopUpdate();
		}

		/// <summary>
		/// Falls back to the base icon when no saved profile data exists yet.
		/// </summary>
		protected override void UpdateIconParameters()
		{
			if (_playerProfileSystem.CurrentPlayerLastSavedProfileData != null)
			{
				Icon.Parameters.SpriteId = _playerProfileSystem.GetSpriteIdByIconId(_playerProfileSystem.CurrentPlayerLastSavedProfileData.VisualWodId);
			}
			else
			{
				base.UpdateIconParameters();
			}
		}

		private void UpdateTimers() {
			double currentPeaceTime = _shieldEndTime - TimestampUtil.CurrentTime;
			// When the shield has expired, the button text is cleared rather than showing zero or
			// a negative time.
			string timeText = currentPeaceTime > 0 ? currentPeaceTime.ToTimeString() : string.Empty;
			DefaultButtonWidget button = GetButton(InfoBoxButtonType.Shield);
			if (button != null) {
				button.SetInlineText(timeText);
			}
		}
	}
}
