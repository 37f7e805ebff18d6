// Part of the stand-in of the Unity engine: the legacy GUIElement and GUITexture (a screen-space image; HitTest
// tells whether a screen pixel falls inside its pixelInset).
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(new Vector2(screenPosition.x, screenPosition.y));
		public bool HitTest(Vector3 screenPosition, Camera camera) => HitTest(screenPosition);
		public virtual Rect GetScreenRect() => new Rect(0f, 0f, 0f, 0f);
		public Rect GetScreenRect(Camera camera) => GetScreenRect();
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
		public override Rect GetScreenRect() => pixelInset;
	}
}
