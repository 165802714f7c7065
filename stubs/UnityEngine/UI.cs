// Stand-in for UnityEngine.UI (Unity engine): the widgets keep the state the game sets and reads;
// nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		string value = "";
		public string text { get => value; set { this.value = value ?? ""; Engine.Shown(this, this.value); } }
	}

	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1f;
	}

	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float value { get; set; }
	}

	public class InputField : Selectable
	{
		public string text { get; set; } = "";
	}
}

// The game's scripts name this namespace in a using directive and use nothing from it.
namespace UnityEngine.EventSystems
{
	internal static class EventSystemNamespace { }
}
