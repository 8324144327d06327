// Stand-in for Unity's UI (UnityEngine.UI): an Image and a Text hold what the start prints; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}
