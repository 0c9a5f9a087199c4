/*
 * Spawns the podium characters at scene start by comparing names stored in PlayerPrefs with six
 * prefab slots. "OurPlayerAvatar" picks the player's model. "SecondPlaceAvatar" and
 * "ThirdPlaceAvatar" hold the Animator avatar names that EnemyBehaviour records when enemies fall
 * out. A stored name must exactly equal one of the six strings to spawn anything. A slot whose key
 * holds none of them is left empty.
 */
using UnityEngine;

public class PaudiamInstantiation : MonoBehaviour
{
    /// <summary>
    /// Each prefab is chosen by the literal string that matches its field name.
    /// </summary>
    public GameObject                                                                                                            Chr_v001Avatar;
    public GameObject                                                                                                            Chr_v002Avatar;
    public GameObject                                                                                                            Chr_v003Avatar;
    public GameObject                                                                                                            Chr_v004Avatar;
    public GameObject                                                                                                            Chr_v005Avatar;
    public GameObject                                                                                                            Chr_v006Avatar;
    
    // Start is called before the first frame update
    void Start()
    {
        // The player's model spawns at the prefab's own position and rotation.
        if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v001Avatar")
        {
            Instantiate(Chr_v001Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v002Avatar")
        {
            Instantiate(Chr_v002Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v003Avatar")
        {
            Instantiate(Chr_v003Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v004Avatar")
        {
            Instantiate(Chr_v004Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v005Avatar")
        {
            Instantiate(Chr_v005Avatar);
        }
        else if (PlayerPrefs.GetString("OurPlayerAvatar") == "Chr_v006Avatar")
        {
            Instantiate(Chr_v006Avatar);
        }
        
        // The second-place model spawns at (-5.18, -5.87, -2.3), turned 180° about Y.
        if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v001Avatar")
        {
            Instantiate(Chr_v001Avatar, new Vector3(-5.18f,-5.87f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v002Avatar")
        {
            Instantiate(Chr_v002Avatar, new Vector3(-5.18f,-5.87f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v003Avatar")
        {
            Instantiate(Chr_v003Avatar, new Vector3(-5.18f,-5.87f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v004Avatar")
        {
            Instantiate(Chr_v004Avatar, new Vector3(-5.18f,-5.87f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v005Avatar")
        {
            Instantiate(Chr_v005Avatar, new Vector3(-5.18f,-5.87f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("SecondPlaceAvatar") == "Chr_v006Avatar")
        {
            Instantiate(Chr_v006Avatar, new Vector3(-5.18f,-5.87f,-2.3f),Quaternion.Euler(0,180,0));
        }
        
        // The third-place model spawns at (6.32, -8.55, -2.3), lower than second place and with
        // the same rotation.
        if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v001Avatar")
        {
            Instantiate(Chr_v001Avatar, new Vector3(6.32f,-8.55f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v002Avatar")
        {
            Instantiate(Chr_v002Avatar, new Vector3(6.32f,-8.55f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v003Avatar")
        {
            Instantiate(Chr_v003Avatar, new Vector3(6.32f,-8.55f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v004Avatar")
        {
            Instantiate(Chr_v004Avatar, new Vector3(6.32f,-8.55f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v005Avatar")
        {
            Instantiate(Chr_v005Avatar, new Vector3(6.32f,-8.55f,-2.3f),Quaternion.Euler(0,180,0));
        }
        else if (PlayerPrefs.GetString("ThirdPlaceAvatar") == "Chr_v006Avatar")
        {
            Instantiate(Chr_v006Avatar, new Vector3(6.32f,-8.55f,-2.3f),Quaternion.Euler(0,180,0));
        }
    }
}
