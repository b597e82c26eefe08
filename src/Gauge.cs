/*
 * Draws a horizontal bar from the post-render callback: a translucent background over the full
 * rectangle, then a fill whose width is value times the full width, so value 0.25 covers a
 * quarter.
 */
using UnityEngine;
public class Gauge : MonoBehaviour, IPostRenderCB
{
	public float value;
	public string gaugetag;
	public Rect Rectangle;
	private void Start()
	{
		Utils.RegisterPostRenderComponent(this);
	}
	private void OnDestroy()
	{
		Utils.UnRegisterPostRenderComponent(this);
	}
	public void SendPostRenderCB()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		GL.PushMatrix();
		GL.LoadPixelMatrix();
		Draw.LRectange(this.Rectangle, new Color32(34, 37, 96, 128));
		Draw.LRectange(new Rect(this.Rectangle.x, this.Rectangle.y, this.Rectangle.width * this.value, this.Rectangle.height), new Color32(255, 230, 130, 128));
		GL.PopMatrix();
	}
}
