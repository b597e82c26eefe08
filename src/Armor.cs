/*
 * Keeps a regenerating shield that takes energy hits addressed to its Level. Each frame while
 * Operational, the shield refills at a rate scaled by supplied over nominal power and is capped at
 * MaxShield. A hit that drives the shield below zero is passed on to the same object as a new hit,
 * one level deeper, carrying the energy the shield could not take.
 */
using UnityEngine;

public class Armor : MonoBehaviour
{
    public int Level = 0;
    public float StartShield = 1.0f;
    public float MaxShield = 1.0f;
    public float CurrentShield = 1.0f;

    public float NominalPower = 1.0f;
    public float SuppliedPower = 1.0f;
    public float ShieldRiseFactor = 1.0f;
    public float EnergyHitShieldFactor = 1.0f;
    public bool Operational = true;
    public string Name = string.Empty;

    void Start()
    {

    }

    void Update()
    {
        if (Operational)
        {
            // Example: SuppliedPower 0.5, NominalPower 1 and ShieldRiseFactor 2 refill 1 shield
            // per second.
            CurrentShield += (SuppliedPower / NominalPower) * ShieldRiseFactor * Time.deltaTime;

            if (CurrentShield > MaxShield)
                CurrentShield = MaxShield;
        }
    }

    void OnHitWithEnergy(HitEnergy hitenergy)
    {
        // Only hits tagged with this component's Level are handled, so stacked layers on one
        // object take their turn in order.
        if (hitenergy.Level != Level) return;

        float assigned_energy = hitenergy.Energy;

        float el = assigned_energy * EnergyHitShieldFactor;
        CurrentShield -= el;


        if (CurrentShield < 0.0f)
        {
            float re = -CurrentShield;
            CurrentShield = 0.0f;
            // Turns the shield overdraft back into energy units: with factor 2 and shield at -1,
            // 0.5 energy passes on.
            re /= EnergyHitShieldFactor;

            HitEnergy he = new HitEnergy();
            he.Originator = hitenergy.Originator;
            he.Direction = hitenergy.Direction;
            he.Energy = re;
            he.Level = hitenergy.Level + 1;

            gameObject.SendMessage("OnHitWithEnergy", he , SendMessageOptions.DontRequireReceiver);
        }

    }
}
