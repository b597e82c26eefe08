/*
 * Holds settings and the actor set for the whole run in one static instance that is not tied to
 * any scene. Actors is a HashSet, so adding the same actor twice keeps one entry.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameGlobal
{
    public static GameGlobal TheInstance = new GameGlobal();
    public string ScreenPlayName;
    public string ScreenPlayTag;
    public int Result;
    public float SoundVolume = 0.5f;
    public float GraphicsQuality = 0.5f;
    public float GameplayDifficulty = 0.5f;
    public GUISkin SrcSkin;
    public HashSet<GameActor> Actors = new HashSet<GameActor>();
    public void Clear()
    {
        this.Actors.Clear();
    }
    public void AddActor(GameActor actor)
    {
        this.Actors.Add(actor);
    }
    public void RemoveActor(GameActor actor)
    {
        this.Actors.Remove(actor);
    }
}
