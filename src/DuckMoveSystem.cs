/*
 * Moves every duck each frame using a small state machine kept in its DuckComponent. When the game
 * state is 3, it first resets all ducks and the score and then switches to state 1. A duck idles
 * around its IdleSpot until the score reaches its JoinValue. It then quacks, flies to the nearer
 * track bound, and shuttles between x = -3 and x = 3 on its Layer. FreezeTime, set here and by the
 * collision system, halts a duck, and RandomChangeSpeed sometimes freezes one and rerolls its
 * speed.
 */
using Unity.Entities;
using UnityEngine;

public class DuckMoveSystem : ComponentSystem
{
    // injected into private field
    [Inject] private Ducks ducks;
    [Inject] private Scores score;
    [Inject] private Storage storage;
    [Inject] private GameState gs;

    // param definitions
    float rightBound = 3f;
    /// <summary>
    /// Odds per roll in RandomChangeSpeed that a duck stops and gets a new speed.
    /// </summary>
    float chance = 0.04f;
    /// <summary>
    /// Quack volume and pitch vary by up to half their Var value either way, e.g. volume 0.5 with
    /// 0.1 gives 0.475 to 0.525.
    /// </summary>
    float pitchVar = 0.1f;
    float pitch = 1f;
    float volumeVar = 0.1f;
    float volume = 0.5f;

    // a struct to group together the data we want to get from the entities we're injecting
    public struct Ducks
    {
        /// <summary>
        /// The injected arrays are parallel: index k in each refers to the same duck entity.
        /// </summary>
        public readonly int Length;
        public ComponentArray<Transform> Transforms;
        public ComponentArray<SpriteRenderer> Sprites;
        public ComponentArray<DuckComponent> DuckComponents;
        public ComponentArray<Animator> Animators;
        public ComponentArray<AudioSource> Sources;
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
    /// Control the movement of ducks.
    /// </summary>
    protected override void OnUpdate()
    {
        // Game time since last frame, which is 0 while the pause menu sets timeScale to 0, so
        // ducks stand still.
        float dt = Time.deltaTime;

        // get current score
        int curScore = 0;
        // The reset and score read run once per score entity; with none, curScore stays 0 and the
        // reset never runs.
        for (int i = 0; i < score.Length; i ++)
        {
            // reset game state handler
            for (int j = 0; j < gs.Length; j ++)
            {
                // InputSystem sets state 3 on a click after game over; this block restores every
                // duck and the score, then starts play.
                if (gs.GameStateComponents[j].GameState == 3) // menu
                {
                    for (int k = 0; k < ducks.Length; k ++)
                    {
                        DuckComponent d = ducks.DuckComponents[k];
                        d.InTrack = false;
                        d.Target = d.IdleSpot.transform.position;
                        // Speed 0 makes the loop below draw a fresh random speed on this same
                        // frame.
                        d.Speed = 0;
                        d.FreezeTime = 0f;
                        d.IdleWait = 0;
                        d.MovingToTrack = false;
                        // A hidden sprite marks a duck the knife hit; it reappears with a smoke
                        // effect.
                        if (!ducks.Sprites[k].enabled)
                        {
                            for (int l = 0; l < storage.Length; l ++)
                            {
                                GameObject smoke = MonoBehaviour.Instantiate(storage.StorageComponents[l].PrefabSmoke);
                                smoke.transform.position = d.transform.position;
                                ducks.Sprites[k].enabled = true;
                            }
                        }
                        d.SpeedMultiplier = 1f;

                    }
                    // Score and its running sum restart, so ducks only rejoin as the new score
                    // reaches their JoinValue.
                    score.ScoreComponents[i].Score = 0;
                    score.ScoreComponents[i].CumScore = 0;
                    gs.GameStateComponents[j].GameState = 1;

                }
            }

            // With several score entities, the last one's score is used.
            curScore = score.ScoreComponents[i].Score;
        }

        for (int i = 0; i < ducks.Length; i ++)
        {
            // initialize duck speed
            if (ducks.DuckComponents[i].Speed == 0)
            {
                // Gives a speed between 4 and 6 units per second.
                ducks.DuckComponents[i].Speed = 5f + Random.Range(-1f, 1f);
            }

            // A frozen duck neither moves nor flips; the collision system's 99 holds a hit duck
            // for 99 seconds of game time or until the menu reset sets 0.
            if (ducks.DuckComponents[i].FreezeTime > 0)
            {
                ducks.DuckComponents[i].FreezeTime -= dt;
            }
            else
            {
                if (ducks.DuckComponents[i].InTrack)
                {
                    // when reaching bounds swap around to other side of screen 
                    // also change speed randomly
                    if (ducks.Transforms[i].position.x >= rightBound)
                    {
                        // Layer gives the lane's y. Only frames at or past a bound match, so a
                        // crossing usually makes one speed roll.
                        ducks.DuckComponents[i].Target = new Vector3(-rightBound, ducks.DuckComponents[i].Layer);
                        RandomChangeSpeed(chance, i);
                        
                    }
                    else if (ducks.Transforms[i].position.x <= -rightBound)
                    {
                        ducks.DuckComponents[i].Target = new Vector3(rightBound, ducks.DuckComponents[i].Layer);
                        RandomChangeSpeed(chance, i);
                    }
                }
                else if (ducks.DuckComponents[i].JoinValue <= curScore)
                {
                    // Joining starts once the score reaches JoinValue; this block runs only on the
                    // first such frame, until the reset clears MovingToTrack.
                    if (!ducks.DuckComponents[i].MovingToTrack)
                    {
                        ducks.DuckComponents[i].MovingToTrack = true;
                        
                        // duck appears for first time
                        ducks.Animators[i].SetBool("IsMoving", true);

                        // duck quack
                        AudioSource s = ducks.Sources[i];
                        // Volume falls in 0.475 to 0.525 and pitch in 0.95 to 1.05.
                        s.volume = volume * (1 + Random.Range(-volumeVar / 2, volumeVar / 2));
                        s.pitch = pitch * (1 + Random.Range(-pitchVar / 2, pitchVar / 2));
                        s.Play();

                        // Clears the 0.25 idle slowdown so the approach runs at full speed.
                        ducks.DuckComponents[i].SpeedMultiplier = 1f;
                    }

                    // Heads for the nearer bound, and x exactly 0 goes left.
                    if (ducks.Transforms[i].position.x > 0)
                    {
                        ducks.DuckComponents[i].Target = new Vector3(rightBound, ducks.DuckComponents[i].Layer);
                    }
                    else
                    {
                        ducks.DuckComponents[i].Target = new Vector3(-rightBound, ducks.DuckComponents[i].Layer);
                    }
                    
                    // if we're in the correct range and at our target, start being in track
                    if (ducks.Transforms[i].position.Equals(ducks.DuckComponents[i].Target) && -rightBound <= ducks.Transforms[i].position.x && ducks.Transforms[i].position.x <= rightBound)
                    {
                        // Equals compares components exactly, which holds because MoveTowards
                        // returns the target itself once it is within one step and both z values
                        // are 0. The check sees last frame's position, so InTrack begins the frame
                        // after arrival.
                        ducks.DuckComponents[i].InTrack = true;
                    }
                }
                else if (ducks.DuckComponents[i].IdleWait > 0)
                {
                    // don't idle by following target so duck just kinda floats
                    ducks.DuckComponents[i].IdleWait -= dt;
                    // The move below still runs toward the new idle target at quarter speed while
                    // the idle animation shows.
                    ducks.Animators[i].SetBool("IsMoving", false);
                    
                }
                else if (ducks.Transforms[i].position.Equals(ducks.DuckComponents[i].Target))
                {
                    // set new idle target
                    ducks.DuckComponents[i].Target = RandomIdleTarget(ducks.DuckComponents[i].IdleSpot.position);
                    // pause after reaching idle target 
                    ducks.DuckComponents[i].IdleWait = Random.Range(1f, 2f);
                    // At quarter speed, a duck with speed 5 at 60 fps moves about 0.02 units per
                    // frame.
                    ducks.DuckComponents[i].SpeedMultiplier = 0.25f;
                }
                else
                {
                    // Set each frame the duck is heading to an idle target with no wait left.
                    ducks.Animators[i].SetBool("IsMoving", true);
                }
                
                // move duck
                ducks.Transforms[i].position = Vector2.MoveTowards(
                    ducks.Transforms[i].position, 
                    ducks.DuckComponents[i].Target, 
                    ducks.DuckComponents[i].Speed * dt * ducks.DuckComponents[i].SpeedMultiplier);
                
                // flip sprite if necessary
                if (ducks.Transforms[i].position.x < ducks.DuckComponents[i].Target.x)
                {
                    // flipX is set when the target lies to the right; an equal x keeps the
                    // previous facing.
                    ducks.Sprites[i].flipX = true;
                }
                else if (ducks.Transforms[i].position.x > ducks.DuckComponents[i].Target.x)
                {
                    ducks.Sprites[i].flipX = false;
                }
            }
        }
    }

    // update duck speed at random with some probability
    public void RandomChangeSpeed(float chance, int i)
    {
        
       
        // Random.Range(0f, 1f) is below 0.04 about 4% of the time.
        if (Random.Range(0f, 1f) < chance)
        {
            Debug.Log("changing");
            for (int k = 0; k < storage.Length; k ++)
            {
                GameObject exclamationPoint = MonoBehaviour.Instantiate(storage.StorageComponents[k].PrefabExclamationPoint);
                // The exclamation point appears 0.75 units above the duck.
                exclamationPoint.transform.position = ducks.DuckComponents[i].transform.position + new Vector3(0, 0.75f);                
            }
            // Freezes for one second. Speed 0 makes OnUpdate, which checks Speed before
            // FreezeTime, draw a new speed on the next frame while the freeze runs.
            ducks.DuckComponents[i].FreezeTime = 1;
            
            ducks.DuckComponents[i].Speed = 0f;
            
        }
    }

    // generate random idle target within unit circle
    public Vector3 RandomIdleTarget(Vector3 idleSpot)
    {
        // The Vector2 becomes a Vector3 with z 0, and doubling x stretches the circle to an
        // ellipse 4 wide and 2 tall around idleSpot.
        Vector3 target = Random.insideUnitCircle;
        target.x *= 2;
        return target + idleSpot;
    }
}
