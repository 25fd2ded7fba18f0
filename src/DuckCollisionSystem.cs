using UnityEngine;

using Unity.Entities;

/// <summary>
/// Ends the round when a duck and a thrown knife meet: the duck freezes and hides, feathers spawn,
/// the knife resets and the game state goes to 0.
/// </summary>
public class DuckCollisionSystem : ComponentSystem
{
    // injected into private fields
    [Inject] private Ducks ducks;
    [Inject] private Knife knife;
    [Inject] private Storage storage;
    [Inject] private GameState gs;

    // a struct to group together the data we want to get from the entities we're injecting
    public struct Ducks
    {
        public readonly int Length;
        public ComponentArray<Transform> Transforms;
        public ComponentArray<SpriteRenderer> Sprites;
        public ComponentArray<DuckComponent> DuckComponents;
    }

    private struct GameState
    {
        public readonly int Length;
        public ComponentArray<GameStateComponent> GameStateComponents;
    }

    private struct Knife
    {
        public readonly int Length;
        public ComponentArray<InputComponent> InputComponents;
        public ComponentArray<Transform> Transforms;
    }

    // any component not of the three types above, but currently mandatory in structs above read from
    private struct Storage
    {
        public readonly int Length;
        public ComponentArray<StorageComponent> StorageComponents;
    }

    /// <summary>
    /// Detect collisions between collidable knife and ducks.
    /// </summary>
    protected override void OnUpdate()
    {
        for (int i = 0; i < ducks.Length; i ++)
        {
            for (int j = 0; j < knife.Length; j ++)
            {
                if (Vector2.Distance(ducks.Transforms[i].position, knife.Transforms[j].position) < hitBoxRadius)
                {
                    // A long freeze keeps DuckMoveSystem from moving the hidden duck until the
                    // menu reset sets FreezeTime back to 0.
                    ducks.DuckComponents[i].FreezeTime = 99;
                    ducks.Sprites[i].enabled = false;
                    // spawn feathers
                    for (int k = 0; k < storage.Length; k ++)
                    {
                        GameObject feathers = MonoBehaviour.Instantiate(storage.StorageComponents[k].PrefabGreenFeather);
                        feathers.transform.position = ducks.DuckComponents[i].transform.position;
                    }
                    
                    // reset knife position and speed
                    knife.Transforms[j].position = new Vector3(0f, -4f, 0f);
                    // Clearing Sent stops KnifeMoveSystem from moving the knife until the next
                    // click.
                    knife.InputComponents[j].Sent = false;

                    // set gamestate to game over
                    for (int k = 0; k < gs.Length; k ++)
                    {
                        gs.GameStateComponents[k].GameState = 0;
                    }
                    Debug.Log("game over!");
                }
            }
        }
    }

    private float hitBoxRadius = 0.6f;

}
