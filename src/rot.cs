/*
 * Scrolls the main and bump texture offsets of every material on this renderer along V at 0.2
 * times Speed per second; Engine2TracksEffect sets Speed.
 */
using UnityEngine;

public class rot: MonoBehaviour
{

    Material [] mat;
    float fx = 0.0f;
    public float Speed = 0.0f;

    void Start()
    {
        // The materials property returns per-renderer copies, so the scrolling does not affect
        // other objects sharing them.
        mat = gameObject.GetComponent<MeshRenderer>().materials;



    }

    void Update()
    {
        fx += Time.deltaTime * 0.2f * Speed;
        for (int i = 0; i < mat.Length; i++)
        {
            mat[i].SetTextureOffset("_MainTex", new Vector2(0.0f, fx));
            mat[i].SetTextureOffset("_BumpMap", new Vector2(0.0f, fx));

        }

    }
}
