/*
 * Static helpers shared by gameplay scripts: angle and hierarchy lookups, spawning effects, and
 * routing hits. SomethingWasHit either adds energy to a per-object total that blows up
 * "Explodable" objects or sends an OnHitWithEnergy message to the unit that was hit. The helpers
 * also add and remove post-render callbacks on the root Main Camera.
 */
using UnityEngine;

using System.Collections.Generic;

public class Utils 
{
	public static Vector2 To2D(Vector3 input) 
	{
		// Drops the height: world x and z become the 2D x and y.
		return new Vector2(input.x, input.z);
	}


    public static GameObject FindChild(GameObject pRoot, string pName)
	{
    // pName is a path below pRoot and must name an existing child, because Find returns null and
    // gameObject is then read from that result.
    return pRoot.transform.Find(pName).gameObject;
	}
	
	
	public static GameObject FindRoot(GameObject pRoot) {
		return pRoot.transform.root.gameObject;
	}

	public static float GetAngleOnPlain(Transform orig, Transform target) 
	{
		// Returns the angle in radians of the target around orig's up axis. It is 0 straight ahead
		// along local +z and positive toward local +x. A target at local (1, 0, 1) gives π/4, and
		// one directly behind gives ±π.
		Vector3 local = orig.InverseTransformPoint(target.position);
		return Mathf.Atan2(local.x, local.z);
	}

	public static float GetAngleOnPlain(Transform orig, Vector3 target) 
	{
		Vector3 local = orig.InverseTransformPoint(target);
		return Mathf.Atan2(local.x, local.z);
	}


	/// <summary>
	/// Accumulated hit energy for Explodable objects, keyed by instance ID.
	/// </summary>
	public static Dictionary<int, float> hitted = new Dictionary<int, float>();

	public static System.Random TheRandom = new System.Random();
	
	public static void ExplodeObject(ExploderObject exp, GameObject obj) 
	{
		// The object is retagged "Exploder" before the shared exploder is activated, moved to the
		// object's centroid and fired with a radius of 10.
		obj.tag = "Exploder";
		ExploderUtils.SetActive(exp.gameObject, true);
		exp.transform.position = ExploderUtils.GetCentroid(obj);
		exp.Radius = 10.0f;
		exp.Explode(OnExplosion);
    }
		
	public static void OnExplosion(float time, ExploderObject.ExplosionState state)
	{
		if(state == ExploderObject.ExplosionState.ExplosionFinished)
		{
		}
	}


	public static void MakeSparks(Vector3 position, UnityEngine.Object sparks) {
		GameObject g = Object.Instantiate(sparks) as GameObject;
		g.transform.position = position;
		g.GetComponent<ParticleSystem>().Play();
		// The spawned effect removes itself two seconds later.
		Object.Destroy(g, 2.0f);
	}
	
	public static void MakeExplosionPuff(Vector3 position, UnityEngine.Object sparks) {
		GameObject g = Object.Instantiate(sparks) as GameObject;
		g.transform.position = position;
	}



	public static void SomethingWasHit(GameObject what, Vector3 energy, GameObject originator) 
	{
		if(what.tag == "Explodable")
		{
			float cur = 0;
			if(hitted.ContainsKey(what.GetInstanceID()))
			{
				cur = hitted[what.GetInstanceID()];
			}
			// Energy adds up over hits. For example, magnitudes of 800, 800 and 500 reach 2100 on
			// the third hit, which crosses the 2000 threshold and explodes the object.
			cur += energy.magnitude;
			hitted[what.GetInstanceID()] = cur;

			if(cur >= 2000)
			{
				SoundManager.PlayCappedSFX( SoundManager.Load("bang"), "bang", 1, 1, what.transform.position);

				GameObject exploder = GameObject.Find("/Exploder");
				ExploderObject exp = exploder.GetComponent<ExploderObject>();
				ExplodeObject(exp, what);
				Object.Instantiate( Resources.Load("BigFire"), what.transform.position, Quaternion.Euler(-90,0,0));

			}


		} 
		else 
		{
			// A hit on any part of the originator's own hierarchy is ignored.
			if(originator == what.transform.root.gameObject) {
				return;
			}

			SoundManager.PlayCappedSFX( SoundManager.Load("bang"), "bang", 1, 1, what.transform.position);
			

			HitEnergy en = new HitEnergy();
			en.Energy = energy.magnitude;
			en.Direction = energy.normalized;
			en.Level = 0;
			en.Originator = originator;
			// Concatenating with an empty string turns a null tag into an empty one. An object
			// whose tag contains "shield" in any case gets the message itself; any other object
			// passes it to its root.
			if((string.Empty + what.tag).ToLower().IndexOf("shield") == -1) {
				what = what.transform.root.gameObject;
			}
			what.SendMessage("OnHitWithEnergy", en, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void RegisterPostRenderComponent(IPostRenderCB comp)
	{
		// Register and unregister both do nothing when there is no root Main Camera or it has no
		// PostRenderCB.
		GameObject g = GameObject.Find("/Main Camera");
		if(g == null)
		{
			return;
		}
		PostRenderCB com = g.GetComponent<PostRenderCB>();
		if(com == null)
		{
			return;
		}
		com.callbacks.Add(comp);
	}

	public static void UnRegisterPostRenderComponent(IPostRenderCB comp)
	{
		GameObject g = GameObject.Find("/Main Camera");
		if(g == null)
		{
			return;
		}
		PostRenderCB com = g.GetComponent<PostRenderCB>();
		if(com == null)
		{
			return;
		}
		com.callbacks.Remove(comp);
	}
}
