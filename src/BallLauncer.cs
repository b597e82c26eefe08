/*
 * Once per second, spawns an active copy of TheBall two units ahead of this object, facing the
 * same way, and gives it a new Rigidbody moving forward at 20 units per second.
 */
using UnityEngine;

public class BallLauncer: MonoBehaviour
{
    float time = 0.0f;
    public GameObject TheBall = null;

    void Start()
    {
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > 1.0f)
        {
            // The timer goes back to zero instead of subtracting one, so leftover frame time is
            // dropped.
            time = 0.0f;
            //create a new ball
            GameObject b = GameObject.Instantiate(TheBall) as GameObject;
            b.SetActive(true);
            b.transform.position = gameObject.transform.position + gameObject.transform.forward * 2.0f;
            b.transform.rotation = gameObject.transform.rotation;

            b.AddComponent("Rigidbody");
            b.rigidbody.velocity = b.transform.forward * 20.0f;
            b.rigidbody.rotation = b.transform.rotation;


            

        }
    }
}
