/*
 * Plans a NavMesh path to a destination and follows its corners one by one with MECarNavigation,
 * falling back to driving straight at the destination when no path is found. RecalculateTo starts
 * a route; Navigate, called repeatedly, produces Controls and advances through the corners, and
 * mode follows the doc comment, with 3 also meaning the route is finished. Setup must run before
 * either.
 */
using System;
using UnityEngine;


public class MECarNavigationPoly {

	public Vector2 Destination;
	public Vector2 Controls;

	private UnityEngine.Vector3[] steeringpath;
	private int steeringpathindex;
	public Vector2 intermediatedestination;

	public bool Arrived;


	/** 0  camdirect
        *  1  path
        *  2  pathfailedcam
        *  3  stuck */
	public int mode;

	MECarNavigation directnavigation;

	NavMeshPath path = new NavMeshPath();
	GameObject gameObject;

	Vector2 stop = new Vector2 (0,0);
  

	public void Setup(GameObject gameObject) {
		this.gameObject = gameObject;
		this.directnavigation = new MECarNavigation ();
		this.directnavigation.gameObject = gameObject;
		// Starts in mode 3, so Navigate yields zero controls until RecalculateTo runs.
		mode = 3;
		Arrived = false;
	}

	public void RecalculateTo(Vector2 destination) {
		mode = 0;
		Arrived = false;
		Destination = destination;
		// In fallback mode 2 this stays the final destination, giving a straight drive.
		intermediatedestination = destination;
		this.MoveToPosition(new UnityEngine.Vector3(Destination.x, 0, Destination.y), float.MaxValue);
	}

	public void Navigate() {
		bool directarrived = false;
		Controls = stop;
		if (mode == 1 || mode == 2) {		// Path or pathfailed cam
                        this.directnavigation.IsIntermediate = mode == 1 && steeringpathindex < steeringpath.Length-1; 
			this.directnavigation.Destination = intermediatedestination;
			this.directnavigation.Calculate();
			this.Controls = this.directnavigation.Controls;
			directarrived = this.directnavigation.Arrived;
		}

		// RecalculateTo sets mode 0 and MoveToPosition then overwrites it with 1 or 2.
		if (mode == 0 || mode == 2 ) {
			if (directarrived) {
				mode = 3;
				Arrived = true;
			}
		}

		if (mode == 1) {
			if (directarrived) {
				// Reaching the last corner ends the route; Arrived stays true until the next
				// RecalculateTo.
				if (steeringpathindex  < steeringpath.Length -1) {
					steeringpathindex ++;
					this.intermediatedestination = Utils.To2D(steeringpath[steeringpathindex]);
				}
				else {
					steeringpath = null;
					mode = 3;
					Arrived = true;
				}
			}
		}
	}

	private bool MoveToPosition(UnityEngine.Vector3 targetPosition, float timetake) {
		// Area mask -1 allows every NavMesh area; the corners are copied into steeringpath, which
		// the follower walks from index 0.
		bool pathfinded = UnityEngine.NavMesh.CalculatePath(gameObject.transform.position, targetPosition, -1, path);
		if (pathfinded) {
                    mode = 1;
                    steeringpath = new UnityEngine.Vector3[path.corners.Length];
                    Array.Copy(path.corners, this.steeringpath, this.steeringpath.Length);
                    this.steeringpathindex = 0;
                    this.intermediatedestination = new Vector2(steeringpath[steeringpathindex].x, steeringpath[steeringpathindex].z);
                }
                else {                    
                    mode = 2;
                }
                return pathfinded;
	}
}
