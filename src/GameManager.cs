/*
 * Starts the round by adding the screenplay component named in GameGlobal, falling back to a test
 * one, and applies the saved volume. Ends the round by storing the result before returning to the
 * menu, and relays every actor event to all registered actors.
 */
using UnityEngine;
public class GameManager : MonoBehaviour
{
    private void Start()
    {
        if (GameGlobal.TheInstance.ScreenPlayName == null)
        {
            GameGlobal.TheInstance.ScreenPlayName = "ScreenPlayTest";
            GameGlobal.TheInstance.ScreenPlayTag = "STest";
        }
        // The named class must derive from ScreenPlay; otherwise the cast gives null and the next
        // line throws.
        ScreenPlay screenPlay = base.gameObject.AddComponent(GameGlobal.TheInstance.ScreenPlayName) as ScreenPlay;
        screenPlay.TheGameManager = this;
        screenPlay.ScreenPlayTag = GameGlobal.TheInstance.ScreenPlayTag;
        AudioListener.volume = GameGlobal.TheInstance.SoundVolume;
    }
    public void ExitGame(int result)
    {
        GameGlobal.TheInstance.Result = result;
        MenuGlobal.TheInstance.ReturnFromGame();
    }
    public void OnActorEvent(GameActor actor)
    {
        // Receivers must not add or remove actors during this loop, since changing a HashSet while
        // enumerating it throws.
        foreach (GameActor current in GameGlobal.TheInstance.Actors)
        {
            current.SendMessage("OnActorEvent", actor, SendMessageOptions.DontRequireReceiver);
        }
    }
}
