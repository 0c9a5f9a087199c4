/*
 * Shows on its Text how many AI crowds were eliminated this round.
 */
using UnityEngine;
using UnityEngine.UI;

public class EliminationTextBehaviour : MonoBehaviour
{
    public static int elimination;
    Text text;

    void Start()
    {
        elimination = 0;
        text = GetComponent<Text>();
    }

    void Update()
    {
        text.text = elimination.ToString();
    }
}
