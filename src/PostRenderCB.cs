using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Forwards the camera's post-render event to each registered IPostRenderCB in list order.
/// </summary>
public class PostRenderCB : MonoBehaviour {

	public List<IPostRenderCB> callbacks = new List<IPostRenderCB>();

	// Use this for initialization
	void Start () {
	
	}

	void OnPostRender(){



		foreach (IPostRenderCB cb in callbacks) {
			
			cb.SendPostRenderCB();

		}

	}
	
	
}
