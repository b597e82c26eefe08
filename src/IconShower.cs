/*
 * Draws a texture, untinted, into a logical rectangle from the post-render callback, registering
 * on Start and unregistering on destroy. Nothing is drawn while the object is inactive or no
 * texture is set. The pixel matrix is pushed and popped so the camera matrices are restored
 * afterwards.
 */
using UnityEngine;
public class IconShower : MonoBehaviour, IPostRenderCB
{
    public Texture2D value;
    public string icontag;
    public Rect rectangle;
    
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
        if (this.value == null)
        {
            return;
        }
        GL.PushMatrix();
        GL.LoadPixelMatrix();
        Draw.LRectangeWithTexture(this.rectangle, this.value, new Color32(255, 255, 255, 255));

        GL.PopMatrix();
    }
}
