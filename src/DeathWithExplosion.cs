/*
 * Reacts to an OnDie message by spawning optional fire, breaking the object apart through the
 * scene's Exploder object, and adding an explosion puff. The puff prefab is loaded from Resources
 * when none was assigned. A flag makes every OnDie after the first do nothing.
 */
using UnityEngine;

public class DeathWithExplosion: MonoBehaviour
{
    public GameObject ShowFire; 
    public UnityEngine.Object ShowExp;

    // Use this for initialization
    void Start ()
    {
        if (ShowExp == null) ShowExp = UnityEngine.Resources.Load(Defines.Explosion);
    }
	
    // Update is called once per frame
    void Update ()
    { }

    private bool IsDead = false;

    void OnDie()
    {
        // Stops a second hit from spawning another fire and explosion.
        if (IsDead == true) return;
        IsDead = true;
        if (ShowFire != null) Instantiate(ShowFire, gameObject.transform.position, Quaternion.Euler(-90, 0, 0));

        // Needs a root-level object named Exploder that carries an ExploderObject component.
        GameObject go = GameObject.Find("/Exploder");
        ExploderObject eo = go.GetComponent<ExploderObject>();

        Utils.ExplodeObject(eo, gameObject);

        Utils.MakeExplosionPuff(gameObject.transform.position, ShowExp);
    }
}
