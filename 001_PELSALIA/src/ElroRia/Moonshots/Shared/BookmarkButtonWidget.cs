/*
 * Defines a world-map button that opens the bookmark dialog for its coordinates, together with its
 * parameter and slot types. The parameters supply style, coordinates and the enabled and visible
 * flags, and ApplyParameters applies them both when the widget initializes and whenever its data
 * changes. The style colors the decoration, fill and border images. While the button is not
 * interactable, a separate disabled style replaces those colors without overwriting the saved
 * style. On click it asks the bookmarks controller whether a bookmark already exists there and
 * opens either the edit or the create dialog.
 */
using System;
using PELSALIA.Millennium;
using ElroRia.Moonshots.Millenium.WorldMap.Bookmarks;
using ElroRia.Millenium.WorldMap;
using ElroRia.Millenium.WorldMap.Widgets.BookmarkDialogs;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ElroRia.Moonshots.Shared
{
	[Serializable]
	public class BookmarkButtonParameters : ButtonWidgetBaseParameters
	{
		public DefaultButtonStyleConfig Style;

		public ElroRia.Millenium.WorldMap.WorldMapCoordinates Coordinates;

		public bool Enabled = true;

		public bool Visible = true;

		/// <summary>
		/// Makes a shallow copy: reference-typed values such as Style are shared with the original.
		/// </summary>
		public BookmarkButtonParameters Clone()
		{
			return new BookmarkButtonParameters
			{
				Style = Style, Coordinates = Coordinates, LocId = LocId, TitleText_DoNotUse = TitleText_DoNotUse,
				Enabled = Enabled, Visible = Visible, Action = Action,
			};
		}
	}


	[Serializable]
	public class BookmarkButtonSlotContent : ButtonSlotContentBase
	{
		public BookmarkButtonParameters Parameters = new BookmarkButtonParameters();

		public override ButtonWidgetBaseParameters Params
		{
			get => Parameters;
			// A value of any other parameter type becomes null through the as cast.
			set => Parameters = value as BookmarkButtonParameters;
		}
	}

	public class BookmarkButtonWidget : ButtonWidgetBase<BookmarkButtonParameters>, HasButton, IPointerDownHandler, IPointerUpHandler, HasAction
	{
		[SerializeField] private Image _fill;

		[SerializeField] private Image _shadow;

		[SerializeField] private Image _decoration;

		[SerializeField] private Image _border;

		[SerializeField] private DefaultButtonStyleConfig _disableStyle;
		[SerializeField] private AssetReference _editBookmarkDialog;
		[SerializeField] private AssetReference _createBookmarkDialog;
		

		/// <summary>
		/// Set from every style that ApplyStyleConfig applies, the disabled style included, and
		/// cleared in Dispose.
		/// </summary>
		private AudioAsset _clickSoundOverride;

		/// <summary>
		/// Sound precedence: first the override from the last applied style, then the sound of
		/// Model.Style, then the default _clickSound. If all of them are null, nothing plays.
		/// </summary>
		protected override void PlayClickSound()
		{
			var clickSound = _clickSound;

			if (_clickSoundOverride != null)
			{
				clickSound = _clickSoundOverride;
			}
			else if (Model.Style != null && Model.Style.ClickSound != null)
			{
				clickSound = Model.Style.ClickSound;
			}

			if (clickSound != null)
			{
				Systems.Get<DynamicAudioSystem>().Play(clickSound);
			}
		}

		public override void OnInitialized()
		{
			base.OnInitialized();
			ApplyParameters(Model);

			SetAction(Model.Action);
		}

		public override void Dispose()
		{
			_clickSoundOverride = null;
			base.Dispose();
		}

		/// <summary>
		/// Colors the decoration, fill and border images but not the shadow. saveToModel is false
		/// for the disabled style, so Model.Style keeps the normal style for when the button is
		/// enabled again.
		/// </summary>
		private void ApplyStyleConfig(DefaultButtonStyleConfig style, bool saveToModel = true)
		{
			_decoration.color = style.ButtonDecorationColor.Value;
			_fill.color = style.ButtonFillColor.Value;
			_border.color = style.ButtonBorderColor.Value;
			_clickSoundOverride = style.ClickSound;
			if (saveToModel)
			{
				Model.Style = style;
			}
		}

		/// <summary>
		/// Leaves the image unchanged when the style has no color for that state.
		/// </summary>
		private void SetNonNullColor(Image image, ColorReference colorReference)
		{
			if (colorReference != null)
			{
				image.color = colorReference.Value;
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// A disabled button only plays the disabled style's click sound and keeps its disabled
			// colors.
			if (!Interactable)
			{
				if (_disableStyle.ClickSound != null)
				{
					Systems.Get<DynamicAudioSystem>().Play(_disableStyle.ClickSound);
				}

				return;
			}

			SetNonNullColor(_decoration, Model.Style.ButtonDecorationPressedColor);
			SetNonNullColor(_fill, Model.Style.ButtonFillPressedColor);
			SetNonNullColor(_border, Model.Style.ButtonBorderPressedColor);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (!Interactable)
			{
				return;
			}

			SetNonNullColor(_decoration, Model.Style.ButtonDecorationColor);
			SetNonNullColor(_fill, Model.Style.ButtonFillColor);
			SetNonNullColor(_border, Model.Style.ButtonBorderColor);
		}

		public override bool Interactable
		{
			set
			{
				base.Interactable = value;
				ApplyStyleConfig(value ? Model.Style : _disableStyle, false);
			}
		}

		public override void ApplyParameters(BookmarkButtonParameters parameters)
		{
			base.ApplyParameters(parameters);

			Visible = parameters.Visible;

			// The style is saved before Interactable is set. In the reverse order, a disabled
			// button would be repainted with its normal colors.
			ApplyStyleConfig(parameters.Style);
			Interactable = parameters.Enabled;
		}

		protected override IPromise OnDataChanged()
		{
			if (Model != null)
			{
				ApplyParameters(Model);
			}
			else
			{
				Visible = false;
			}

			return base.OnDataChanged();
		}
		protected override void OnClick()
		{
			ElroRia.Moonshots.Millenium.WorldMap.Bookmarks.WorldMapBookmark existentBookmark =
				Systems.Get<WorldMapSystem>().BookmarksController.HasBookmark(Model.Coordinates);

			// Both dialogs receive only the coordinates and no callbacks.
			AssetReference dialog = existentBookmark != null ? _editBookmarkDialog : _createBookmarkDialog;


			BookmarkDialogParameters parameters =
				new BookmarkDialogParameters(Model.Coordinates, null, null, null);

			EventsManager.SendEvent(new OpenDialog().Set(dialog.AssetName, parameters, true));
			base.OnClick();
		}

		public void AddAction(UnityEngine.Events.UnityAction additionalAction)
		{
			_button.onClick.AddListener(additionalAction);
		}

		public void RemoveAction(UnityEngine.Events.UnityAction actionToRemove)
		{
			_button.onClick.RemoveListener(actionToRemove);
		}

		public Button GetButton()
		{
			return GetComponent<Button>();
		}
	}
}
