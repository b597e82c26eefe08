/*
 * Runs a wave scenario on top of ScreenPlay. It takes the child of /Scenarios named by
 * ScreenPlayTag and indexes its children W0, W1 and so on as waves. It spawns wave 0 into its own
 * list and, because the current list starts empty, wave 1 right after. On each actor event, once
 * the current wave's team 2 actors are all dead, it spawns the next wave; when the last wave is
 * cleared, it sets ForExitMode to 1. It also scales the player's armor by the global difficulty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenPlayTest : ScreenPlay
{
    int current_wave = 0;
    GameObject stage;
    GameObject[] waves;

    List<GameActor> W0_actors = new List<GameActor>();
    List<GameActor> current_actors = new List<GameActor>() ;

    public ScreenPlayTest()
    {

    }
    public override void Start()
    {

        base.Start();

        
        stage = GameObject.Find("/Scenarios");
        // A child named by ScreenPlayTag must exist, or reading .gameObject from the null result
        // throws.
        stage = stage.transform.FindChild(ScreenPlayTag).gameObject;

        
        waves = new GameObject[stage.transform.childCount];
        for (int i = 0; i < waves.Length; i++)
        {
            // Children must be named W followed by their index, from W0 to childCount-1, or this
            // lookup fails.
            waves[i] = stage.transform.FindChild("W" + i).gameObject;
        }

        SetLevel0();
        TryRaiseWave();

        SetDifficultyOnPlayer();
    }

    public override void Update()
    {

        base.Update();
    }

    void SetDifficultyOnPlayer()
    {

        GameObject pl = GameObject.Find("/Mechat");

        Armor ar = pl.GetComponent<Armor>();
        float DIFF = GameGlobal.TheInstance.GameplayDifficulty;
        // Difficulty 0.4 scales both MaxShield and ShieldRiseFactor by 0.8, and difficulty 1
        // halves them; CurrentShield is not touched here.
        ar.MaxShield = ar.MaxShield * (1.0f - (DIFF * 0.5f));

        ar.ShieldRiseFactor *= (1.0f - (DIFF * 0.5f));
    }

    /// <summary>
    /// Only Team "2" actors count, and an empty list counts as all dead, which lets the first
    /// TryRaiseWave spawn wave 1 at once.
    /// </summary>
    bool AllActorsDead(List<GameActor> actors)
    {

        for (int i = 0; i < actors.Count; i++)
        {
            if (actors[i].Team == "2")
                if (actors[i].Alive) return false;
        }

        return true;
    }

    /// <summary>
    /// Same test as AllActorsDead, fixed to the wave 0 list.
    /// </summary>
    bool AllActorsL0Dead()
    {

        for (int i = 0; i < W0_actors.Count; i++)
        {
            if (W0_actors[i].Team == "2")
                if (W0_actors[i].Alive) return false;
        }

        return true;
    }

    void SetLevel0()
    {
        // create all actors in place

        int count = waves[0].transform.childCount;

        for (int i = 0; i < count; i++)
        {

            GameObject o = waves[0].transform.GetChild(i).gameObject;
            CreateActor(o, W0_actors);
        }
    }

    /// <summary>
    /// With waves W0 to W2, Start spawns W0 and then W1. When W1's team 2 actors die, W2 spawns;
    /// when W2's die, ForExitMode becomes 1. Wave 0 is only checked when it is the sole wave.
    /// </summary>
    void TryRaiseWave()
    {
        if (current_wave < (waves.Length - 1))
        {
            if (AllActorsDead(current_actors))
            {
                current_actors.Clear();
                current_wave++;
                int count = waves[current_wave].transform.childCount;

                for (int i = 0; i < count; i++)
                {

                    GameObject o = waves[current_wave].transform.GetChild(i).gameObject;
                    CreateActor(o, current_actors);
                }
            }
        }
        else
        {
          if (AllActorsDead(current_wave == 0 ? W0_actors : current_actors))
          {
              ForExitMode = 1; // next level
          }
        }


    }

    void CreateActor(GameObject obj, List<GameActor> actors)
    {
        // A marker with both components becomes a fresh empty object holding copies of GameActor
        // and SomethingToSay. It is not spawned from a prefab and gets no difficulty.
        SomethingToSay stselem = obj.GetComponent<SomethingToSay>();
        GameActor gelem = obj.GetComponent<GameActor>();

        // Children without a GameActor are skipped.
        if (gelem == null)
            return;
        
        if (stselem != null)
        {
            GameObject gdst = new GameObject();
            GameActor gactor = gdst.AddComponent("GameActor") as GameActor;
            gactor.CopyFrom(gelem);

            SomethingToSay st = gdst.AddComponent("SomethingToSay") as SomethingToSay;
            st.Avatar = stselem.Avatar;
            st.Loudness = stselem.Loudness;
            st.Text = stselem.Text;
            actors.Add(gactor);
            return;

       }


        // create actor in place of object.

        Matrix4x4 h = obj.transform.localToWorldMatrix;
        // The marker's world position: its local origin mapped through localToWorldMatrix.
        Vector3 place = h.MultiplyPoint3x4(new Vector3(0,0,0));

        GameObject newactor = GameObject.Instantiate(gelem.Prefab, place, obj.transform.rotation) as GameObject; //new actor created

        GameActor actel = newactor.GetComponent<GameActor>();


        // If the prefab lacks a GameActor, the spawned object stays in the scene but is not
        // tracked.
        if (actel == null)
            return;

        actel.CopyFrom(gelem);

        float DIFF = GameGlobal.TheInstance.GameplayDifficulty;
        // Every component on the new actor or its children with a ConfigureAILevel method gets the
        // difficulty; objects without one are skipped silently.
        newactor.BroadcastMessage("ConfigureAILevel", DIFF, SendMessageOptions.DontRequireReceiver);
        actors.Add(actel);
    }

    /// <summary>
    /// Reuses the marker itself: detaches it from its wave, activates it, and tracks its GameActor
    /// if it has one.
    /// </summary>
    void CreateActorOld(GameObject actor, List<GameActor> actors)
    {
        actor.transform.parent = null;
        actor.SetActive(true);

        float DIFF = GameGlobal.TheInstance.GameplayDifficulty;
        actor.BroadcastMessage("ConfigureAILevel", DIFF, SendMessageOptions.DontRequireReceiver);
        GameActor actor_component = actor.GetComponent<GameActor>();
        if (actor_component != null)
        {
            actors.Add(actor_component);
        }

    }

    /// <summary>
    /// Each actor event may advance the wave, after the base handling.
    /// </summary>
    public override void OnActorEvent(GameActor actor)
    {
        base.OnActorEvent(actor);
        TryRaiseWave();
    }


}
