/*
 * Picks one random line of the "OurListOfNames" text resource and shows it on this Text only while
 * the sibling TrackGameObject has an object to track.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



public class GenerateName : MonoBehaviour
{
    public List<string> names;

    public string[] lines;
    // Start is called before the first frame update
    void Start()
    {
        nameText = GetComponent<Text>();

        TextAsset txtAsset = Resources.Load <TextAsset>("OurListOfNames");
       
        
     
       
        // Splits on the newline character. A trailing newline leaves an empty last entry, which
        // can also be drawn.
        lines = txtAsset.text.Split("\n"[0]);
        
        
        TheNameTodisplay = lines[Random.Range(0, lines.Length)];
    }

    private string TheNameTodisplay;
    private Text nameText;
    // Update is called once per frame
    void Update()
    {
        if (GetComponent<TrackGameObject>().TrackObject != null)
        {
            nameText.text = TheNameTodisplay;
        }
        else
        {
            nameText.text = string.Empty;
        }
    }
}
