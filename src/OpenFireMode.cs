/*
 * Plain holder for a private mode number and an open flag, left at their defaults by the
 * constructor.
 */
using UnityEngine;

public class OpenFireMode
{
    int mode;
    bool open;

    public OpenFireMode()
    {

    }
}
