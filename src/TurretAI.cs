/// <summary>
/// AI for a fixed turret. It starts with an Attack command, and on each decision tick picks the
/// nearest living actor of another team and aims its HidgeFixer hinge at it. It fires its WeaponGun
/// only when the target is in range, within ten degrees of the current aim, and a raycast finds
/// nothing else in the way. Commands come through ReceiveCommand and ProcessCommandChain from MAI0;
/// the target's death ends an Attack, and a hit from outside the team starts a new one.
/// </summary>
public class TurretAI : MAI0 {
    private bool commandchanged;
    private float decisiontime;
    private HidgeFixer rotatev;
    private WeaponGun weapon;
    private GameActor TheActor;

    public override void Start() {
        base.Start();
        // Makes the first Update treat the command as new, so a Nothing command resets the aim and
        // stops fire once.
        commandchanged = true;
        rotatev = base.GetComponentInChildren<HidgeFixer>();
        weapon = base.GetComponentInChildren<WeaponGun>();
        TheActor = base.GetComponent<GameActor>();
        // Queues a Nothing command at level 0 and an Attack with no target at level 1; with no
        // target, Update searches for one.
        ReceiveCommand(new MCommand(MCommandType.Nothing, 0));
        ReceiveCommand(new MCommand(MCommandType.Attack, 1));
    }

    public override void OnCommandChanged() {
        commandchanged = true;
    }

    public void OnActorEvent(GameActor actor) {
        if (CurrentCommand != null) {
            if (CurrentCommand.TheType == MCommandType.Attack) {
                if (CurrentCommand.TheGameObject == actor.gameObject) {
                    // Only the death of the actor this Attack is aimed at ends it: the command is
                    // marked executed and the chain moves on.
                    if (!actor.Alive) {
                        CurrentCommand.IsExecuted = true;
                        ProcessCommandChain();
                    }
                }
            }
        }
    }

    private void OnHitWithEnergy(HitEnergy hitenergy) {
        if (CurrentCommand == null) {
            return;
        }
        // A hit from anyone other than the current target and not on this turret's team makes the
        // attacker a level 3 Attack target. Originators without a GameActor are always taken as
        // targets.
        if (hitenergy.Originator != CurrentCommand.TheGameObject) {
            GameActor originatoractor = hitenergy.Originator.GetComponent<GameActor>();
            if (originatoractor != null) {
                if (originatoractor.Team == TheActor.Team) {
                    return;
                }
            }
            MCommand cmd = new MCommand(MCommandType.Attack, 3);
            cmd.TheGameObject = hitenergy.Originator;
            ReceiveCommand(cmd);
        }
    }

    public override void Update() {
        base.Update();
        decisiontime += UnityEngine.Time.deltaTime;
        if (CurrentCommand == null) {
            return;
        }
        // Copied and cleared first, so a command change is handled in exactly one Update.
        bool _commandchanged = commandchanged;
        commandchanged = false;
        if (CurrentCommand.TheType == MCommandType.Nothing) {
            if (_commandchanged) {
                rotatev.position = 0f;
                weapon.RequestFire(weapon.mode, false);
                return;
            }
        }
        if (CurrentCommand.TheType == MCommandType.Attack) {
            // The decision interval shrinks with AIQuality, from 2 seconds at 0 to 0.5 seconds at
            // 1.
            if (decisiontime > 2f - 1.5f*AIQuality) {
                decisiontime = 0f;
                if (CurrentCommand.TheGameObject == null) {
                    // Squared distances rank targets the same way as distances without computing
                    // square roots; actors with no Team are skipped.
                    float findrange = float.MaxValue;
                    UnityEngine.Vector3 thispos = base.gameObject.transform.position;
                    UnityEngine.GameObject findedobject = null;
                    foreach (GameActor actor in GameGlobal.TheInstance.Actors) {
                        if (!actor.Alive) {
                            continue;
                        }
                        float newrange = (actor.gameObject.transform.position - thispos).sqrMagnitude;
                        if (actor.Team != null) {
                            if (actor.Team != TheActor.Team) {
                                if (newrange < findrange) {
                                    findedobject = actor.gameObject;
                                    findrange = newrange;
                                }
                            }
                        }
                    }
                    if (findedobject != null) {
                        MCommand cmd = new MCommand(MCommandType.Attack, 3);
                        cmd.TheGameObject = findedobject;
                        ReceiveCommand(cmd);
                        return;
                    }
                }
                // A level 3 target is dropped when it is farther than twice the weapon's reach,
                // TimeRun times Speed. For example, TimeRun 2 and Speed 50 give a reach of 100, so
                // the command ends beyond 200.
                if ((CurrentCommand.TheGameObject != null) && (CurrentCommand.Level == 3)) {
                    float distance = (CurrentCommand.TheGameObject.transform.position -
                                        base.gameObject.transform.position).magnitude;
                    if (distance > (weapon.TimeRun*weapon.Speed)*2.0f) {
                        CurrentCommand.IsExecuted = true;

                        ProcessCommandChain();
                        return;
                    }
                }
                if (CurrentCommand.TheGameObject != null) {
                    UnityEngine.GameObject target = CurrentCommand.TheGameObject;
                    bool shouldfire = false;
                    float distance = (base.gameObject.transform.position - target.transform.position).magnitude;
                    // 57.3 is about 180 over pi, which puts the angle on the same degree scale as
                    // rotatev.position.
                    float angledist = Utils.GetAngleOnPlain(base.gameObject.transform, target.transform)*57.3f;

                    if (distance < (weapon.TimeRun*weapon.Speed) &&
                        UnityEngine.Mathf.Abs(angledist - rotatev.position) < 10.0f) {
                        // The ray starts at the gun's world position (column 3) and points along
                        // its local forward axis (column 2). It begins two units out along that
                        // axis.
                        UnityEngine.Matrix4x4 mts = weapon.gameObject.transform.localToWorldMatrix;
                        UnityEngine.Vector4 pos_ = mts.GetColumn(3);
                        UnityEngine.Vector3 pos = new UnityEngine.Vector3(pos_.x, pos_.y, pos_.z);
                        UnityEngine.Vector4 dir_ = mts.GetColumn(2);
                        UnityEngine.Vector3 dir = new UnityEngine.Vector3(dir_.x, dir_.y, dir_.z);
                        UnityEngine.RaycastHit r;
                        bool bhitted = UnityEngine.Physics.Raycast(new UnityEngine.Ray(pos + dir * 2f, dir), out r, weapon.TimeRun * weapon.Speed);
                        // A miss, or a hit on any part of the target's hierarchy, counts as a
                        // clear line; anything else in between blocks fire.
                        if (!bhitted || r.collider.gameObject.transform.root.gameObject == target) {
                            shouldfire = true;
                        }
                    }
                    // The aim is set on every tick, firing or not, so the ten-degree check above
                    // compares against the previous tick's aim.
                    rotatev.position = angledist;
                    weapon.RequestFire(weapon.mode, shouldfire);
                    return;
                }
                // An Attack with no target found stops firing until the next tick.
                weapon.RequestFire(weapon.mode, false);
                return;
            }
            return;
        }
    }
}
