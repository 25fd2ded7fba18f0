/*
 * Turns each Fire1 press into one game state step unless the pause menu is up. During play it
 * launches the knife and plays its sound, state 2 starts play, and game over moves to state 3.
 * DuckMoveSystem handles state 3 as a reset.
 */
using Unity.Entities;
using UnityEngine;

public class InputSystem : ComponentSystem
{
    // injected into private field
    [Inject] private Data d;
    [Inject] private GameState gs;
    [Inject] private Pause pause;

    // param definitions
    float pitchVar = 0.1f;
    float pitch = 1f;
    float volumeVar = 0.1f;
    float volume = 0.2f;

    // a struct to group together the data we want to get from the entities we're injecting
    private struct Data
    {
        /// <summary>
        /// Parallel arrays: index j in each refers to the same entity.
        /// </summary>
        public readonly int Length;
        public ComponentArray<InputComponent> InputComponents;
        public ComponentArray<AudioSource> Sources;
    }
    private struct GameState
    {
        public readonly int Length;
        public ComponentArray<GameStateComponent> GameStateComponents;
    }
    private struct Pause
    {
        public readonly int Length;
        public ComponentArray<PauseMenuUIComponent> PauseMenuUIComponents;
    }

    protected override void OnUpdate()
    {
        // get player input
        if (Input.GetButtonDown("Fire1"))
        {
            // Reads only the first pause component, so at least one must exist; clicks do nothing
            // while paused.
            if (!pause.PauseMenuUIComponents[0].Paused)
            {
                for (int i = 0; i < gs.Length; i ++) 
                {
                    // During play a click launches every input entity, and KnifeMoveSystem moves
                    // it while Sent is true.
                    if (gs.GameStateComponents[i].GameState == 1) // during game
                    {
                        // process clicks and play sounds
                        for (int j = 0; j < d.Length; j ++)
                        {
                            // The sound plays only for a knife not already in flight.
                            if (!d.InputComponents[j].Sent)
                            {
                                AudioSource s = d.Sources[j];
                                s.volume = volume * (1 + Random.Range(-volumeVar / 2, volumeVar / 2));
                                s.pitch = pitch * (1 + Random.Range(-pitchVar / 2, pitchVar / 2));
                                s.Play();
                            }
                            // Setting this again on an in-flight knife changes nothing, so repeat
                            // clicks are ignored until the knife resets Sent.
                            d.InputComponents[j].Sent = true;
                        }
                    }
                    else if (gs.GameStateComponents[i].GameState == 2) // during menu animation
                    {
                        // The else-if chain moves each component at most one state per click.
                        gs.GameStateComponents[i].GameState = 1;
                    }
                    else if (gs.GameStateComponents[i].GameState == 0) // game over
                    {
                        // State 3 makes DuckMoveSystem reset ducks and score, then set state 1.
                        gs.GameStateComponents[i].GameState = 3;
                    }
                }
            }
            
        }
    }
}
