/*
 * Keeps an AI unit's pending commands, one per level, and treats the entry at the end of the
 * ordered collection as the command to run. Receiving a command stores it and re-evaluates the
 * chain. Subclasses react through OnCommandChanged and override Start and Update.
 */
using LegacySystem.Collections.Specialized;
using UnityEngine;
public class MAI0 : MonoBehaviour
{
    public MCommand CurrentCommand;
    public float AIQuality = 0.5f;
    public OrderedDictionary<int, MCommand> Commands = new OrderedDictionary<int, MCommand>();
    public void ReceiveCommand(MCommand command)
    {
        // Removing first replaces a command already held for that level and makes the new one the
        // latest entry.
        this.Commands.Remove(command.Level);
        this.Commands.Add(command.Level, command);
        this.ProcessCommandChain();
    }
    public virtual void OnCommandChanged()
    {
    }
    protected void ProcessCommandChain()
    {
        MCommand previousCommand = this.CurrentCommand;
        // Only executed commands at the end are dropped; an executed command below a pending one
        // stays until it reaches the end.
        while (this.Commands.Count != 0 && this.Commands[this.Commands.Count - 1].IsExecuted)
        {
            this.Commands.RemoveAt(this.Commands.Count - 1);
        }
        if (this.Commands.Count != 0)
        {
            this.CurrentCommand = this.Commands[this.Commands.Count - 1];
        }
        else
        {
            this.CurrentCommand = null;
        }
        // Compared by reference, so resending the same command object does not raise the callback.
        if (previousCommand != this.CurrentCommand)
        {
            this.OnCommandChanged();
        }
    }
    public virtual void Start()
    {
        this.ProcessCommandChain();
    }
    public virtual void Update()
    {
    }
}
