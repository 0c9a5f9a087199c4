using UnityEngine;
using UnityEngine.UI;

public class NameOfNumberTwoWinner : MonoBehaviour
{
    private Text txt;

  

    // Start is called before the first frame update
    void Start()
    {
        txt = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        txt.text = "2. " + PlayerPrefs.GetString("secondplace");
       
    }
}
