/*
 * Ends the round three seconds after the player-tagged actor is reported dead. ForExitMode stays
 * -1 until then. Once it is set, Update adds up frame time and calls ExitGame with that mode when
 * more than 3 seconds have passed.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
public class ScreenPlay : MonoBehaviour
{
    public string ScreenPlayTag;
    public GameManager TheGameManager;
    protected int ForExitMode = -1;
    protected float ForExitTime;
    public virtual void Start()
    {
        this.ForExitMode = -1;
    }
    public virtual void Update()
    {
        if (this.ForExitMode != -1)
        {
            this.ForExitTime += Time.deltaTime;
            if (this.ForExitTime > 3f)
            {
                this.TheGameManager.ExitGame(this.ForExitMode);
            }
        }
    }
    public virtual void OnActorEvent(GameActor actor)
    {
        if (actor != null && actor.tag == "Player" && !actor.Alive)
        {
            this.ForExitMode = 0;
        }
    }
    
}
