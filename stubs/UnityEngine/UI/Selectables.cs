// Engine stand-in: UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider,
// Scrollbar, InputField): they hold their values and raise their events when a value changes or,
// for Button, when a pointer click is routed to it (ExecuteEvents).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Controls here keep their values and raise events, but none plays transitions: SpriteState
	/// sprites and states are only stored, while Unity's Selectable swaps them as the state
	/// changes.
	/// </summary>
	[Serializable]
	public struct SpriteState
	{
		[SerializeField] Sprite m_HighlightedSprite;
		[SerializeField] Sprite m_PressedSprite;
		[SerializeField] Sprite m_DisabledSprite;

		public Sprite highlightedSprite { get => m_HighlightedSprite; set => m_HighlightedSprite = value; }
		public Sprite pressedSprite { get => m_PressedSprite; set => m_PressedSprite = value; }
		public Sprite disabledSprite { get => m_DisabledSprite; set => m_DisabledSprite = value; }
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		[SerializeField] SpriteState m_SpriteState;

		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public SpriteState spriteState { get => m_SpriteState; set => m_SpriteState = value; }

		/// <summary>Interactable, and no CanvasGroup above it forbids it.</summary>
		public virtual bool IsInteractable()
		{
			if (!m_Interactable)
				return false;
			// Unlike Unity, a group with ignoreParentGroups set does not stop this walk up the
			// parents.
			for (var t = transform; t != null; t = t.parent)
			{
				foreach (var group in t.GetComponents<CanvasGroup>())
					if (group.enabled && !group.interactable)
						return false;
			}
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
				return;
			m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;
		[SerializeField] ToggleGroup m_Group;
		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get => m_IsOn;
			set => Set(value, true);
		}

		public ToggleGroup group
		{
			get => m_Group;
			set
			{
				m_Group?.UnregisterToggle(this);
				m_Group = value;
				if (value != null && IsActive())
				{
					value.RegisterToggle(this);
					if (m_IsOn)
						value.NotifyToggleOn(this);
				}
			}
		}

		internal void Set(bool value, bool notify)
		{
			if (m_IsOn == value)
				return;
			// Switching off the last toggle that is on, in a group that forbids it, returns here
			// with no event; Unity forces it back on and still raises onValueChanged(true).
			if (!value && m_Group != null && m_Group.IsActive() && !m_Group.allowSwitchOff && !m_Group.AnyOtherOn(this))
				return;
			m_IsOn = value;
			if (value && m_Group != null && m_Group.IsActive())
				m_Group.NotifyToggleOn(this);
			if (notify)
				onValueChanged.Invoke(m_IsOn);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (m_Group != null)
				m_Group.RegisterToggle(this);
		}

		protected override void OnDisable()
		{
			m_Group?.UnregisterToggle(this);
			base.OnDisable();
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
				isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		[SerializeField] bool m_AllowSwitchOff;
		readonly List<Toggle> _toggles = new List<Toggle>();

		/// <summary>
		/// This is internal and read-only here, while Unity's allowSwitchOff is a public property
		/// the game can set.
		/// </summary>
		internal bool allowSwitchOff => m_AllowSwitchOff;

		internal void RegisterToggle(Toggle toggle)
		{
			if (!_toggles.Contains(toggle))
				_toggles.Add(toggle);
		}

		internal void UnregisterToggle(Toggle toggle) => _toggles.Remove(toggle);

		/// <summary>Switches the other toggles of the group off.</summary>
		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (var t in _toggles.ToArray())
				if (t != toggle && t.isOn)
				{
					bool allow = m_AllowSwitchOff;
					m_AllowSwitchOff = true;
					t.isOn = false;
					m_AllowSwitchOff = allow;
				}
		}

		internal bool AnyOtherOn(Toggle toggle) => _toggles.Exists(t => t != toggle && t.isOn);

	}

	/// <summary>
	/// Unlike Unity's Slider, this one takes no pointer or drag events, so only code changes its
	/// value.
	/// </summary>
	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

		public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value, true); } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value, true); } }
		public bool wholeNumbers { get => m_WholeNumbers; set { m_WholeNumbers = value; Set(m_Value, true); } }

		public virtual float value
		{
			get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value;
			set => Set(value, true);
		}

		public float normalizedValue
		{
			get => Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.Clamp01((value - m_MinValue) / (m_MaxValue - m_MinValue));
			set => this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value);
		}

		void Set(float input, bool notify)
		{
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers)
				v = Mathf.Round(v);
			if (m_Value == v)
				return;
			m_Value = v;
			if (notify)
				m_OnValueChanged.Invoke(v);
		}
	}

	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : UnityEvent<float> { }

		public enum Direction
		{
			LeftToRight = 0,
			RightToLeft = 1,
			BottomToTop = 2,
			TopToBottom = 3
		}

		[SerializeField] float m_Value;
		[SerializeField] float m_Size = 0.2f;
		[SerializeField] Direction m_Direction;
		[SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public Direction direction { get => m_Direction; set => m_Direction = value; }
		public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }

		public float value
		{
			get => m_Value;
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_Value == v)
					return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		public enum ContentType
		{
			Standard = 0,
			Autocorrected = 1,
			IntegerNumber = 2,
			DecimalNumber = 3,
			Alphanumeric = 4,
			Name = 5,
			EmailAddress = 6,
			Password = 7,
			Pin = 8,
			Custom = 9
		}

		public enum CharacterValidation
		{
			None = 0,
			Integer = 1,
			Decimal = 2,
			Alphanumeric = 3,
			Name = 4,
			EmailAddress = 5
		}

		public enum LineType
		{
			SingleLine = 0,
			MultiLineSubmit = 1,
			MultiLineNewline = 2
		}

		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		[Serializable]
		public class SubmitEvent : UnityEvent<string> { }

		[Serializable]
		public class OnChangeEvent : UnityEvent<string> { }

		[SerializeField] string m_Text = "";
		[SerializeField] Text m_TextComponent;
		[SerializeField] ContentType m_ContentType;
		[SerializeField] CharacterValidation m_CharacterValidation;
		[SerializeField] LineType m_LineType;
		[SerializeField] TouchScreenKeyboardType m_KeyboardType;
		[SerializeField] int m_CharacterLimit;
		[SerializeField] bool m_ReadOnly;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
		public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public OnValidateInput onValidateInput { get; set; }
		public Text textComponent { get => m_TextComponent; set => m_TextComponent = value; }
		public ContentType contentType { get => m_ContentType; set => m_ContentType = value; }
		public CharacterValidation characterValidation { get => m_CharacterValidation; set => m_CharacterValidation = value; }
		public LineType lineType { get => m_LineType; set => m_LineType = value; }
		public TouchScreenKeyboardType keyboardType { get => m_KeyboardType; set => m_KeyboardType = value; }
		public bool readOnly { get => m_ReadOnly; set => m_ReadOnly = value; }

		public int characterLimit
		{
			get => m_CharacterLimit;
			set
			{
				m_CharacterLimit = Math.Max(0, value);
				text = m_Text;
			}
		}

		/// <summary>Setting the text cuts it to the character limit, shows it in the text component
		/// and raises onValueChanged when it changed.</summary>
		public string text
		{
			get => m_Text;
			set
			{
				// Unlike Unity, the text is not passed through onValidateInput or
				// characterValidation, and single-line fields keep their newlines; only the
				// character limit applies, so a limit of 3 turns "abcd" into "abc".
				string v = value ?? "";
				if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit)
					v = v.Substring(0, m_CharacterLimit);
				if (m_TextComponent != null)
					m_TextComponent.text = v;
				if (m_Text == v)
					return;
				m_Text = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}
}
