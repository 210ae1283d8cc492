// Stand-in for Unity's UI Text and RectTransform: they hold their state and draw nothing (engine stand-in).
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public enum Axis { Horizontal = 0, Vertical = 1 }
		public Vector2 sizeDelta;
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			if (axis == Axis.Horizontal) sizeDelta = new Vector2(size, sizeDelta.y);
			else sizeDelta = new Vector2(sizeDelta.x, size);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		string sText = "";
		public string text { get { return sText; } set { sText = value ?? ""; } }
	}
}
