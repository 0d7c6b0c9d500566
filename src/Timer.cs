/*
 * Plain holder for a single integer time value with no behaviour.
 */
using UnityEngine;

public class Timer
{
    public int time;
}
