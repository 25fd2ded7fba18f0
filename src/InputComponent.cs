/*
 * Set when the player launches the knife, cleared when it resets.
 */
using UnityEngine;

public class InputComponent : MonoBehaviour
{
    public bool Sent;

}
