/*
 * Handles contact between two crowds: when a leader's trigger meets another crowd's leader and its
 * own crowd is strictly larger, it takes over the loser's bots or ends the round. Crowd size is
 * the ControlScript NextSlot on each collider's parent, and bots belong to the crowd whose leader
 * shares their main texture. Absorbing an AI recolours and retargets its bots and then destroys
 * the AI. Catching the Player frees its bots, shows the end UI and raises the static flags that
 * Winner and TimeBehaviour read.
 */
using UnityEngine;
using DG.Tweening;
public class KillEvent : MonoBehaviour {

    public GameObject particleExplosion;

    /// <summary>
    /// Set when the Player is eliminated; Winner.Update reads it to run the game-over path and then
    /// clears it.
    /// </summary>
    public static bool isend = false;
    public GameObject text;
    public GameObject button;
    void OnTriggerEnter(Collider Col)
    {
        // TimeBehaviour starts the round at 120 and counts down, so contacts in the first ten
        // seconds, from 120 down to 110, are ignored.
        if (TimeBehaviour.timer < 110)
        {
            if (Col.gameObject.transform.parent != null)
            {
                if (Col.gameObject.transform.parent.gameObject.tag == "AI")
                {
                    // The test is strictly greater, so two crowds of equal NextSlot touch with no
                    // effect, and the smaller side's own KillEvent fails this same test.
                    if (gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot > Col.gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot)
                    {

                        GameObject[] MiniBots = GameObject.FindGameObjectsWithTag("MiniBot");
                        foreach (GameObject minibot in MiniBots)
                        {
                            // Texture objects are compared by reference, so a bot counts as the
                            // loser's exactly when it uses that leader's texture object.
                            if (minibot.gameObject.GetComponent<Renderer>().material.mainTexture == Col.gameObject.transform.parent.gameObject.GetComponent<Renderer>().material.mainTexture)
                            {
                                minibot.gameObject.GetComponent<Renderer>().material.mainTexture = gameObject.transform.parent.gameObject.GetComponent<Renderer>().material.mainTexture;
                                minibot.gameObject.GetComponent<FollowTheCollidedPlayer>().target = gameObject.transform.parent.gameObject;
                                // The offset is read at the winner's current NextSlot before the
                                // increment, so PlayerOffsetList needs more entries than the
                                // winner will ever hold.
                                minibot.gameObject.GetComponent<FollowTheCollidedPlayer>().CurrentOffset = gameObject.transform.parent.GetComponent<ControlScript>().PlayerOffsetList[gameObject.transform.parent.GetComponent<ControlScript>().NextSlot];
                                gameObject.transform.parent.GetComponent<ControlScript>().NextSlot++;
                                if (gameObject.transform.parent.tag == "Player")
                                {
                                    // Growth milestones come at 40, 80, 120, 160 and 200 bots, and
                                    // NextSlot rises by one per bot, so each one is matched once
                                    // as it is passed. Each milestone multiplies the camera
                                    // offsets by 1.15, so Y goes from 18 to 20.7 to 23.805 and Z
                                    // goes from -25 to -28.75 to about -33.06.
                                    if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 40)
                                    {
                                        // The target is 1.2 times the scale at the moment of the
                                        // call, so a tween still running from the previous
                                        // milestone gives a smaller base.
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset = LCameraFollow.newyoffset * 1.15f;
                                        LCameraFollow.newzoffset = LCameraFollow.newzoffset * 1.15f;
                                        Camera.main.GetComponent<LCameraFollow>().DoSize();
                                    }

                                    else if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 80)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset = LCameraFollow.newyoffset * 1.15f;
                                        LCameraFollow.newzoffset = LCameraFollow.newzoffset * 1.15f;
                                        Camera.main.GetComponent<LCameraFollow>().DoSize();
                                    }
                                    else if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 120)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset = LCameraFollow.newyoffset * 1.15f;
                                        LCameraFollow.newzoffset = LCameraFollow.newzoffset * 1.15f;
                                        Camera.main.GetComponent<LCameraFollow>().DoSize();
                                    }

                                    if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 160)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset = LCameraFollow.newyoffset * 1.15f;
                                        LCameraFollow.newzoffset = LCameraFollow.newzoffset * 1.15f;
                                        Camera.main.GetComponent<LCameraFollow>().DoSize();
                                    }

                                    if (gameObject.transform.parent.GetComponent<ControlScript>().NextSlot == 200)
                                    {
                                        gameObject.transform.DOScale(gameObject.transform.localScale * 1.2f, 0.6f);
                                        LCameraFollow.newyoffset = LCameraFollow.newyoffset * 1.15f;
                                        LCameraFollow.newzoffset = LCameraFollow.newzoffset * 1.15f;
                                        Camera.main.GetComponent<LCameraFollow>().DoSize();
                                    }


                                }
                            }
                        }

                        // Counts one elimination per AI removed, however many bots moved.
                        EliminationTextBehaviour.elimination += 1;
                        Instantiate(particleExplosion, Col.gameObject.transform.position, transform.rotation);
                        // Destroy takes effect at the end of the frame, so zeroing NextSlot first
                        // stops this AI from winning any other contact handled in the same frame.
                        Col.gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot = 0;
                        Destroy(Col.gameObject.transform.parent.gameObject);
                    }

                }
                else if (Col.gameObject.transform.parent.gameObject.tag == "Player")
                {
                    if (gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot > Col.gameObject.transform.parent.gameObject.GetComponent<ControlScript>().NextSlot)
                    {
                        GameObject[] MiniBots = GameObject.FindGameObjectsWithTag("MiniBot");
                        foreach (GameObject minibot in MiniBots)
                        {
                            if (minibot.gameObject.GetComponent<Renderer>().material.mainTexture == Col.gameObject.transform.parent.gameObject.GetComponent<Renderer>().material.mainTexture)
                            {
                                // The Player's bots stop following, and the line below enables the
                                // BoxCollider of every bot, not only these.
                                minibot.gameObject.GetComponent<FollowTheCollidedPlayer>().follow = false;
                            }

                            minibot.gameObject.GetComponent<BoxCollider>().enabled = true;
                        }

                        FSGlobal.gamestart = false;
                        // The Player object is deactivated rather than destroyed.
                        Col.gameObject.transform.parent.gameObject.SetActive(false);
                        Instantiate(particleExplosion, Col.gameObject.transform.position, transform.rotation);
                        text.SetActive(true);
                        button.SetActive(true);
                        // Winner.Update picks up isend on its next frame, and TimeBehaviour.Update
                        // stops once isgameover is true.
                        isend = true;
                        Winner.isgameover = true;
                    }
                }
            }
        }
    }
}
