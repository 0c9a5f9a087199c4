using UnityEngine;

public class Global_SuperDog : MonoBehaviour
{
    public static int KillsNumber ;
        
    // Start is called before the first frame update
    void Start()
    {
        KillsNumber = 0;
        Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
