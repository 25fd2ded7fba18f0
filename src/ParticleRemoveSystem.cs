using System.Collections.Generic;
using Unity.Entities;
using UnityEngine;

/// <summary>
/// Destroys particle objects once their Lifetime runs out.
/// </summary>
public class ParticleRemoveSystem : ComponentSystem
{
    // injected into private field
    [Inject] private Particles particles;

    // a struct to group together the data we want to get from the entities we're injecting
    private struct Particles
    {
        public readonly int Length;
        public ComponentArray<ParticleComponent> ParticleComponents;
        public GameObjectArray GameObjects;
    }

    /// <summary>
    /// Remove particles after they expire.
    /// </summary>
    protected override void OnUpdate()
    {
        // get dt
        float dt = Time.deltaTime;
        // create empty list for getting game objects we will remove
        List<GameObject> list = new List<GameObject>();

        // for each particle
        for (int i = 0; i < particles.Length; i ++)
        {
            // check how long it's been and add to storage list if necessary
            if (particles.ParticleComponents[i].Lifetime > 0)
            {
                // Lifetime counts down in scaled time, so particles stop aging while paused.
                particles.ParticleComponents[i].Lifetime -= dt;
            }
            else
            {
                // An object is destroyed on the first frame its Lifetime is 0 or less, including
                // one that starts at 0.
                list.Add(particles.GameObjects[i]);
            }
        }

        // remove detected particles
        foreach (GameObject go in list)
        {
            GameObject.Destroy(go);
        }
    }
}
