using UnityEngine;

public class YiManager : MonoBehaviour
{
    public GameObject video;

    // Start is called before the first frame update
    void Start()
    {
        if (GlobalValue.VideoAppear == 1)
        {
            video.SetActive(true);
        }
        else
        {
            video.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
