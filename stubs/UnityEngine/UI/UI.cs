// Stand-in for Unity's UnityEngine.UI (Graphic, Text, Image, Selectable, Button, InputField): state only, nothing drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Selectable : MonoBehaviour
	{
		Image imageValue;
		public bool interactable { get; set; } = true;
		/// <summary>The Image on the same object unless one was set.</summary>
		public Image image { get { return imageValue ?? GetComponent<Image>(); } set { imageValue = value; } }
	}

	public class Button : Selectable
	{
	}

	public class InputField : Selectable
	{
		string textValue = "";
		public string text { get { return textValue; } set { textValue = value ?? ""; } }
	}
}
