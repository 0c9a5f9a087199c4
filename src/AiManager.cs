/*
 * At scene start, instantiates aiCount copies of aiprefab at the position of each object in
 * playAiGroup.
 */
using UnityEngine;

public class AiManager : MonoBehaviour
{
    public GameObject[] playAiGroup;
    public GameObject aiprefab;
    private int aiCount;

    private void Start()
    {
        // A missing key reads as 0, so nothing spawns.
        aiCount = PlayerPrefs.GetInt("NumberTime");
        Init();
    }


    public  void Init()
    {
        foreach (var g in playAiGroup)
        {
            for (int i = 0; i < aiCount; i++)
            {
                GameObject  ai = Instantiate(aiprefab);
                
                ai.transform.position = g.transform.position;
            }
        }
    }
}
