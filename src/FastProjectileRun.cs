/*
 * Simulates a fast bullet as a growing line segment instead of a moving body. Each frame it
 * raycasts ahead from the far end by Speed times the frame time, extends the head, and keeps the
 * tail at most 30 units behind. A child LineRenderer draws both ends along Z. The whole segment
 * drifts with OriginalSpeed. On the first solid hit outside the shooter, it reports the hit, stops
 * at the hit point, emits a particle burst and lingers half a second; if nothing is hit, it is
 * destroyed after TimeRun seconds.
 */
using UnityEngine;

public class FastProjectileRun : MonoBehaviour
{
    float start;
    Vector3 start_loc;
    Vector3 end_loc;
    Vector3 travel;
    float distance, distance_t;
    LineRenderer linerenderer;
    bool isrunning;
    float timesincecol;

    public float Speed = 250.0f;
    public float TimeRun = 0.0f;

    public GameObject originator = null;

    public Vector3 OriginalSpeed = new Vector3(0, 0, 0);

    void Start()
    {
        start = Time.time;
        start_loc = gameObject.transform.position;
        end_loc = gameObject.transform.position;
        distance = 0.0f;
        distance_t = 0.0f;

        travel = gameObject.transform.forward;
        linerenderer = gameObject.GetComponentsInChildren<LineRenderer>(true)[0];
        isrunning = true;
        timesincecol = 0.0f;
        
    }

    void Update()
    {
        if (!gameObject.activeSelf) return;

        // start_loc and the transform move together, so the raycast origin stays in step with the
        // drawn line.
        start_loc += Time.deltaTime * OriginalSpeed;
        gameObject.transform.position += Time.deltaTime * OriginalSpeed;

        if (!isrunning) timesincecol += Time.deltaTime;
        // Destroy is deferred to the end of the frame, so the rest of this update still runs.
        if ((isrunning && (Time.time - start > (TimeRun))) || ((!isrunning) && (timesincecol>0.5f)))
        {
            GameObject.Destroy(gameObject);
        }

        float run = Speed * Time.deltaTime;
        RaycastHit hit;
        GameObject g = null;
        bool collision = false;
        if (isrunning) {
            collision = Physics.Raycast(new Ray(end_loc, travel), out hit, run);

            if (collision)
            {
                if (hit.transform.root.gameObject == originator) collision = false;
            }

            if (collision)
            {

                if (hit.collider.isTrigger) collision = false;
            }

            if (collision)
            {
                // Shortens this step so the head stops exactly at the hit point.
                run = (hit.point - end_loc).magnitude;
                g = hit.collider.gameObject;

                Utils.SomethingWasHit(g, travel * 100.0f, originator);
              }
        }

        if (isrunning) distance += run;
        distance_t += run;

        // Early in flight, a distance of 12 gives distance_t -18, which the clamp below raises to
        // 0. Once the gap reaches 30, both values advance by the same run, so the line stays 30
        // long. After a hit, only distance_t grows, and the clamp stops it at distance.
        if ((isrunning) &&  ( (distance - distance_t) < 30.0f)) 
        {
            distance_t = distance - 30.0f;
        }

        if (distance_t < 0.0f) distance_t = 0.0f;
        if (distance_t > distance) distance_t = distance;
        end_loc = start_loc + distance * travel;
        
        if (collision)
        {
            //make explosion
            isrunning = false;
            // Finds a child named hitps under this projectile's root, moves it to the stop point
            // and emits 100 particles.
            GameObject ex = Utils.FindChild(Utils.FindRoot(gameObject), "hitps");
            ex.transform.position = end_loc;
            ex.SetActive(true);
            ParticleSystem ps = ex.GetComponent<ParticleSystem>();
            ps.Emit(100);
        }

        // Point 1 is the head and point 0 the tail, both given as distances along Z; the transform
        // itself only moves with the drift.
        linerenderer.SetPosition(1, new Vector3(0.0f, 0.0f, distance));
        linerenderer.SetPosition(0, new Vector3(0.0f, 0.0f, distance_t));
    }



  

    
}
