/*
 * Describes one game unit: its identity, team, capability flags and whether it is alive. On Start
 * it finds the root GameManager object and adds itself to the global actor set. Its death is
 * reported once to that object, which passes it on.
 */
using UnityEngine;
public class GameActor : MonoBehaviour
{
    public string ID;
    public string Team;
    public bool ActiveMode;
    public bool Moveable;
    public bool Fireable;
    public bool Destroyable;
    public bool Alive;
    public bool IsVirtual;
    public string Prototype;
    public GameObject Prefab;
    private GameObject TheGameManager;
    public Bounds TheBounds;
    private void Start()
    {
        this.TheGameManager = GameObject.Find("/GameManager");
        this.Alive = true;
        GameGlobal.TheInstance.AddActor(this);
    }
    /// <summary>
    /// Copies the configuration fields only; TheBounds and the cached GameManager reference are
    /// left as they are.
    /// </summary>
    public void CopyFrom(GameActor other)
    {
        this.ID = other.ID;
        this.Team = other.Team;
        this.ActiveMode = other.ActiveMode;
        this.Moveable = other.Moveable;
        this.Fireable = other.Fireable;
        this.Destroyable = other.Destroyable;
        this.Alive = other.Alive;
        this.IsVirtual = other.IsVirtual;
        this.Prototype = other.Prototype;
        this.Prefab = other.Prefab;
    }
    private void OnDie()
    {
        // Returning when already dead keeps a second call from reporting the same death again.
        if (!this.Alive)
        {
            return;
        }
        this.Alive = false;
        // SendMessage reaches every component on the GameManager object, so both GameManager and
        // the ScreenPlay added to it receive the event.
        this.TheGameManager.SendMessage("OnActorEvent", this);
    }
    private void FixedUpdate()
    {
        Gizmos.color = Color.red;
        Transform root = base.gameObject.transform.root;
        // TheBounds.center is read along the root's own axes, unscaled, and a 100-unit debug ray
        // is drawn forward from that point.
        Vector3 origin = root.position + root.right * this.TheBounds.center.x + root.up * this.TheBounds.center.y + root.forward * this.TheBounds.center.z;
        Debug.DrawRay(origin, root.forward * 100f);
    }
}
