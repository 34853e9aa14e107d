/*
 * Holds a seconds value, which the constructor leaves at zero.
 */
using UnityEngine;

public class TimeInfo 
{
    public float Seconds;

    public TimeInfo()
    {
    }
}
