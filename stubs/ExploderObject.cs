// Stand-in for the asset-store Exploder package (not the package itself), written from the game's
// callers: Explode breaks up every active object tagged "Exploder" within Radius, which disappears
// from the scene, and calls the callback with ExplosionFinished.
using System.Collections.Generic;
using UnityEngine;

public class ExploderObject : MonoBehaviour
{
	public enum ExplosionState { ExplosionFinished }

	public delegate void OnExplosion(float timeMS, ExplosionState state);

	public float Radius = 10f;

	public void Explode(OnExplosion callback)
	{
		List<GameObject> broken = new List<GameObject>();
		foreach (GameObject go in EngineHost.Roots)
			foreach (Transform t in go.GetComponentsInChildren<Transform>())
				if (t.gameObject.tag == "Exploder" && Vector3.Distance(t.position, transform.position) <= Radius) broken.Add(t.gameObject);
		foreach (GameObject go in broken) go.SetActive(false);
		if (callback != null) callback(0f, ExplosionState.ExplosionFinished);
	}
}

public static class ExploderUtils
{
	public static void SetActive(GameObject obj, bool status)
	{
		obj.SetActive(status);
	}

	// The mean position of the object and its children.
	public static Vector3 GetCentroid(GameObject obj)
	{
		Transform[] all = obj.GetComponentsInChildren<Transform>();
		Vector3 sum = Vector3.zero;
		foreach (Transform t in all) sum += t.position;
		return sum / all.Length;
	}
}
