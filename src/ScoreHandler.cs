/*
 * Holds the bonus points that watched videos add to the score.
 */
using UnityEngine;

public class ScoreHandler : MonoBehaviour
{
    public static ScoreHandler instance;
    public int specialPoints;

    void Awake()
    {
        instance = this;
    }
}
