/*
 * Extends Unity's ScrollRect with a scrollbar that fades out after a period without dragging and
 * fades back in when a drag starts, a timed forced scroll position, and drag start/end callbacks.
 * Every coroutine runs on the UpdatesSystem, not on this component, so each handle is kept and
 * stopped explicitly on layout dispose and on destroy. HideScrollbar and ShowScrollbar start each
 * other in turn, sharing the _scrollBarShowHideCoroutine field. Each fade stops the previous fade
 * before it starts. In this class the cycle is first started by OnLayoutInitialize.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
	public class ScrollRectMoonshots : ScrollRect, ISpawnable
	{
		private const string ITEM_PATH = "GameObject/UI/ScrollRect Moonshots";

		/// <summary>
		/// Seconds without dragging before the scrollbar begins to fade out.
		/// </summary>
		[SerializeField]
		private float _fadeOutDelay = 1f;
		/// <summary>
		/// Vertical normalized position applied on layout initialize; in ScrollRect, 1 is the top
		/// of the content.
		/// </summary>
		[SerializeField]
		private float _initialScrollPos = 1f;
		[SerializeField]
		private float _autoScrollDuration = 1f;

		public System.Action<float> OnScrollEndPosition;
		public System.Action OnStartDrag;

		private CanvasGroup			_scrollbarGroupCanvas;
		private float				_autoScrollPosition = 1f;
		/// <summary>
		/// Time of the last drag activity; HideScrollbar measures the delay from it.
		/// </summary>
		private float				_inactiveTime;
		private bool				_isDragging;
		private Coroutine			_scrollBarShowHideCoroutine;
		private Coroutine			_scrollBarFadeCoroutine;
		private float				_fadeStartTime;
		private Coroutine			_autoScrollRoutine;
		/// <summary>
		/// Content size at Awake; OnLayoutInitialize restores its height.
		/// </summary>
		private Vector2				_chachedContentAwakeSize;

		protected override void Awake()
		{
			base.Awake();

			// Only one CanvasGroup is faded: the vertical scrollbar's if one is assigned,
			// otherwise the horizontal one's. Without a CanvasGroup the fades are skipped.
			if (verticalScrollbar != null)
			{
				_scrollbarGroupCanvas = verticalScrollbar.GetComponent<CanvasGroup>();
			}
			else if (horizontalScrollbar != null)
			{
				_scrollbarGroupCanvas = horizontalScrollbar.GetComponent<CanvasGroup>();
			}

			if (content != null)
			{
				_chachedContentAwakeSize = content.sizeDelta;
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (!Application.isPlaying)
			{
				return;
			}

			var updatesSystem = Systems.Get<UpdatesSystem>();
			if (updatesSystem)
			{
				if (_autoScrollRoutine != null)
					updatesSystem.StopCoroutine(_autoScrollRoutine);
				if (_scrollBarShowHideCoroutine != null)
					updatesSystem.StopCoroutine(_scrollBarShowHideCoroutine);
				if (_scrollBarFadeCoroutine != null)
					updatesSystem.StopCoroutine(_scrollBarFadeCoroutine);
			}
		}

		public void OnLayoutDispose()
		{
			if (_scrollBarShowHideCoroutine != null)
				Systems.Get<UpdatesSystem>().StopCoroutine(_scrollBarShowHideCoroutine);

			if (_scrollBarFadeCoroutine != null)
				Systems.Get<UpdatesSystem>().StopCoroutine(_scrollBarFadeCoroutine);
		}

		public void OnLayoutInitialize()
		{
			// Clears leftover inertia so it does not move the content away from the forced
			// position.
			velocity = Vector2.zero;
			ForceScrollPosition(_initialScrollPos);
			if(_scrollbarGroupCanvas != null)
				_scrollbarGroupCanvas.alpha = 1f;
			
			_inactiveTime = Time.time;
			_scrollBarShowHideCoroutine = Systems.Get<UpdatesSystem>().StartCoroutine(HideScrollbar());
			
			//Workaround to force scrollbar regeneration
			if(content != null)
			{
				var size = content.sizeDelta;
				// Only the height goes back to its Awake value; the width keeps its current value.
				size.y = _chachedContentAwakeSize.y;
				content.sizeDelta = size;
			}
		}

		public void OnWidgetInitialized()
		{
		}

		public void ForceScrollPosition(float position)
		{
			// Stopping the running routine lets a newer target replace the old one instead of two
			// routines setting the position.
			if(_autoScrollRoutine != null)
				Systems.Get<UpdatesSystem>().StopCoroutine(_autoScrollRoutine);

			_autoScrollPosition = position;
			_autoScrollRoutine = Systems.Get<UpdatesSystem>().StartCoroutine(AutoScroll());
		}

		public override void OnBeginDrag(PointerEventData eventData)
		{
			base.OnBeginDrag(eventData);

			_isDragging = true;

			if (OnStartDrag != null)
			{
				OnStartDrag();
			}
		}

		public override void OnEndDrag(PointerEventData eventData)
		{
			base.OnEndDrag(eventData);

			_isDragging = false;

			if(OnScrollEndPosition != null)
			{
				// Reports the vertical position even when only a horizontal scrollbar is set.
				OnScrollEndPosition(verticalNormalizedPosition);
			}
		}

		private IEnumerator ShowScrollbar()
		{
			// Polls every frame until a drag begins, then fades in and hands back to
			// HideScrollbar.
			while(!_isDragging)
				yield return null;

			if(_scrollbarGroupCanvas != null)
			{
				if(_scrollBarFadeCoroutine != null)
					Systems.Get<UpdatesSystem>().StopCoroutine(_scrollBarFadeCoroutine);
				
				_scrollBarFadeCoroutine = Systems.Get<UpdatesSystem>().StartCoroutine(FadeInScrollbar());
			}
				
			_inactiveTime = Time.time;
			_scrollBarShowHideCoroutine = Systems.Get<UpdatesSystem>().StartCoroutine(HideScrollbar());
		}

		private IEnumerator HideScrollbar()
		{
			// Dragging keeps refreshing _inactiveTime, so the fade starts only _fadeOutDelay
			// seconds after the last dragged frame. For example, with a delay of 1 and a drag
			// ending at t=5, fading starts near t=6.
			while(Time.time - _inactiveTime < _fadeOutDelay)
			{
				if(_isDragging)
					_inactiveTime = Time.time;
				yield return null;
			}

			if(_scrollbarGroupCanvas != null)
			{
				if(_scrollBarFadeCoroutine != null)
						Systems.Get<UpdatesSystem>().StopCoroutine(_scrollBarFadeCoroutine);
						
				_scrollBarFadeCoroutine = Systems.Get<UpdatesSystem>().StartCoroutine(FadeOutScrollbar());
			}

			yield return null;
			_scrollBarShowHideCoroutine = Systems.Get<UpdatesSystem>().StartCoroutine(ShowScrollbar());
		}

		private IEnumerator FadeInScrollbar()
		{
			_fadeStartTime = Time.time;
			float duration = 1f;
			while((Time.time - _fadeStartTime) <= duration)
			{
				if(_scrollbarGroupCanvas != null)
					_scrollbarGroupCanvas.alpha = Mathf.Max(_scrollbarGroupCanvas.alpha, (Time.time - _fadeStartTime) / duration);

				yield return null;
			}

			if(_scrollbarGroupCanvas != null)
				_scrollbarGroupCanvas.alpha = 1f;

			_scrollBarFadeCoroutine = null;
		}

		private IEnumerator FadeOutScrollbar()
		{
			_fadeStartTime = Time.time;
			float duration = 1f;
			while((Time.time - _fadeStartTime) <= duration)
			{
				// Min never raises alpha, so a bar at 0.3 holds until 0.7 s have passed.
				_scrollbarGroupCanvas.alpha = Mathf.Min(_scrollbarGroupCanvas.alpha, 1f - (Time.time - _fadeStartTime) / duration);
				yield return null;
			}

			_scrollbarGroupCanvas.alpha = 0f;
			_scrollBarFadeCoroutine = null;
		}

		private IEnumerator AutoScroll()
		{
			float startTime = Time.time;
			float duration = _autoScrollDuration;
			while(!_isDragging && (Time.time - startTime) <= duration)
			{
				// Reassigned every frame for _autoScrollDuration seconds, so layout changes during
				// that time don't move it; a drag ends the loop early.
				verticalNormalizedPosition = _autoScrollPosition;
				yield return null;
			}
		}
	}
}
