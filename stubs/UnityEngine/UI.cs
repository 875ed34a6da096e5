// Stand-in for Unity's UI, event system and scene manager (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events, UnityEngine.SceneManagement). Unity is not on this machine. The widgets are
// plain state the scripts set and read back; the event system keeps the selected object and tells
// its ISelectHandler scripts; LoadScene asks Engine to load the scene at the end of the frame.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class BaseEventData
	{
		public BaseEventData(EventSystem event_system) { }
	}

	public interface ISelectHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current;

		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable() => current = this;

		public void SetSelectedGameObject(GameObject selected)
		{
			if (selected == currentSelectedGameObject) return;
			currentSelectedGameObject = selected;
			if (!selected) return;
			foreach (Component c in selected.components.ToArray())
				if (c is ISelectHandler handler && c)
				{
					try { handler.OnSelect(new BaseEventData(this)); }
					catch (System.Exception e) { Engine.Report(c, "OnSelect", e); }
				}
		}
	}
}

namespace UnityEngine.Events
{
	/// <summary>
	/// Present for the namespace that scripts import; none of them calls it.
	/// </summary>
	public class UnityEvent { }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public struct ColorBlock
	{
		public Color highlightedColor;
	}

	public struct Navigation
	{
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }

		public Mode mode;
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public ColorBlock colors = new ColorBlock { highlightedColor = Color.white };
		public Navigation navigation = new Navigation { mode = Navigation.Mode.Automatic };
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

		float slider_value;

		public float minValue;
		public float maxValue = 1f;
		public Direction direction;

		public float value
		{
			get => slider_value;
			set => slider_value = value < minValue ? minValue : value > maxValue ? maxValue : value;
		}

		public void SetDirection(Direction new_direction, bool include_rect_layouts) => direction = new_direction;
	}

	public class Scrollbar : Selectable
	{
		float bar_value;

		public float value
		{
			get => bar_value;
			set => bar_value = value < 0 ? 0 : value > 1 ? 1 : value;
		}
	}

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class CanvasScaler : UIBehaviour
	{
		public float scaleFactor = 1f;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name) { this.name = name; }

		public string name { get; }

		public static bool operator ==(Scene a, Scene b) => a.name == b.name;
		public static bool operator !=(Scene a, Scene b) => a.name != b.name;
		public override bool Equals(object o) => o is Scene s && s == this;
		public override int GetHashCode() => (name ?? "").GetHashCode();
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() => new Scene(Engine.active_scene);

		/// <summary>
		/// Only a loaded scene is found; any other name gives an invalid scene.
		/// </summary>
		public static Scene GetSceneByName(string name) => new Scene(name == Engine.active_scene ? name : null);

		public static void LoadScene(string name) => Engine.RequestLoad(name);
	}
}
