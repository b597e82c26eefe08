/*
 * Follows NavMesh path corners like MECarNavigationPoly, but mode 0 means idle, and a stuck
 * detector makes the vehicle back up and replan. While following, it snapshots position and
 * facing, and if after 2 s the vehicle has moved under 1 unit without turning much, it reverses
 * for about 1 s, replans to the same destination and counts the event in RealStuck. Navigate takes
 * the time elapsed since its last call, which drives those timers.
 */
using UnityEngine;
using System.IO;
using System;


public class MECarNavigationPoly2 {
	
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
		mode = 0;
		Arrived = false;
		stuck_taken = false;
	}
	
	public void RecalculateTo(Vector2 destination, bool isnew) {
		if (isnew) {
		// Only a new destination clears the stuck count; replans after reversing keep it growing.
		RealStuck = 0;
		}
		Arrived = false;
		Destination = destination;
		intermediatedestination = destination;
		stuck_taken = false;
		this.MoveToPosition(new UnityEngine.Vector3(Destination.x, 0, Destination.y), float.MaxValue);
	}

	bool stuck_taken;
	Vector3 stuck_position;
	Vector3 stuck_orient;
	float stuck_time;
	public int RealStuck;

	public void Navigate(float delta_time) {
		bool directarrived = false;
		Controls = stop;
		// Accumulates in every mode, so the reversing phase is timed from the reset made when
		// being stuck was detected.
		stuck_time += delta_time;
		if (mode == 1 || mode == 2) {		// Path or pathfailed cam
			this.directnavigation.IsIntermediate = mode == 1 && steeringpathindex < steeringpath.Length-1; 
			this.directnavigation.Destination = intermediatedestination;
			this.directnavigation.Calculate();
			Controls = this.directnavigation.Controls;
			directarrived = this.directnavigation.Arrived;
			
			if (stuck_taken == false) {
				stuck_taken = true;
				stuck_position = gameObject.transform.position;
				stuck_orient = gameObject.transform.forward;
				stuck_time = 0;
			}
				
			if (stuck_time > 2.0f) {
				stuck_taken = false;
				stuck_time = 0;
				Vector3 posnow = gameObject.transform.position;
				Vector3 forwardnow = gameObject.transform.forward;
				
				if (Vector3.Distance(stuck_position, posnow) < 1) {
					// Under 1 unit of movement and a facing change below about 37 degrees (dot
					// above 0.8) count as stuck.
					if (Vector3.Dot(stuck_orient, forwardnow) > 0.8f) {
						mode = 3;
						RealStuck++; // if this keeps happening every 2 seconds we are really stuck and should attack our target
					}
				}
			}
			
			if (directarrived) {
				// Reaching any corner shows progress, so the stuck count clears.
				RealStuck = 0;
				if (mode == 1 && steeringpathindex  < steeringpath.Length -1) {
					steeringpathindex ++;
					this.intermediatedestination = Utils.To2D(steeringpath[steeringpathindex]);
				}
				else {
					steeringpath = null;
					mode = 0;
					Arrived = true;			
				}
			}
		}
		if (mode == 3) {
			// reverse backward
			Controls = new UnityEngine.Vector2(0, -1);
			if (stuck_time > 1) {
				// RecalculateTo replaces mode 3 with 1 or 2 and clears the snapshot, so detection
				// restarts from the new position.
				RecalculateTo(Destination, false);
			}
		}
	}
	
	private bool MoveToPosition(UnityEngine.Vector3 targetPosition, float timetake) {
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
