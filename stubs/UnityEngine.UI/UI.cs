// Stand-in for Unity's UI components (UnityEngine.UI.Text and Image): they keep what the scripts set.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}
