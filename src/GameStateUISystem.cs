using Unity.Entities;
using UnityEngine;

/// <summary>
/// Shows or hides the game state UIs by moving them onto the canvas or far off screen.
/// </summary>
public class GameStateUISystem : ComponentSystem
{
    // injected into private field
    [Inject] private UIs uis;
    [Inject] private GameState gs;
    [Inject] private Storage storage;

    // a struct to group together the data we want to get from the entities we're injecting
    private struct UIs
    {
        public readonly int Length;
        public ComponentArray<GameStateUIComponent> GameStateUIComponents;
        public ComponentArray<RectTransform> Transforms;
    }
    private struct GameState
    {
        public readonly int Length;
        public ComponentArray<GameStateComponent> GameStateComponents;
    }
    // any component not of the three types above, but currently mandatory in structs above read from
    private struct Storage
    {
        public readonly int Length;
        public ComponentArray<StorageComponent> StorageComponents;
    }

    /// <summary>
    /// Render game state UIs.
    /// </summary>
    protected override void OnUpdate()
    {
        // With several GameStateComponents, the last one decides ShouldRender.
        for (int i = 0; i < uis.Length; i ++)
        {
            // get game state and check if we should render GameStateUI
            for (int j = 0; j < gs.Length; j ++)
            {
                if (uis.GameStateUIComponents[i].IdealGameState == 0 && gs.GameStateComponents[j].GameState == 0) // game over ui during game over
                {
                    uis.GameStateUIComponents[i].ShouldRender = true;
                }
                else if (uis.GameStateUIComponents[i].IdealGameState == 2 && gs.GameStateComponents[j].GameState == 2) // menu ui during menu
                {
                    uis.GameStateUIComponents[i].ShouldRender = true;
                }
                else if (uis.GameStateUIComponents[i].IdealGameState == 4 && (gs.GameStateComponents[j].GameState == 0 || gs.GameStateComponents[j].GameState == 2)) // during menu and game over
                {
                    uis.GameStateUIComponents[i].ShouldRender = true;
                }
                else
                {
                    uis.GameStateUIComponents[i].ShouldRender = false;
                }
            }
            
            // hide ui if necessary
            if (uis.GameStateUIComponents[i].ShouldRender)
            {
                // Uses only the first StorageComponent, so at least one must exist or this throws.
                uis.Transforms[i].position = storage.StorageComponents[0].Canvas.transform.position;
            }
            else
            {
                // Hidden by moving off screen, not by disabling, so the object stays in the query.
                uis.Transforms[i].position = new Vector3(-1000, 0, 0);
            }
            
        }
    }
}
