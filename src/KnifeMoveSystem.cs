using Unity.Entities;
using UnityEngine;

/// <summary>
/// Moves a thrown knife upward and scores a point when it passes the top without a hit.
/// </summary>
public class KnifeMoveSystem : ComponentSystem
{
    // injected into private field
    [Inject] private Knife knife;
    [Inject] private Scores score;
    [Inject] private Storage storage;
    [Inject] private GameState gs;
    
    // param
    float speed = 15;

    // a struct to group together the data we want to get from the entities we're injecting
    private struct Knife
    {
        public readonly int Length;
        public ComponentArray<Transform> Transforms;
        public ComponentArray<InputComponent> InputComponents;
    }
    private struct GameState
    {
        public readonly int Length;
        public ComponentArray<GameStateComponent> GameStateComponents;
    }
    private struct Scores
    {
        public readonly int Length;
        public ComponentArray<ScoreComponent> ScoreComponents;
    }
    // any component not of the three types above, but currently mandatory in structs above read from
    private struct Storage
    {
        public readonly int Length;
        public ComponentArray<StorageComponent> StorageComponents;
    }

    /// <summary>
    /// Control knife movement.
    /// </summary>
    protected override void OnUpdate()
    {
        // get dt
        float dt = Time.deltaTime;
        
        for (int i = 0; i < knife.Length; i ++)
        {
            // read user input and move accordingly
            for (int j = 0; j < gs.Length; j ++)
            {
                // The knife moves only during play, so a flying knife stops where it is on game
                // over or pause.
                if (knife.InputComponents[i].Sent && gs.GameStateComponents[j].GameState == 1)
                {
                    knife.Transforms[i].position += new Vector3(0, speed * dt, 0);
                    
                    // Passing y 4 counts as getting through: the knife resets to its resting spot
                    // and scores.
                    if (knife.Transforms[i].position.y > 4)
                    {
                        knife.Transforms[i].position = new Vector3(0f, -4f, 0f);
                        knife.InputComponents[i].Sent = false;

                        // increment score
                        for (int k = 0; k < score.Length; k ++)
                        {
                            score.ScoreComponents[k].Score ++;
                            // CumScore adds each new score, so after scores 1, 2 and 3 it holds 6.
                            score.ScoreComponents[k].CumScore += score.ScoreComponents[k].Score;
                        }

                        // spawn effect where knife bounces off
                        for (int k = 0; k < storage.Length; k ++)
                        {
                            GameObject miniFeathers = MonoBehaviour.Instantiate(storage.StorageComponents[k].PrefabOrangeBits);
                            miniFeathers.transform.position = new Vector3(0, 4, 0);
                        }
                        
                    }
                }
            }
        }
    }
}
