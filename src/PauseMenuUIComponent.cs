/*
 * Pause flag, and whether the pause menu sits on the canvas.
 */
using UnityEngine;

public class PauseMenuUIComponent : MonoBehaviour
{
    public bool Paused;
    public bool ShouldRender;
}
