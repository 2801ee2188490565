/*
 * Shows a march battle result as a popup. InitializeData reads a MarchBattleArrivalNotice from the
 * notification's custom data, points the arrows by who attacked, and works out the win or loss and
 * each side's remaining might from the player's side. It then sets the icons, header and body.
 * OnInitialized plays the entry tween and starts FullAnimation, which drains both icon fills from
 * 100% to the remaining percentages and then swaps the texts for the result while blending colors
 * toward win or lose. A tap, or the linger timer started after the entry tween, plays the tween
 * backward into Dispose. The mail button opens the battle report whose id the notice carried.
 */
namespace ElroRia.Millenium.Notifications.Widgets
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	using TMPro;
	using UnityEngine.EventSystems;
	using Moonshots.Shared;
	using Moonshots.Millenium.Notifications;
	using PELSALIA.MoonshotsShared;
	using Com.Elroria.Millennium.Protobuf.Marches;
	using PlayerProfile;
	using Mail;
	using Mail.Widgets;
	using Com.Elroria.Millennium.Protobuf.Mail;

	public class BattleNotificationWidget : NotificationWidgetBase<NotificationWidgetModel>, IPointerClickHandler
	{
		/// <summary>
		/// Positive linger times under one second are raised to this floor. A linger time of zero
		/// or less starts no timer at all, so the popup stays until it is tapped.
		/// </summary>
		private const float MIN_WAIT_TIME = 1.0f;

		//Components
		[NotNull]
		[SerializeField]private TextMeshProUGUI _header;
		[NotNull]
		[SerializeField]private TextMeshProUGUI _body;
		[NotNull]
		[SerializeField]private TextMeshProUGUI _battleResultText;
		[NotNull]
		[SerializeField]private TextMeshProUGUI _enemyPercentageText;
		[NotNull]
		[SerializeField]private TextMeshProUGUI _playerPercentageText;
		[NotNull]
		[SerializeField]private Image _icon;
		[NotNull]
		[SerializeField]private Image _enemyIcon;
		[NotNull]
		[SerializeField]private Image _playerIconFill;
		[NotNull]
		[SerializeField]private Image _playerIconFillDark;
		[NotNull]
		[SerializeField]private Image _enemyIconFill;
		[NotNull]
		[SerializeField]private Image _enemyIconFillDark;
		[NotNull]
		[SerializeField]private RectTransform _arrowsContainer;
		[NotNull]
		[SerializeField]private Image _arrow;
		[NotNull]
		[SerializeField]private Image _arrowGhost;
		[NotNull]
		[SerializeField]private ImageMoonshots _background;
		[NotNull]
		[SerializeField]private Tweener _tweener;
		[NotNull]
		[SerializeField]private Button _mailButton;

		/// <summary>
		/// Delay before the fill animation starts. A value of zero or less skips the wait.
		/// </summary>
		[Header("Animation")]
		[SerializeField]
		private float _waitTime;

		/// <summary>
		/// Both animation durations are read through Mathf.Abs, so a negative value acts like its
		/// positive.
		/// </summary>
		[SerializeField]
		private float _fillDurationSeconds = 1.0f;

		[SerializeField]
		private float _colorAnimationDurationSeconds = 0.5f;

		[SerializeField]
		[NotNull]
		private Sprite _mercBaseIcon;

		[Header("Localization")]
		[NotNull]
		[SerializeField]
		private LocalizationKey _victoryKey;

		[NotNull]
		[SerializeField]
		private LocalizationKey _completeVictoryKey;

		[NotNull]
		[SerializeField]
		private LocalizationKey _defeatKey;

		[NotNull]
		[SerializeField]
		private LocalizationKey _massiveDefeatKey;

		[NotNull]
		[SerializeField]
		private LocalizationKey _mercBaseKey;		

		[SerializeField]
		[Header("Data")]
		private string _contextTextFormat = "notificationcombat_{0}_{1}_name";

		[ReadOnly]
		[SerializeField]
		private string _playerRoleIsDefenderName = "playerisdefender";

		[ReadOnly]
		[SerializeField]
		private string _playerRoleIsAttackerName = "playerisattacker";

		[Header("Mail")]
		[SerializeField]
		private AssetReference _detailsScreenReference;

		[Header("Colors")]
		[NotNull]
		[SerializeField]
		private ColorReference _baseColor;
	
		[NotNull]
		[SerializeField]
		private ColorReference _baseColorArrow;

		[NotNull]
		[SerializeField]
		private ColorReference _baseColorGhost;

		[NotNull]
		[SerializeField]
		private ColorReference _winColor;
		
		[NotNull]
		[SerializeField]
		private ColorReference _winColorArrow;

		[NotNull]
		[SerializeField]
		private ColorReference _loseColor;
		
		[NotNull]
		[SerializeField]
		private ColorReference _loseColorArrow;

		[Header("Components")]
		[NotNull]
		[SerializeField]
		private Sprite _defaultIcon;		

		/// <summary>
		/// These hold percentages from 0 to 100, already turned to the player's side. FillImages
		/// scales them by 0.01.
		/// </summary>
		private int _enemyMightPercentageLeft;
		private int _playerMightPercentageLeft;
		private bool _playerWon;
		/// <summary>
		/// Ghost arrow color at 0.8 alpha. It is computed once in Awake and restored on every
		/// InitializeData.
		/// </summary>
		private Color _arrowGhostColor;
		private string _mailId;

		protected override void Awake()
		{
			base.Awake();

			_arrowGhostColor = _baseColorGhost.Value;
			_arrowGhostColor.a = 0.8f;

			// The listener is added once in Awake rather than per notification, so it is not added
			// again each time the widget shows a new notice.
			_mailButton.onClick.AddListener(ShowMailScreen);
		}

		protected override IPromise InitializeData()
		{
			PlayerProfileSystem playerProfileSystem = Systems.Get<PlayerProfileSystem>();
			
			// The as-cast gives null for any other kind of custom data. In that case only the
			// shared reset after the if-block runs.
			MarchBattleArrivalNotice marchBattleNotice = Model.Notification.CustomData as MarchBattleArrivalNotice;

			if(marchBattleNotice != null)
			{
				_mailId = marchBattleNotice.MailId;
				
				Vector3 scale = _arrowsContainer.localScale;
				// A scale of -1 mirrors the arrows container horizontally when the enemy attacked,
				// so the arrow direction follows who attacked.
				scale.x = marchBattleNotice.EnemyIsAttacker ? -1 : 1;
				_arrowsContainer.localScale = scale;

				// The notice reports the outcome from the attacker's side. For example, if the
				// enemy attacked and AttackerWon is false, the player won.
				_playerWon = marchBattleNotice.EnemyIsAttacker ?
					!marchBattleNotice.AttackerWon :
					marchBattleNotice.AttackerWon;

				// For example, if the enemy attacked with AttackerMightLeftPercentage 30 and
				// DefenderMightLeftPercentage 70, the enemy keeps 30 and the player 70.
				_enemyMightPercentageLeft = marchBattleNotice.EnemyIsAttacker ?
					marchBattleNotice.AttackerMightLeftPercentage :
					marchBattleNotice.DefenderMightLeftPercentage;
				_playerMightPercentageLeft = marchBattleNotice.EnemyIsAttacker ?
					marchBattleNotice.DefenderMightLeftPercentage :
					marchBattleNotice.AttackerMightLeftPercentage;

                // Mercenary bases use the serialized mercenary sprite's name instead of a profile
                // icon lookup.
                string enemyIconName = IsTargetMercenary(marchBattleNotice) ? _mercBaseIcon.name : playerProfileSystem.GetSpriteIdByIconId(marchBattleNotice.EnemyIcon);
				string myIconName = playerProfileSystem.GetSpriteIdByIconId(marchBattleNotice.OwnIcon);

				AssetProvider.GetSpriteAndSet(enemyIconName, _enemyIcon);
				AssetProvider.GetSpriteAndSet(myIconName, _icon);
				
				// Both texts start at 100%, and FillImages counts them down.
				_enemyPercentageText.SetText(string.Format("{0}%", 100));
				_playerPercentageText.SetText(string.Format("{0}%", 100));
				_body.overflowMode = TextOverflowModes.Ellipsis;

				// Brackets are added only when a tag exists. A null or empty tag passes through
				// unchanged, so the body shows just the enemy name.
				string tag = string.IsNullOrEmpty(marchBattleNotice.EnemyAllianceTag) ?
					marchBattleNotice.EnemyAllianceTag : 
					string.Format("[{0}]", marchBattleNotice.EnemyAllianceTag);

				// A win with the enemy at 0 or below gives complete victory, and any other win
				// gives victory. A loss with the player at 0 or below gives massive defeat, and
				// any other loss gives defeat.
				LocalizationKey _textResultKey = _playerWon ?
					_enemyMightPercentageLeft <= 0 ? _completeVictoryKey : _victoryKey :
					_playerMightPercentageLeft <= 0 ? _massiveDefeatKey : _defeatKey;

				string bodyText = IsTargetMercenary(marchBattleNotice) ? _mercBaseKey.Text() : string.Format("{0}{1}", tag, marchBattleNotice.EnemyName);
				_body.SetText(bodyText);
				
				string playerRole = marchBattleNotice.EnemyIsAttacker ? _playerRoleIsDefenderName : _playerRoleIsAttackerName;
				string contextText = string.Format(_contextTextFormat, marchBattleNotice.ScenarioType, playerRole);

				_header.SetText(Systems.Get<ILocalizationSystem>().Text(contextText));
				// The result text is set here but stays hidden until ShowBattleResult switches it
				// on.
				_battleResultText.SetText(_textResultKey.Text().ToUpper());
			}

			// This runs whatever the custom data was: header and body are shown, the result is
			// hidden, the fills are emptied and the base colors are applied.
			_body.gameObject.SetActive(true);
			_header.gameObject.SetActive(true);
			_battleResultText.gameObject.SetActive(false);

			_enemyIconFill.fillAmount = 0;
			_playerIconFill.fillAmount = 0;

			_background.color = _baseColor.Value;
			_arrow.color = _baseColorArrow.Value;
			_arrowGhost.color = _arrowGhostColor;

			return Promise.Resolved();
		}
		
		public override void OnInitialized()
		{
			// The linger timer starts only when the entry tween completes, so the linger time
			// counts from the moment the popup is fully shown.
			_tweener.Play(()=>
			{
				StartWaiting(Model.Notification.LingerTime);
			});

			// Setting to default value.

			_enemyIconFill.fillAmount = _playerIconFill.fillAmount = 1;
			_enemyIconFillDark.fillAmount = _playerIconFillDark.fillAmount = 0;

			// FullAnimation runs alongside the entry tween, not after it.
			StartCoroutine(FullAnimation());

			base.OnInitialized();
		}

		public override void Dispose()
		{
			// Stops the fill, color and linger coroutines so none of them touch the widget after
			// it is released.
			StopAllCoroutines();
			
			// Each Dispose consumes the last dequeued notification in NotificationSystem.
			Systems.Get<NotificationSystem>().ConsumeLastDequeuedNotification();
			// Puts the player icon back to the default sprite before the widget is released.
			_icon.sprite = _defaultIcon;
			
			base.Dispose();
		}

		public bool IsTargetMercenary(MarchBattleArrivalNotice data)
		{
			// True only for the two mercenary base scenarios.
			return data.ScenarioType == ScenarioType.MERC_BASE_ATTACK ||
			       data.ScenarioType == ScenarioType.MERC_BASE_SPY_ATTACK;
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			AnimateOut();
		}

		public void ShowMailScreen()
		{
			MailSystem mailSystem = Systems.Get<MailSystem>();
			
			Category battleCategory  = Category.NORMAL_BATTLE;
			// Looks up the mail with the stored id among NORMAL_BATTLE mails. If nothing is found,
			// the click does nothing.
			var battleMail = mailSystem.GetMailsByTypeAndIds(battleCategory, new List<string>{_mailId});
		
			if(battleMail.Count > 0)
			{
				var mailData = battleMail[0];
				// The details screen gets the found mail together with the full list of battle
				// mails.
				EventsManager.SendEvent(new OpenScreen().Set(_detailsScreenReference.AssetName, new MailDetailsScreenParameters().Set(mailData, mailSystem.GetMailsByType(battleCategory))));
			}
		}

		protected void StartWaiting(float delay)
		{
			// For example, a delay of 0.4 waits 1 second and a delay of 3 waits 3 seconds.
			if(delay > 0)
			{
				StartCoroutine(Wait(Mathf.Max(MIN_WAIT_TIME, delay)));
			}
		}

		protected IEnumerator Wait(float delay)
		{
			yield return new WaitForSeconds(delay);
			// When the wait ends, the popup leaves the same way as on a tap.
			AnimateOut();
		}

		/// <summary>
		/// Plays the tween back out, then releases the notice.
		/// </summary>
		protected void AnimateOut()
		{
			_tweener.ResumeBackward(Dispose);
		}

		protected IEnumerator FullAnimation()
		{
			if(_waitTime > 0)
			{
				yield return new WaitForSeconds(_waitTime);
			}

			// The fills drain completely before the result text and color change begin.
			yield return FillImages();
			yield return ShowBattleResult();
		}

		protected IEnumerator FillImages()
		{
			float startingTime = Time.realtimeSinceStartup;
			float elapsed = Time.realtimeSinceStartup - startingTime;

			// For example, an enemy with 30 left gives a target loss of 0.7. Its fill falls from 1
			// to 0.3 and its text from 100% to 30%.
			float targetEnemyMightPercentageLost = 1f - (_enemyMightPercentageLeft * 0.01f);
			float targetPlayerMightPercentageLost = 1f - (_playerMightPercentageLeft * 0.01f);

			float duration = Mathf.Abs(_fillDurationSeconds);
			
			// Time is measured with realtimeSinceStartup, so Time.timeScale does not slow or pause
			// the animation.
			while(elapsed < duration)
			{
				elapsed = Time.realtimeSinceStartup - startingTime;
				float normalizedStep = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;

				// Clamping the step keeps the last frame from overshooting; clamping the product
				// guards against percentages outside 0 to 100.
				float playerMightPercentageLost = Mathf.Clamp01(targetPlayerMightPercentageLost * normalizedStep);
				float enemyMightPercentageLost = Mathf.Clamp01(targetEnemyMightPercentageLost * normalizedStep);

				// Filling enemy Icon.
				_enemyIconFill.fillAmount = 1f - enemyMightPercentageLost;
				_enemyIconFillDark.fillAmount = enemyMightPercentageLost;

				// Filling player Icon.
				_playerIconFill.fillAmount = 1 - playerMightPercentageLost;
				_playerIconFillDark.fillAmount = playerMightPercentageLost;
				
				_enemyPercentageText.SetText(string.Format("{0}%", Mathf.RoundToInt((1f - enemyMightPercentageLost) * 100)));
				_playerPercentageText.SetText(string.Format("{0}%", Mathf.RoundToInt((1f - playerMightPercentageLost) * 100)));
				
				// Advances one step per frame.
				yield return null;
			}
		}

		private IEnumerator ShowBattleResult()
		{
			Color backgroundColor = _baseColor.Value;
			Color arrowColor = _baseColor.Value;
			
			float startingTime = Time.realtimeSinceStartup;
			float elapsed = Time.realtimeSinceStartup - startingTime;

			ColorReference targetColor = _playerWon ? _winColor : _loseColor;
			ColorReference targetArrowColor = _playerWon ? _winColorArrow : _loseColorArrow;

			// The header and body give way to the result text as soon as the color blend starts.
			_body.gameObject.SetActive(false);
			_header.gameObject.SetActive(false);
			_battleResultText.gameObject.SetActive(true);
			
			float duration = Mathf.Abs(_colorAnimationDurationSeconds);
			while(elapsed < duration)
			{
				elapsed = Time.realtimeSinceStartup - startingTime;
				float normalizedStep = (duration > 0) ? elapsed / duration : 1;

				// Changing background color.
				TweenUtility.LerpIfNotNaN(ref backgroundColor, _baseColor.Value, _baseColor.Value, targetColor.Value, normalizedStep);
				TweenUtility.LerpIfNotNaN(ref arrowColor, _baseColorArrow.Value, _baseColor.Value, targetArrowColor.Value, normalizedStep);
				_background.color = backgroundColor;
				_arrow.color = arrowColor;

				// The ghost arrow follows the background color at the same 0.8 alpha set in Awake.
				Color arrowGhostColor = backgroundColor;
				arrowGhostColor.a = 0.8f;
				_arrowGhost.color = arrowGhostColor;

				yield return null;
			}
		}
	}
}
