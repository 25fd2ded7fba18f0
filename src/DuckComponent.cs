/*
 * Per-duck state that the move and collision systems read and write: speeds, targets, lane, join
 * score and timers.
 */
using UnityEngine;

public class DuckComponent : MonoBehaviour
{
    public float Speed;
    public int JoinValue;
    public Vector3 Target;
    public int Layer;
    public bool InTrack;
    public bool MovingToTrack;
    public Transform IdleSpot;
    public float SpeedMultiplier;
    public float IdleWait;
    public float FreezeTime;
}
