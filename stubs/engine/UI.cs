// Stand-in for Unity's UnityEngine.UI and UnityEngine.EventSystems: the UI components as state the
// game sets and the start reads (texts, colours, sprites); pointer events come from Engine.Click.
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
	}

	public class Button : Selectable { }

	public class InputField : Selectable
	{
		public string text = "";
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData e); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData e); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData e); }
	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData e); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData e); }
}
