using UnityEngine;
using Xunit;

// The engine's state is static (scene, input, time scale): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh scene from the start's own Scene.Build, with Random seeded.
/// </summary>
public abstract class SceneTest
{
    protected readonly Scene scene = Scene.Build();

    protected SceneTest()
    {
        Random.InitState(7);
    }

    protected void Frames(int count)
    {
        for (int i = 0; i < count; i ++) scene.World.Update();
    }

    protected void Click()
    {
        Input.Press("Fire1");
        scene.World.Update();
    }

    protected void Escape()
    {
        Input.Press(KeyCode.Escape);
        scene.World.Update();
    }

    // What the engine writes while act runs: Debug.Log and AudioSource.Play lines.
    protected static string Output(System.Action act)
    {
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        try { act(); } finally { System.Console.SetOut(console); }
        return output.ToString();
    }

    protected static ParticleComponent[] Particles(string prefabName)
    {
        return System.Array.FindAll(Object.FindObjectsOfType<ParticleComponent>(), p => p.gameObject.name == prefabName + "(Clone)");
    }
}
