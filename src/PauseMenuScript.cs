using Unity.Entities;
using UnityEngine;

/// <summary>
/// Button handlers for the pause menu; Resume must match the unpause in PauseMenuSystem.
/// </summary>
public class PauseMenuScript : MonoBehaviour
{
    public PauseMenuUIComponent pauseMenu;
    
    // called from pause menu button objects and changes state
    public void Resume()
    {
        pauseMenu.Paused = false;
        pauseMenu.ShouldRender = false;
        // Restores normal time after PauseMenuSystem set it to 0.
        Time.timeScale = 1f;
    }
    public void Quit()
    {
        Debug.Log("Quiting..");
        Application.Quit();
    }
    
}
