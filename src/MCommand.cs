/*
 * Plain data for one AI order: its type, its level, and the object, position and time it refers
 * to, plus a flag that lets the receiver drop it once done.
 */
using UnityEngine;
public class MCommand
{
    public int Level;
    public MCommandType TheType;
    public GameObject TheGameObject;
    public Vector3 ThePosition;
    public float TheTime;
    public bool IsExecuted;
    public MCommand()
    {
    }
    public MCommand(MCommandType type, int level)
    {
        this.TheType = type;
        this.Level = level;
    }
}
