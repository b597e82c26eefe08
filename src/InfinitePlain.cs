/*
 * Draws a huge flat grey quad at height zero after the camera renders, giving the scene a ground
 * plane that seems endless. The quad uses one shared material that is built on first use, with
 * vertex colours, alpha blending, no depth writes and no culling. OnPostRender is only called for
 * scripts on a Camera, so the component must sit on the camera.
 */
using UnityEngine;

public class InfinitePlain : MonoBehaviour
{
    private static Material material;
    public Material TheMaterial; 

    static void CreateLineMaterial ()
    {
        // Built once and shared by every instance. HideAndDontSave keeps it out of the hierarchy
        // and out of saved scenes.
        if (!material) {
            // Unity has a built-in shader that is useful for drawing
            // simple colored things.
            material = new Material( "Shader \"Lines/Colored Blended\" {" +
                                    "SubShader { Pass { " +
                                    "    Blend SrcAlpha OneMinusSrcAlpha " +
                                    "    ZWrite Off Cull Off Fog { Mode Off } " +
                                    "    BindChannels {" +
                                    "      Bind \"vertex\", vertex Bind \"color\", color }" +
                                    "} } }" );
            material.hideFlags = HideFlags.HideAndDontSave;
            material.shader.hideFlags = HideFlags.HideAndDontSave;
			material.renderQueue = 10;
        }
    }
	// Use this for initialization
	void Start ()
	{
	  
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


    void OnPostRender() {
		CreateLineMaterial();
 
        // Push and Pop leave the GL matrix state as it was for any later drawing.
        GL.PushMatrix ();
 
        // Apply the line material
        material.SetPass (0);
 
        GL.Begin(GL.QUADS);
 
        // A single colour before the vertices applies to all four corners.
        GL.Color (new Color (0.5f, 0.5f, 0.5f, 1.0f));
        GL.Vertex3(-100000f, 0.0f, -100000f);
		GL.Vertex3(-100000f, 0.0f, 100000f);
		GL.Vertex3(100000f, 0.0f, 100000f);
		GL.Vertex3(100000f, 0.0f, -100000f);
        GL.End ();
        GL.PopMatrix ();
    }
}
