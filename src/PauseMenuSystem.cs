using Unity.Entities;
using UnityEngine;

/// <summary>
/// Toggles pause with Escape and shows or hides the pause menu.
/// </summary>
public class PauseMenuSystem : ComponentSystem
{
    // injected into private field
    [Inject] private UIs uis;
    [Inject] private Storage storage;

    // a struct to group together the data we want to get from the entities we're injecting
    private struct UIs
    {
        public readonly int Length;
        public ComponentArray<PauseMenuUIComponent> PauseMenuUIComponents;
        public ComponentArray<RectTransform> Transforms;
    }
    // any component not of the three types above, but currently mandatory in structs above read from
    private struct Storage
    {
        public readonly int Length;
        public ComponentArray<StorageComponent> StorageComponents;
    }

    /// <summary>
    /// Render pause menu ui.
    /// </summary>
    protected override void OnUpdate()
    {
        for (int i = 0; i < uis.Length; i ++)
        {
            // toggle pause menu with escape button
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log(uis.PauseMenuUIComponents[i].ShouldRender);
                if (!uis.PauseMenuUIComponents[i].Paused)
                {
                    uis.PauseMenuUIComponents[i].Paused = true;
                    uis.PauseMenuUIComponents[i].ShouldRender = true;
                    // A time scale of 0 freezes every system that uses Time.deltaTime.
                    Time.timeScale = 0;
                    Debug.Log("pausing");
                }
                else
                {
                    uis.PauseMenuUIComponents[i].Paused = false;
                    uis.PauseMenuUIComponents[i].ShouldRender = false;
                    Time.timeScale = 1f;
                }
            }
            
            // hide ui based on shouldrender value
            if (uis.PauseMenuUIComponents[i].ShouldRender)
            {
                // Uses only the first StorageComponent, so one must exist.
                uis.Transforms[i].position = storage.StorageComponents[0].Canvas.transform.position;
            }
            else
            {
                uis.Transforms[i].position = new Vector3(-10000, 0, 0);
            }
            
        }
    }
}
