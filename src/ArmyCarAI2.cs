/*
 * Drives a combat vehicle from the command queue inherited from MAI0, turning commands into
 * steering for MECarControl and fire requests for the shooter. Update runs on two clocks: after
 * more than 0.05 s it advances MECarNavigationPoly2 and writes its controls into DriveWire, with
 * the turn and throttle overridden while the vehicle holds a firing spot; at a slower,
 * AIQuality-dependent interval it decides what to do next. Those decisions cover obstacle checks,
 * fleeing when the front armor drops below half, picking the nearest enemy, and an attack cycle
 * that moves Stop to Approach to InPosition and back to Stop. Hit and actor events retarget or
 * finish the current attack.
 */
using UnityEngine;

public class ArmyCarAI2 : MAI0 {

	/// <summary>
	/// Attack sub-state; Stop means a new firing spot is picked on the next decision tick.
	/// </summary>
	public ArmyCarAIState CurrentAttackState;
	/// <summary>
	/// Mirror of the current command type, refreshed every frame.
	/// </summary>
	public MCommandType CT;

	public Vector2 Destination;
	/// <summary>
	/// 1 after a destination has been handed to navigation, 0 after the idle command or a finished
	/// attack.
	/// </summary>
	public int DestinationSet;
	public Vector3? ShootAt;

	MECarNavigationPoly2 navigation;
	MECarControl control;

	Vector2 stop = new Vector2();
	Vector3 stop3 = new Vector3();

	/// <summary>
	/// Range within which a clear line of sight to the target ends the approach early.
	/// </summary>
	public float AttackFreezeDist = 150;
	/// <summary>
	/// Local-space offset of the line-of-sight ray origin, turned into world space before casting.
	/// </summary>
	public Vector3 AttackFreezeOffsetTouch = new Vector3(0,0,0);

	public IShooter shooter;

	/// <summary>
	/// Seconds since the last high-level decision; reset when a decision runs.
	/// </summary>
	float DecisionTime;
	/// <summary>
	/// Seconds since controls were last written; also passed to navigation as its elapsed step.
	/// </summary>
	float DecisionTimeLow;
	GameActor TheActor;
	
	public void ConfigureAILevel(float level) {
		// AIQuality stretches the decision interval from 0.1 s at 1 to 0.3 s at 0.
		AIQuality = level;
	}

	public override void Start () {
		base.Start ();
		this.navigation = new MECarNavigationPoly2();
		this.navigation.Setup (gameObject);
		this.control = GetComponent<MECarControl> ();
		this.TheActor = GetComponent<GameActor>();
		// Both commands go to the base queue in this order; an attack command with no target makes
		// the decision tick search for the nearest enemy.
		ReceiveCommand (new MCommand (MCommandType.Nothing, 0));
		ReceiveCommand (new MCommand (MCommandType.Attack, 1));
		DestinationSet = 0;

		Armor[] armors = GetComponents<Armor>();
		for (int i=0;i<armors.Length;i++) {
			// The armor at Level 0 drives the flee check; with several, the last found wins, and
			// with none the flee check is skipped.
			if (armors[i].Level == 0) {
				FrontArmor = armors[i];
			}
		}
	}

	public override void OnCommandChanged() {
		// Keeps the shooter aimed at whatever object the new command names, including null.
		if (shooter != null) {
			shooter.SetTarget(CurrentCommand.TheGameObject);
		}
	}

	public void OnActorEvent(GameActor actor) {
		// Only the death of the current attack target ends the attack; events about other actors
		// are ignored.
		if (CurrentCommand != null && CurrentCommand.TheType == MCommandType.Attack) {
			if (CurrentCommand.TheGameObject == actor.gameObject) {
				if (!actor.Alive) {
					DestinationSet = 0;
					CurrentCommand.IsExecuted = true;
					ProcessCommandChain();
				}
			}
		}
	}

	float InPositionTargeting;
	float InPositionTargetingTime;
	float InPositionTargetingFactor;

	float SubAttackTime;

	Armor FrontArmor;

	float FleeStartEnergy;
	float FleeTime;

	bool PathBlocked;

	public int NAVMODE;

	private void OnHitWithEnergy(HitEnergy hitenergy) {
		if (CurrentCommand != null) {
			// Hits from the current target change nothing and hits from a teammate are ignored,
			// while any other originator, even one without a GameActor, becomes the new attack
			// target and forces a fresh firing spot.
			if (hitenergy.Originator != CurrentCommand.TheGameObject) {
				GameActor actor = hitenergy.Originator.GetComponent<GameActor>();
				if (actor != null) {
					if (actor.Team == TheActor.Team) {
						return;
					}
				}
				CurrentAttackState = ArmyCarAIState.Stop;
				MCommand command  = new MCommand(MCommandType.Attack,3);
				command.TheGameObject = hitenergy.Originator;
				ReceiveCommand(command);
			}
		}
	}

	public override void Update () {
		base.Update ();

		// Debug marker: a vertical line at the current navigation waypoint.
		Vector3 pos = new Vector3(navigation.intermediatedestination.x, 0, navigation.intermediatedestination.y);
		Debug.DrawLine (pos, pos + new Vector3 (0, 100000, 0));

		DecisionTimeLow += Time.deltaTime;
		DecisionTime += Time.deltaTime;
		
		SubAttackTime += Time.deltaTime;
		FleeTime += Time.deltaTime;
		
		if (DecisionTimeLow > 0.05f) {
			this.navigation.Navigate(DecisionTimeLow);
			Vector2 controls = navigation.Controls;
			if (CurrentCommand.TheType == MCommandType.Attack) {
				// Throttle is cut while something is close ahead or the spot is held, but steering
				// stays, so the vehicle can still turn in place.
				if (PathBlocked || CurrentAttackState == ArmyCarAIState.InPosition) {
					controls.y = 0;
				}
			}
			
			// While holding a spot the turn input comes from aiming at the target instead of
			// waypoint steering.
			if (CurrentCommand.TheType == MCommandType.Attack && CurrentAttackState == ArmyCarAIState.InPosition && CurrentCommand.TheGameObject != null) {
				controls.x = CalculateInPositionCont(DecisionTimeLow);
			}
			if (shooter != null) {
				if (CurrentCommand.TheType == MCommandType.Attack && CurrentCommand.TheGameObject != null) {
					shooter.ShouldTryFire(true);
				}
				else {
					shooter.ShouldTryFire(false);
				}
			}
			this.control.DriveWire = controls;
			DecisionTimeLow = 0;
		}

		if (CurrentCommand != null) {
			CT = CurrentCommand.TheType;
		}

		// Example: AIQuality 0.5 gives 0.1 + 0.5*0.2 = 0.2 s between decisions.
		if (DecisionTime < 0.1f +(1-AIQuality)*0.2f) {
			return;
		}
		DecisionTime = 0;
		PathBlocked = false;
		// PathBlocked is set by any live, non-virtual actor of any team less than 20 units away
		// and within about 45 degrees of straight ahead (dot above 0.7).
		foreach (GameActor actor in GameGlobal.TheInstance.Actors) {
			if (actor.Alive) {
				if (actor != TheActor) {
					if (actor.IsVirtual == false) {
						if (actor != this.TheActor) {
							Vector3 diff = actor.gameObject.transform.position - gameObject.transform.position;
							Vector3 forward = gameObject.transform.forward;
							if (Vector3.Dot(forward, diff.normalized)>0.7f) {
								if (diff.magnitude < 20) {
									PathBlocked = true;
								}
							}
						}
					}
				}
			}
		}

		if (this.CurrentCommand==null) {
			return;
		}


		// Idle command: stop the wheels and forget the destination on every decision tick.
		if  (this.CurrentCommand.TheType == MCommandType.Nothing) {
			this.control.DriveWire = stop;
			this.DestinationSet = 0;
			return;
		}

		// Example: MaxShield 200 and CurrentShield 99 is under the limit of 100, so a flee command
		// is issued and the shield level at that moment recorded for later comparison.
		if (FrontArmor != null) {
			if (CurrentCommand.TheType != MCommandType.Flee) {
				float lowlimit = FrontArmor.MaxShield * 0.5f;
				if (FrontArmor.CurrentShield  < lowlimit) {
					MCommand fleecommand = new MCommand(MCommandType.Flee, 3);
					FleeStartEnergy = FrontArmor.CurrentShield;
					ReceiveCommand(fleecommand);
					FleeTime = 0;
					return;
				}
			}
		}

		if (CurrentCommand.TheType == MCommandType.Flee) {
			// A zero position marks a flee command without a destination; one random point between
			// 10 and 2810 on each axis is chosen and kept for the rest of the flight.
			if (CurrentCommand.ThePosition == stop3) {
				Vector2 dest = new Vector2(Random.value*2800+10, Random.value*2800+10);
				CurrentCommand.ThePosition = dest;
				navigation.Arrived = false;
				this.Destination = dest;
				this.DestinationSet = 1;
				navigation.RecalculateTo(Destination, true);
			}

			// Fleeing ends only after 10 s and only if the shield has recovered above its level
			// when the flight began; otherwise it continues.
			if (FleeTime > 10) {
				if (FrontArmor.CurrentShield > FleeStartEnergy)  {
					CurrentCommand.IsExecuted = true;
					ProcessCommandChain();
					return;
				}
			}
		}

		// While approaching, a teammate less than 40 units ahead ends the whole attack command,
		// not just the approach.
		if (CurrentCommand.TheType == MCommandType.Attack && CurrentAttackState == ArmyCarAIState.Approach) {
			foreach (GameActor actor in GameGlobal.TheInstance.Actors) {
				if (actor.Alive) {
					if (actor.Team == TheActor.Team) {
						if (actor != this.TheActor) {
							if (actor.IsVirtual == false) {
								Vector3 diff = actor.gameObject.transform.position - gameObject.transform.position;
								Vector3 forward = gameObject.transform.forward;
								if (Vector3.Dot(forward, diff.normalized)>0.7f) {
									if (diff.magnitude < 40) {
										CurrentAttackState = ArmyCarAIState.Stop;
										CurrentCommand.IsExecuted = true;
										ProcessCommandChain();
										return;
									}
								}
							}
						}
					}
				}
			}
		}

		if (CurrentCommand.TheType == MCommandType.Attack) {
			if (CurrentCommand.TheGameObject == null) {
				// find something to attack
				float mindist = float.MaxValue;
				Vector3 aipos = gameObject.transform.position;
				GameObject obj = null;
				foreach(GameActor otheract in GameGlobal.TheInstance.Actors) {
					if (otheract.Alive == false) {
						continue;
					}
					float dist = (otheract.gameObject.transform.position-aipos).sqrMagnitude;
					if (otheract.Team != null) {
						if (otheract.Team != TheActor.Team) {
							if (dist < mindist) {
								if (otheract.IsVirtual == false) {
									obj = otheract.gameObject;
									mindist = dist;
								}
							}
						}
					}
				}
				if (obj != null) {
					// Retargeting through a new command resets the cycle to Stop so a firing spot
					// is chosen around the new target.
					CurrentAttackState = ArmyCarAIState.Stop;
					MCommand command  = new MCommand(MCommandType.Attack,3);
					command.TheGameObject = obj;
					SubAttackTime = 0;
					ReceiveCommand(command);
					return;
				}
			}
			if (CurrentCommand.TheGameObject != null) {
				if (CurrentAttackState == ArmyCarAIState.Stop) {
					Transform objectTransform = CurrentCommand.TheGameObject.transform;
					Vector2 toposition = Utils.To2D(objectTransform.position);
					Vector2 objectforward = Utils.To2D(objectTransform.forward);
					if (objectforward.magnitude == 0) {
						objectforward = new Vector2(0,1);
					}
					objectforward = objectforward.normalized;
					float objectangle = Mathf.Atan2(objectforward.y, objectforward.x);
					// Up to 10 random spots around the target are tried; if none lies on terrain
					// inside the 10..2990 bounds, the state stays Stop and the search repeats next
					// decision tick.
					for (int i =0;i<10;i++) {
						// The offset from the target's facing is 3.1459*sin(r*3.1459) for r in
						// [0,1], so it lies between 0 and about 3.1459 rad and clusters near the
						// far end. Example: target at (500,500) facing +x, r = 0.5 and distance 50
						// give roughly (450,500), behind the target.
						float randangle = 3.1459f*Mathf.Sin(Random.value*3.1459f);
						// 30 to 50 units, replaced by the shooter's preferred distance when a
						// shooter is set.
						float randdist = Random.value*20+30;
						if (shooter != null) {
							randdist = shooter.GetPreferedDistance();
						}
						float resultingangle = objectangle + randangle;
						Vector2 direction = new Vector2(Mathf.Cos(resultingangle), Mathf.Sin(resultingangle));
						Vector2 position = toposition + direction*randdist;
						if (position.x > 10 && position.x < 2990 && position.y > 10 && position.y < 2990) {
							RaycastHit hit;

							// A downward ray from height 1000 must hit something whose root object
							// is tagged Terrain, so spots over other objects are rejected.
							bool grounded = Physics.Raycast(new Ray(new Vector3(position.x, 1000, position.y), new Vector3(0,-1,0)), out hit, 2000);
							if (grounded) {
								grounded &= hit.collider.gameObject.transform.root.gameObject.tag == "Terrain";
							}

							if (grounded) {
								navigation.Arrived = false;
								this.Destination = position;
								this.DestinationSet = 1;
								navigation.RecalculateTo(Destination, true);
								CurrentAttackState = ArmyCarAIState.Approach;
								SubAttackTime = 0;
								break;
							}
						}
					}
				}

				if (CurrentAttackState == ArmyCarAIState.InPosition || CurrentAttackState == ArmyCarAIState.Approach) {
					// if target has moved
					float distmoved = Vector2.Distance(Utils.To2D(CurrentCommand.TheGameObject.transform.position), this.Destination);
					if (distmoved > 100) {
						CurrentAttackState = ArmyCarAIState.Stop;
						SubAttackTime = 0;
					}
				}

				// if reached target contact distance
				if (CurrentAttackState == ArmyCarAIState.Approach) {
					// Inside AttackFreezeDist, a ray toward the target whose first hit belongs to
					// the target's root switches to InPosition before the spot is reached.
					float distreal = Vector3.Distance(CurrentCommand.TheGameObject.transform.position, this.transform.position);
					if (distreal < AttackFreezeDist) {
						RaycastHit hit;
						Vector3 direction = CurrentCommand.TheGameObject.transform.position - this.transform.position;
						direction = direction.normalized;
						Vector3 TouchOffsetWorldspace = this.transform.TransformDirection(AttackFreezeOffsetTouch);
						if (Physics.Raycast(new Ray(this.transform.position + TouchOffsetWorldspace, direction), out hit, AttackFreezeDist)) {
							if (hit.collider.gameObject.transform.root.gameObject == CurrentCommand.TheGameObject) {
								SubAttackTime = 0; // because many shots can be performed
								CurrentAttackState = ArmyCarAIState.InPosition;
								CalculateInPositionStart();
							}
						}
					}
				}

				if (CurrentAttackState == ArmyCarAIState.Approach) {
					if (navigation.Arrived) {
						SubAttackTime = 0; // because many shots can be performed
						CurrentAttackState = ArmyCarAIState.InPosition;
						CalculateInPositionStart();
					}
				}

				// After 10 s at one spot, the cycle returns to Stop and a new spot is picked.
				if (CurrentAttackState == ArmyCarAIState.InPosition) {
					if (SubAttackTime > 10) {
						CurrentAttackState = ArmyCarAIState.Stop;
					}
				}
				if (CurrentAttackState == ArmyCarAIState.Approach) {
					// RealStuck rises by one per failed unstick attempt in navigation, so more
					// than 3 means four in a row without reaching a waypoint.
					if (navigation.RealStuck > 3) {
						CurrentAttackState = ArmyCarAIState.Stop;
					}
				}
			}
		}
	}

	/// <summary>
	/// Records the starting bearing to the target and resets the turn strength to full.
	/// </summary>
	void CalculateInPositionStart() {
		float angle = Utils.GetAngleOnPlain(gameObject.transform, CurrentCommand.TheGameObject.transform);
		this.InPositionTargeting = angle;
		this.InPositionTargetingTime = 0;
		this.InPositionTargetingFactor = 1.0f;
	}

	/// <summary>
	/// Returns the sign of the bearing times a factor that halves each time the bearing changes
	/// sign and returns to 1 after 2 s without a flip; inside 1 degree it returns 0. Example:
	/// factor 1 and a bearing going from +0.05 to -0.03 rad give -0.5.
	/// </summary>
	float CalculateInPositionCont(float passed) {
		float angle = Utils.GetAngleOnPlain(gameObject.transform, CurrentCommand.TheGameObject.transform);
		if (Mathf.Abs(angle) > 1f / 57.3f) {
			if (angle*InPositionTargeting < 0) {
				this.InPositionTargetingFactor *= 0.5f;
				this.InPositionTargetingTime = 0;
			}
			this.InPositionTargeting = angle;
			this.InPositionTargetingTime += passed;
			if (InPositionTargetingTime > 2) {
				this.InPositionTargetingFactor = 1.0f;
				this.InPositionTargetingTime = 0;
			}
			return Mathf.Sign(this.InPositionTargeting) * InPositionTargetingFactor;
		}
		else {
			return 0;
		}
	}
}
