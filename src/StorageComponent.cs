/*
 * Effect prefabs that systems spawn, and the canvas that shown UI moves to.
 */
using UnityEngine;

public class StorageComponent : MonoBehaviour
{
    public GameObject PrefabGreenFeather;
    public GameObject PrefabBrownFeather;
    public GameObject PrefabExclamationPoint;
    public GameObject PrefabOrangeBits;
    public GameObject PrefabSmoke;
    public Canvas Canvas;
}
