/*
 * At scene start, keeps the real terrain and its collider enabled if GraphicsQuality is at least
 * 0.5. Otherwise it disables both and activates the /Terrain/Fake object instead.
 */
using UnityEngine;

public class TerrainTypeChoose : MonoBehaviour 
{	
	private void Start()
	{
		if (GameGlobal.TheInstance.GraphicsQuality >= 0.5f)
		{
			GameObject.Find("/Terrain").GetComponent<Terrain>().enabled = true;
			GameObject.Find("/Terrain").GetComponent<TerrainCollider>().enabled = true;
			
			GameObject.Find("/Terrain/Fake").SetActive(false);
		}
		else
		{
			GameObject.Find("/Terrain").GetComponent<Terrain>().enabled = false;
			GameObject.Find("/Terrain").GetComponent<TerrainCollider>().enabled = false;
						
			GameObject.Find("/Terrain/Fake").SetActive(true);
		}
	}
}
