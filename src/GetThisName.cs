using UnityEngine;

public class GetThisName : MonoBehaviour
{
    public string ThisName = "aaaaaaaaaa";

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
