/*
 * Shows a plain notification. InitializeData copies the header and body, requests the sprite
 * asynchronously, applies the model's color config and plays the entry tween, whose completion
 * starts the linger timer. A mouse down or the timer plays the tween backward into Dispose, while
 * EndImmediate stops the tween and disposes at once. Dispose stops coroutines, consumes the
 * dequeued notification and restores the default icon.
 */
namespace ElroRia.Millenium.Notifications.Widgets
{
	using System.Collections;
	using UnityEngine;
	using UnityEngine.UI;
	using TMPro;
	using Moonshots.Shared;
	using Moonshots.Millenium.Notifications;
	using Logger = UnityEngine.Debug;

	public class GenericNotificationWidget : NotificationWidgetBase<NotificationWidgetModel>
	{
		[SerializeField]
		private Sprite _defaultIcon;
		[SerializeField]
		private TextMeshProUGUI _header;
		[SerializeField]
		private TextMeshProUGUI _body;
		[SerializeField]
		private ImageMoonshots _arrow;
		[SerializeField]
		private ImageMoonshots _handle;
		[SerializeField]
		private ImageMoonshots _icon;
		[SerializeField]
		private ImageMoonshots _background;
		[SerializeField]
		private Tweener _tweener;

		private const float MIN_WAIT_TIME = 1.0f;

		protected override IPromise InitializeData()
		{
			_body.overflowMode = TextOverflowModes.Ellipsis;
			_header.text = Model.Notification.Header;
			_body.text = Model.Notification.Body;

			// The sprite arrives later. Success and failure are handled by the two methods below.
			AssetProvider.GetSprite(Model.Notification.SpriteId).Then(OnGetSpriteSuccess, OnGetSpriteFail);
		
			_background.color = Model.ColorConfig.Base;
			_handle.color = Model.ColorConfig.Handle;
			// The icon is tinted only when ColorIcon is set. White leaves the sprite's own colors.
			_icon.color = Model.Notification.ColorIcon ? Model.ColorConfig.Icon : Color.white;
			_arrow.color = Model.ColorConfig.Base;
			_header.color = Model.ColorConfig.Header;
			_body.color = Model.ColorConfig.Body;

			_tweener.Play(()=>
			{
				StartWaiting(Model.Notification.LingerTime);
			});

			return Promise.Resolved();
		}

		private void OnGetSpriteSuccess(Sprite sprite)
		{
			// The sprite is applied only when its name matches the requested id, ignoring case.
			// Otherwise the icon keeps its current sprite.
			if(0 == string.Compare(Model.Notification.SpriteId, sprite.name, System.StringComparison.OrdinalIgnoreCase))
			{
				_icon.sprite = sprite;
			}
		}

		private void OnGetSpriteFail(System.Exception exception)
		{
			Logger.LogWarning(exception, this);
			_icon.sprite = _defaultIcon;
		}

		public void OnMouseDown()
		{
			AnimateOut();
		}

		protected void StartWaiting(float delay)
		{
			if(delay > 0)
			{
				StartCoroutine(Wait(Mathf.Max(MIN_WAIT_TIME, delay)));
			}
		}

		protected IEnumerator Wait(float delay)
		{
			yield return new WaitForSeconds(delay);
			AnimateOut();
		}

		/// <summary>
		/// Plays the tween back out, then releases the notice.
		/// </summary>
		protected void AnimateOut()
		{
			_tweener.ResumeBackward(Dispose);
		}

		public void EndImmediate()
		{
			// Stopping the tween with an empty callback means no tween completion runs, and
			// Dispose is called directly.
			_tweener.Stop(()=>{});
			Dispose();
		}

		public override void Dispose()
		{
			StopAllCoroutines();
			
			Systems.Get<NotificationSystem>().ConsumeLastDequeuedNotification();
			_icon.sprite = _defaultIcon;
			
			base.Dispose();
		}
	}
}
