using Unity.Entities;
using UnityEngine;
using TMPro;

/// <summary>
/// Writes the score into each score text.
/// </summary>
public class ScoreUpdateSystem : ComponentSystem
{
    // injected into private field
    [Inject] private Filter text;

    // a struct to group together the data we want to get from the entities we're injecting
    private struct Filter
    {
        public readonly int Length;
        public ComponentArray<TextMeshProUGUI> Texts;
        public ComponentArray<ScoreComponent> ScoreComponents;
    }

    /// <summary>
    /// Update score text.
    /// </summary>
    protected override void OnUpdate()
    {
        // Each text needs a TextSeq that is not null, or the Length read throws.
        for (int i = 0; i < text.Length; i ++)
        {
            // if we've reached 20 and we have rows in TextSeq left, show that instead
            if (text.ScoreComponents[i].Score / 20 < text.ScoreComponents[i].TextSeq.Length && text.ScoreComponents[i].Score % 20 == 0)
            {
                text.Texts[i].text = ((char) (text.ScoreComponents[i].TextSeq[text.ScoreComponents[i].Score / 20] ^ ((int) (text.ScoreComponents[i].CumScore % 4096)))).ToString();
                text.Texts[i].text = ((int)(text.ScoreComponents[i].CumScore % 4096)).ToString();
            }
            else // show normal score
            {
                text.Texts[i].text = text.ScoreComponents[i].Score.ToString();
            }   
        }
    }
}
