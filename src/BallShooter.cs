/*
 * A lobbing cannon behind the IShooter calls; the target and the fire flag are set from outside.
 * Every 0.1 seconds it checks for a target between 5 and 60 units from the root and a charge of at
 * least 1. It then launches a copy of TheBall at a speed chosen for that range. Charge grows by
 * ChargeSpeed per second, so the default allows at most one shot every five seconds.
 */
using UnityEngine;

public class BallShooter : IShooter
{
    bool shouldfire = false;
    GameObject target = null;
    public GameObject TheBall = null;
    float time = 0.0f;

    float charge = 0.0f;
    public float ChargeSpeed = 0.2f;

    void Start()
    {
 
    }

    void Update()
    {
        time += Time.deltaTime;
        charge += Time.deltaTime * ChargeSpeed;

        if (time > 0.1f)
        {
            time = 0.0f;
            // The timer is reset before these checks, so a missing target or a cleared flag still
            // waits another 0.1 seconds.
            if (target == null) return;
            if (!shouldfire) return;

            Vector3 mepos = transform.root.transform.position;
            Vector3 target_pos = target.transform.position;
            float distance = Vector3.Distance(mepos, target_pos);
            if ((distance < 60.0f) && (distance > 5.0f))
            {
                //target in view
                //calculate speed
                if (charge < 1.0f) return;
                charge = 0.0f;

                // The flat-ground range formula for a 45 degree launch gives v = sqrt(R*g). Here S
                // = sqrt(2)*sqrt(R*g/2), which equals sqrt(R*g), about 19.8 for R = 40. The speed
                // is applied along the shooter's forward direction.
                float xi =  Mathf.Sqrt((distance * 9.81f) * 0.5f);
                float S = Mathf.Sqrt(2.0f) * xi;
                

                GameObject b = GameObject.Instantiate(TheBall,transform.position, transform.rotation) as GameObject;
                // The ball records the shooter's root so its trigger ignores the shooter.
                b.GetComponent<BallOfFire>().Originator = transform.root.gameObject;
                b.SetActive(true);                
                b.rigidbody.velocity = b.transform.forward * S;
                b.rigidbody.rotation = b.transform.rotation;
            }

        } //timer

    }

    public override float GetPreferedDistance()
    {
        return 50.0f;
    }

    public override void ShouldTryFire(bool fire)
    {
        shouldfire = fire;
    }

    public override void SetTarget(GameObject target)
    {
        this.target = target;
    }
}
