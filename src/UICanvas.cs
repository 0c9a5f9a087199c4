/*
 * Sets up the in-level UI. Awake publishes this object as instance and gives every sausage part
 * the sprite at index PlaySelected from Resources/Picture. Start wires the Back and Reset buttons,
 * which it finds by name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UICanvas : MonoBehaviour
{
    public static UICanvas instance;

    public GameObject levelComplete;
    public GameObject inGame;
    public Button backBtn;
    public Button resetBtn;
    private Sprite[] spriteGroup;
    private GameObject player;
    void Awake()
    {
        instance = this;
        player = GameObject.Find("Sausage");
        spriteGroup = Resources.LoadAll <Sprite>("Picture");
        ChangeColor();
    }

    public void ChangeColor() {
        // A missing PlaySelected key gives 0, the first sprite; an index past the loaded sprite
        // count throws.
        int selected = PlayerPrefs.GetInt("PlaySelected");
        foreach (Transform part in player.transform) {
            if(part.name.Contains("part")) {
                part.GetComponent<SpriteRenderer>().sprite = spriteGroup[selected];
            }
        }
    }


    // Use this for initialization
    void Start () {
        backBtn = GameObject.Find("Back").GetComponent<Button>();
        backBtn.onClick.AddListener(OnBack);
        resetBtn = GameObject.Find("Reset").GetComponent<Button>();
        resetBtn.onClick.AddListener(OnReset);
    }

    public void OnBack() {
        SceneManager.LoadScene("RollingHotDogMainScene");
        // The persistent audio object is destroyed here, as it would otherwise carry over into the
        // loaded scene.
        Destroy(XAudioManager.Instance.gameObject);
    }
    public void OnReset() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

}
