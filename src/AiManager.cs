using UnityEngine;

public class AiManager : MonoBehaviour
{
    public GameObject[] playAiGroup;
    public GameObject aiprefab;
    private int num;

    private void Start()
    {
        num = PlayerPrefs.GetInt("NumberTime");
        Init();
    }


    public  void Init()
    {
        foreach (var g in playAiGroup)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject  temp = Instantiate(aiprefab) as GameObject;
                
                temp.transform.position = g.transform.position;
            }
        }
    }
}
