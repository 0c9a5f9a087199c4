/*
 * Controls the player. A tap starts a random jump, and JumpEnd or FlipEnd finish it. A jump counts
 * only if a trigger whose name contains "jumping" was entered during it. Each counted jump raises
 * GameManager's count and lowers GameUI's countdown, and reaching the target calls LoadNextLevel.
 * Entering a "Clocks" trigger starts a flip, and while Flip is set the hand's collision is
 * ignored; any other collision with the hand ends the run.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    bool Flip;
    bool Jump;
    bool Dead;
    public AudioSource clip;
    int jumps;
    bool next;
    GameObject clockHand;
    bool jumpStarted;

    private float slowDownFactor = 0.02f;
    private float slowDownLength = 5f;

    Color[] color = {Color.white,Color.blue,Color.green,Color.red,Color.yellow};
    void Start()
    {
        jumps = FindObjectOfType<GameUI>().CurrentJumpToTake;
    }

    // Update is called once per frame
    void Update()
    {

       

        if (Input.GetMouseButtonDown(0) && !Jump && !Dead)
        {
            Jump = true;
            // Random.Range with ints excludes the upper bound, so the Jump parameter is 1 to 4;
            // JumpEnd sets it back to 0.
            GetComponent<Animator>().SetInteger("Jump", Random.Range(1, 5));
            clip.Play();
           

        }
        // The target is re-read every frame so it follows the new value GameUI sets in NextLevel.
        jumps = FindObjectOfType<GameUI>().CurrentJumpToTake;
    }

    public void ChangeColor()
    {
        GameObject[] platforms = GameObject.FindGameObjectsWithTag("Model");
        foreach (GameObject obj in platforms )
        {
            GameObject ring = obj.transform.Find("Ring01").gameObject;
            // One index per platform keeps its ring and base the same colour, and 0–4 covers all
            // five colours.
            int colorIndex = Random.Range(0, 5);
            ring.GetComponent<MeshRenderer>().material.color = color[colorIndex];
            GameObject part = obj.transform.Find("Base").gameObject;
            part.GetComponent<MeshRenderer>().material.color = color[colorIndex];

        }
    }

    public void JumpEnd()
    {
        if (!Dead)
        {
            // Child 2 holds the CircleCol pulse, which plays on every landing while the player is
            // alive.
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.GetComponent<CircleCol>().Fade();

        }

        Jump = false;
        GetComponent<Animator>().SetInteger("Jump", 0);
        // The saved "Jumps" total counts every landing, counted or not, and is the number GameUI
        // displays.
        PlayerPrefs.SetInt("Jumps", PlayerPrefs.GetInt("Jumps")+1);
        if (jumpStarted)
        {
            jumpStarted = false;
            GameManager._gameManager.currnetHumpcoint+=1;
            FindObjectOfType<GameUI>().currentJumptemp -= 1;
            Instantiate(GameManager._gameManager.AfterjumpEffect);
            ChangeColor();
            AudioManager._instance.PlaySound("Jump");
        }
        // With >=, going past the target still completes the level. NextLevel resets the count to
        // 0, so this fires once per level.
        if (GameManager._gameManager.currnetHumpcoint >= jumps)
        {
            Invoke(nameof(LoadNextLevel), 0);
        }
    }

    public void FlipEnd()
    {
        if (!Dead)
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.GetComponent<CircleCol>().Fade();

        }
        // Clearing Flip makes the clock hand deadly again for the next jump.
        Flip = false;
        Jump = false;
        GetComponent<Animator>().SetInteger("Jump", 0);
        PlayerPrefs.SetInt("Jumps", PlayerPrefs.GetInt("Jumps") + 1);
        if (jumpStarted)
        {
            jumpStarted = false;
            GameManager._gameManager.currnetHumpcoint += 1;
            FindObjectOfType<GameUI>().currentJumptemp -= 1;
            Instantiate(GameManager._gameManager.AfterjumpEffect);
            ChangeColor();
            AudioManager._instance.PlaySound("Jump");
        }
        if (GameManager._gameManager.currnetHumpcoint >= jumps)
        {
            Invoke(nameof(LoadNextLevel), 0);
        }
    }
    void LoadNextLevel()
    {
        AudioManager._instance.PlaySound("Next");
        // GameUI swaps the platform and sets the new target while the player hops up to y = 5 and
        // back down over 0.3 s.
        FindObjectOfType<GameUI>().NextLevel();
        StartCoroutine(GoToNextLevel());
        GetComponent<Animator>().SetTrigger("next");
    }


    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Clocks" && !Dead)
        {
      
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).gameObject.GetComponent<CircleCol>().Fade();
            clockHand = col.gameObject;
            // The hand's tween is paused and its z angle is pinned to 1; after 0.2 s, ClockAct
            // sets the angle to 0 and resumes the tween.
            clockHand.transform.DOPause();
            clockHand.transform.eulerAngles = new Vector3(clockHand.transform.eulerAngles.x, clockHand.transform.eulerAngles.y, 1f);
            Invoke(nameof(ClockAct), 0.2f);
            GetComponent<Animator>().SetTrigger("Flip");
            Flip = true;
        }

        if (col.name.Contains("jumping"))
        {
            jumpStarted = true;
        }
    }

    void ClockAct()
    {
        clockHand.transform.eulerAngles = new Vector3(clockHand.transform.eulerAngles.x, clockHand.transform.eulerAngles.y, 0f);
        clockHand.transform.DOPlay();
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.tag == "Clocks" && !Flip && !Dead)
        {
            Dead = true;
            // Child 3 is detached and dropped to y = 0 so it stays in the scene, while children
            // 0–2 are hidden.
            transform.GetChild(3).gameObject.SetActive(true);
            transform.GetChild(3).position = new Vector3(transform.GetChild(3).position.x, 0, transform.GetChild(3).position.z);
            transform.GetChild(3).parent =null ;
            transform.GetChild(1).gameObject.SetActive(false);
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(2).gameObject.SetActive(false);
            
            AudioManager._instance.PlaySound("Fail");
            FindObjectOfType<GameUI>().gameover();
            AudioManager._instance.StopSound("BG");
        }

       
    }

    IEnumerator GoToNextLevel()    
    {
        transform.DOMoveY(5, 0.15f);
        yield return new WaitForSeconds(0.15f);
        transform.DOMoveY(0, 0.15f);

    }
}
