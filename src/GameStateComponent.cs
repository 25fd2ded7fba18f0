using UnityEngine;

/// <summary>
/// State 2 is the menu animation and 3 is a request for a reset; DuckMoveSystem turns 3 back into
/// 1.
/// </summary>
public class GameStateComponent : MonoBehaviour
{
    // 0 = game over
    // 1 = during game
    public int GameState;
}
