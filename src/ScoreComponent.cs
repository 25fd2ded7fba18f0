/*
 * Current score, a running sum of scores, and an integer sequence the score text reads.
 */
using UnityEngine;

public class ScoreComponent : MonoBehaviour
{
    public int Score;
    public double CumScore;
    public int[] TextSeq;
}
