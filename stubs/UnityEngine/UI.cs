// Stands in for the Unity engine's retained-mode UI (UnityEngine.UI), its events
// (UnityEngine.Events) and pointer events (UnityEngine.EventSystems). Nothing is drawn or
// raycast: the components hold their state (text, colour, sprite, fill, value, alpha) for the
// scripts and the host's screen dump, and the host clicks a button by invoking its onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			if (call != null)
				m_Calls.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in m_Calls.ToArray())
				call();
		}
	}
}

namespace UnityEngine.EventSystems
{
	// The scene's event system object; the host does its work.
	public class EventSystem : MonoBehaviour
	{
	}

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem)
		{
		}

		public Vector2 position { get; set; }
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : MonoBehaviour
	{
		Color m_Color = Color.white;

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		// No tweening: the target colour is there at once.
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			if (useAlpha)
				m_Color = targetColor;
			else
				m_Color = new Color(targetColor.r, targetColor.g, targetColor.b, m_Color.a);
		}
	}

	public class Image : Graphic
	{
		Sprite m_Sprite;
		float m_FillAmount = 1f;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Text : Graphic
	{
		string m_Text = "";
		int m_FontSize = 14;
		Font m_Font;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}

		public int fontSize
		{
			get { return m_FontSize; }
			set { m_FontSize = value; }
		}

		public Font font
		{
			get { return m_Font; }
			set { m_Font = value; }
		}
	}

	public class Selectable : MonoBehaviour
	{
		bool m_Interactable = true;
		Image m_Image;

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		// The graphic the selectable tints; unset, it is the Image on the same object, as the
		// editor sets it up.
		public Image image
		{
			get { return m_Image != null ? m_Image : GetComponent<Image>(); }
			set { m_Image = value; }
		}
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}
	}

	public class Slider : Selectable
	{
		float m_MinValue = 0f;
		float m_MaxValue = 1f;
		float m_Value = 0f;

		public float minValue
		{
			get { return m_MinValue; }
			set { m_MinValue = value; Set(m_Value); }
		}

		public float maxValue
		{
			get { return m_MaxValue; }
			set { m_MaxValue = value; Set(m_Value); }
		}

		public float value
		{
			get { return m_Value; }
			set { Set(value); }
		}

		void Set(float input)
		{
			float clamped = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			m_Value = clamped;
		}
	}
}

namespace UnityEngine
{
	// The root of a UI tree; enabled decides whether it shows.
	public class Canvas : Behaviour
	{
	}

	// Fades and gates a UI subtree; kept as state only.
	public class CanvasGroup : Component
	{
		float m_Alpha = 1f;
		bool m_Interactable = true;
		bool m_BlocksRaycasts = true;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		public bool interactable
		{
			get { return m_Interactable; }
			set { m_Interactable = value; }
		}

		public bool blocksRaycasts
		{
			get { return m_BlocksRaycasts; }
			set { m_BlocksRaycasts = value; }
		}
	}
}
