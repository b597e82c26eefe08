/*
 * Draws flat and textured rectangles in immediate mode through the GL API, while a pixel matrix is
 * loaded, as the gauge and icon components do. Three shared materials are created on first use and
 * reused by every call, so a colour or texture set by one call stays on the material for the next.
 * The plain variants take logical units scaled by GUIUtils.Ratio. The L variants go through
 * GUIUtils.LogicalToPhysicalRect, so negative coordinates anchor to the right or bottom edge. The
 * Direct variants take pixels unchanged.
 */
using UnityEngine;
public class Draw
{
    private static Material lineMaterial;
    private static Material textureMaterial;
    private static Material transparent;
    private static void CreateMaterials()
    {
        // Only lineMaterial is tested, because the three materials are only ever created together
        // here.
        if (lineMaterial == null)
        {
            textureMaterial = new Material(Shader.Find("Custom/TranTex"));
            // The hide flags keep the generated materials and shaders out of the hierarchy and out
            // of saved scenes.
            textureMaterial.hideFlags = HideFlags.HideAndDontSave;
            textureMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
            transparent = new Material(Shader.Find("Custom/TransDir"));
            transparent.hideFlags = HideFlags.HideAndDontSave;
            transparent.shader.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial = new Material(Shader.Find("Custom/TransDir"));
            lineMaterial.hideFlags = HideFlags.HideAndDontSave;
            lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
        }
    }
    public static void Rectange(float x, float y, float w, float h)
    {
        Draw.CreateMaterials();
        // No colour is set here, so the quad uses whatever _Color the last LRectange call left on
        // lineMaterial.
        Draw.lineMaterial.SetPass(0);
        // Logical units are thousandths of the shorter screen side: on 1920x1080 the ratio is
        // 1.08, so x = 100 lands at 108 pixels.
        float ratio = GUIUtils.Ratio();
        float left = x * ratio;
        float top = y * ratio;
        float width = w * ratio;
        float height = h * ratio;
        // The four vertices walk the corners in order: origin, up, across, then back down.
        GL.Begin(GL.QUADS);
        GL.Vertex3(left, top, 0f);
        GL.Vertex3(left, top + height, 0f);
        GL.Vertex3(left + width, top + height, 0f);
        GL.Vertex3(left + width, top, 0f);
        GL.End();
    }
    public static void RectangeDirect(float x, float y, float w, float h, Color32 color)
    {
        Draw.CreateMaterials();
        Draw.transparent.SetColor("_Color", color);
        Draw.transparent.SetPass(0);
        GL.Begin(GL.QUADS);
        GL.Color(color);
        GL.Vertex3(x, y, 0f);
        GL.Vertex3(x, y + h, 0f);
        GL.Vertex3(x + w, y + h, 0f);
        GL.Vertex3(x + w, y, 0f);
        GL.End();
    }
    public static void LRectange(Rect rect, Color32 color)
    {
        Draw.CreateMaterials();
        Draw.lineMaterial.SetColor("_Color", color);
        Draw.lineMaterial.SetPass(0);
        Rect physical = GUIUtils.LogicalToPhysicalRect(rect);
        float x = physical.x;
        float y = physical.y;
        float width = physical.width;
        float height = physical.height;
        GL.Begin(GL.QUADS);
        GL.Vertex3(x, y, 0f);
        GL.Vertex3(x, y + height, 0f);
        GL.Vertex3(x + width, y + height, 0f);
        GL.Vertex3(x + width, y, 0f);
        GL.End();
    }
    public static void RectangeWithTexture(float x, float y, float w, float h, Texture2D texture)
    {
        Draw.CreateMaterials();
        // The texture is set on the shared material and stays bound until the next textured call
        // replaces it.
        Draw.textureMaterial.mainTexture = texture;
        Draw.textureMaterial.SetPass(0);
        float ratio = GUIUtils.Ratio();
        float left = x * ratio;
        float top = y * ratio;
        float width = w * ratio;
        float height = h * ratio;
        GL.Begin(GL.QUADS);
        // Texture coordinate (0,0) is pinned to the (x, y) corner and (1,1) to the opposite one,
        // so the whole image stretches over the rectangle.
        GL.TexCoord(new Vector3(0f, 0f, 0f));
        GL.Vertex3(left, top, 0f);
        GL.TexCoord(new Vector3(0f, 1f, 0f));
        GL.Vertex3(left, top + height, 0f);
        GL.TexCoord(new Vector3(1f, 1f, 0f));
        GL.Vertex3(left + width, top + height, 0f);
        GL.TexCoord(new Vector3(1f, 0f, 0f));
        GL.Vertex3(left + width, top, 0f);
        GL.End();
    }
    public static void RectangeWithTextureDirect(float x, float y, float w, float h, Texture2D texture, Color32 color)
    {
        Draw.CreateMaterials();
        Draw.textureMaterial.mainTexture = texture;
        Draw.textureMaterial.SetPass(0);
        // Unlike the other textured variants, no scaling is applied; x, y, w and h are already
        // pixels.
        GL.Begin(GL.QUADS);
        GL.Color(color);
        GL.TexCoord(new Vector3(0f, 0f, 0f));
        GL.Vertex3(x, y, 0f);
        GL.TexCoord(new Vector3(0f, 1f, 0f));
        GL.Vertex3(x, y + h, 0f);
        GL.TexCoord(new Vector3(1f, 1f, 0f));
        GL.Vertex3(x + w, y + h, 0f);
        GL.TexCoord(new Vector3(1f, 0f, 0f));
        GL.Vertex3(x + w, y, 0f);
        GL.End();
    }
    public static void LRectangeWithTexture(Rect rect, Texture2D texture, Color32 color)
    {
        Draw.CreateMaterials();
        Draw.textureMaterial.mainTexture = texture;
        Draw.textureMaterial.SetPass(0);
        Rect physical = GUIUtils.LogicalToPhysicalRect(rect);
        float x = physical.x;
        float y = physical.y;
        float width = physical.width;
        float height = physical.height;
        GL.Begin(GL.QUADS);
        GL.Color(color);
        GL.TexCoord(new Vector3(0f, 0f, 0f));
        GL.Vertex3(x, y, 0f);
        GL.TexCoord(new Vector3(0f, 1f, 0f));
        GL.Vertex3(x, y + height, 0f);
        GL.TexCoord(new Vector3(1f, 1f, 0f));
        GL.Vertex3(x + width, y + height, 0f);
        GL.TexCoord(new Vector3(1f, 0f, 0f));
        GL.Vertex3(x + width, y, 0f);
        GL.End();
    }
}
