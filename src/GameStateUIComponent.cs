/*
 * The game state a UI element shows for, and whether it is shown now.
 */
using UnityEngine;

public class GameStateUIComponent : MonoBehaviour
{
    public int IdealGameState;
    public bool ShouldRender;
}
