/*
 * Keeps the scene-wide GameManager instance and swaps platforms between levels. NextPlatform
 * slides the old platform to x = -10 while a new copy of Platform slides from x = 10 to 0. Set
 * runs 0.4 s later, after both 0.3 s tweens, to adopt the new platform and enable its
 * RotationScript. The old platform is destroyed one second after that.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager _gameManager;
    public int CurrentLevel;
    public int currnetHumpcoint;

    public bool GameStarted;
    public bool NextLevel;
    public GameObject AfterjumpEffect;
    public GameObject Platform;
    public Transform CurrentPlatform;
    public Transform PreviousPlatform;
    private Transform newPlatform;
    private GameObject oldPlatform;

    private void Awake()
    {
        DOTween.Init();
        _gameManager = this;
    }

    private void OnEnable()
    {
        
    }

    public void NextPlatform()
    {
        PreviousPlatform.transform.DOMoveX(-10, 0.3f);
        // oldPlatform and newPlatform carry the old and new platforms from here to Set, so calls
        // need to be at least 0.4 s apart.
        oldPlatform = PreviousPlatform.gameObject;
        newPlatform = Instantiate(Platform, new Vector3(10, 0, 0), Quaternion.identity).transform;
        newPlatform.gameObject.SetActive(true);
        newPlatform.DOMoveX(0, 0.3f);
        Invoke(nameof(Set), 0.4f);
    }
    void Set()
    {
        PreviousPlatform = newPlatform;
        PreviousPlatform.gameObject.GetComponent<RotationScript>().enabled = true;
        StartCoroutine(DestroyLater(oldPlatform));
    }
    IEnumerator DestroyLater(GameObject platform)
    {
        yield return new WaitForSeconds(1f);
        Object.Destroy(platform);
    }
}
