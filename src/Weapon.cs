/*
 * Base for mounted weapons, combining a show state (hidden, shown, destroyed) with an active state
 * (off, activating, on, deactivating). ShowWeapon, HideWeapon, Activate and Deactivate start
 * changes. FixedUpdate completes activating or deactivating after more than one second while
 * shown. RequestFire reaches PrepareFire only for a matching mode while on. Every change resets
 * both timers and sets statuschanged, which WeaponGun and WeaponWrecker clear after the base step.
 */
using UnityEngine;

public enum WeaponShowMode{Hidden, Showed, Destroyed};
public enum WeaponActiveMode { Off, Activating, On, Deactivating};

public class Weapon: MonoBehaviour
{
    public WeaponShowMode status;
    public WeaponActiveMode activemode;
    public float status_show_time = 0.0f;
    public float status_active_time = 0.0f;

    public int mode = 0;
    public Texture2D icon = null;

    public float Ammunition = 0.0f;
    public float AmmunitionMax = 0.0f;

    protected bool statuschanged = true;

    public virtual void Start()
    {
        // The object is active only while shown, so a hidden weapon gets no FixedUpdate until
        // ShowWeapon activates it.
        gameObject.SetActive(status == WeaponShowMode.Showed);
    }

    public virtual void FixedUpdate()
    {
        // Both timers count from the last ChangeStatus.
        status_show_time += Time.deltaTime;
        status_active_time += Time.deltaTime;

        if (status == WeaponShowMode.Showed)
        {
            if (activemode == WeaponActiveMode.Activating)
            {
                // Example: Activate at t=0 enters Activating, and the first physics step after 1 s
                // moves it to On; the check requires Showed.
                if (status_active_time > 1.0f) ChangeStatus(status, WeaponActiveMode.On);
            }

            if (activemode == WeaponActiveMode.Deactivating)
            {
                if (status_active_time > 1.0f) ChangeStatus(status, WeaponActiveMode.Off);
            }
        }
    }

    protected void HandleSize()
    {
    }


    public void RequestFire(int mode, bool open)
    {
        // Requests for another mode number, or arriving while not fully on, are dropped.
        if (this.mode != mode) return;
        if (activemode != WeaponActiveMode.On) return;

        PrepareFire(open);

    }

    public virtual void PrepareFire(bool open)
    {

    }

    public virtual void StatusChanged()
    {
    }

    public virtual void OnCollisionStayNotify(Collision collisionInfo)
    {
    }

    public virtual void OnCollisionEnterNotify(Collision collisionInfo)
    {
    }

    public virtual void OnCollisionExitNotify(Collision collisionInfo)
    {
    }

    public virtual void OnHitWithEnergy(HitEnergy hitenergy)
    {
    }

    /// <summary>
    /// Single point for all transitions; callers pass the current value for the half that stays the
    /// same.
    /// </summary>
    void ChangeStatus(WeaponShowMode show, WeaponActiveMode act)
    {
        status = show;
        activemode = act;
        status_show_time = 0.0f;
        status_active_time = 0.0f;
        statuschanged = true;
        HandleSize();
    }

    public void ShowWeapon(GameObject mount)
    {
        // Acts only when hidden; resets to the parent's origin with zero rotation and keeps the
        // active mode.
        if (status == WeaponShowMode.Hidden)
        {
            gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            gameObject.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            gameObject.SetActive(true);

            ChangeStatus(WeaponShowMode.Showed, activemode);
        }
    }

    public void Activate()
    {
        // Only the resting state Off can start activation, so a call during a transition does
        // nothing.
        if ((status == WeaponShowMode.Showed) && (activemode == WeaponActiveMode.Off))
        {
            ChangeStatus(status, WeaponActiveMode.Activating);
        }
    }

    public void HideWeapon()
    {
        // Hiding keeps the active mode, so a weapon hidden while On is still On when shown again.
        if (status == WeaponShowMode.Showed)
        {
            gameObject.SetActive(false);
            ChangeStatus(WeaponShowMode.Hidden, activemode);
        }
    }

    public void Deactivate()
    {
        // Only the resting state On can start deactivation.
        if ((status == WeaponShowMode.Showed) && (activemode == WeaponActiveMode.On))
        {
            ChangeStatus(status, WeaponActiveMode.Deactivating);
        }
    }


}
