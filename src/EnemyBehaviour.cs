/*
 * Drives a NavMesh opponent that wanders at random, chases a "Target" or "Player" that enters its
 * trigger, and on collision picks that body up, carries it and throws it. A pick-up turns off the
 * victim's navigation, physics and collider and parents it to this object. Coroutines then step
 * the Animator's "CurrentStat" integer through the carry and throw states and release the body
 * with forces. Each frame Update also checks for a fall below y = -4: it records podium data in
 * PlayerPrefs, raises the shared kill count, grows whoever threw this object and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class EnemyBehaviour : MonoBehaviour
 {
    /// <summary>
    /// Set in Start to a random 30–70. It is used as both the sphere size and the NavMesh sampling
    /// distance in RandomWanderPoint.
    /// </summary>
    public float wanderRadius;
    private Vector3 wanderPoint;
    public float wanderSpeed = 4f;
    public NavMeshAgent agent;
    /// <summary>
    /// Set when another enemy grabs this one, or after hold's delay. Only while it is true does an
    /// "Arena" collision restore the agent and walking.
    /// </summary>
    public bool isjump;
    /// <summary>
    /// Gates all navigation in Update. A carrier clears it on the body it grabs.
    /// </summary>
    public bool Walk = true;
    public Animator MyAnim;
    /// <summary>
    /// True from the grab until one second after the throw. It blocks new grabs on both sides and
    /// suppresses the locomotion animations in Update.
    /// </summary>
    public bool HaveSomethingInTheHand;
    public bool IsInHand;
    /// <summary>
    /// Int Random.Range excludes its upper bound, so this is 1, 2 or 3, mapped to walk states 2, 3
    /// and 4.
    /// </summary>
    private int randomWalking;
    
    /// <summary>
    /// Set to the carrier when an enemy picks this one up, and credited in Update if this object
    /// later falls out.
    /// </summary>
    public GameObject WhoShootedMe;
    public GameObject CollectedGameObject;
    
    // Start is called before the first frame update
    private void Start()
    {
        // Every animation state goes through this child Animator, so it is looked up before any
        // coroutine or Update can use MyAnim.
        MyAnim = transform.Find("Chr_v001").GetComponent<Animator>();
        StartCoroutine("RandomWalkingType");
        wanderRadius = Random.Range(30f, 70f);
        agent = GetComponent<NavMeshAgent>();
        // Runs after wanderRadius and agent are set, because RandomWanderPoint reads wanderRadius.
        wanderPoint = RandomWanderPoint();
    }


    public void PickedUpAnimationTrigger()
    {
         StartCoroutine("PickedUpAnim");
    }

    /// <summary>
    /// Runs on the carried body: state 8 for one real-time second, then state 9.
    /// </summary>
    IEnumerator PickedUpAnim() {
      
        MyAnim.SetInteger("CurrentStat",8);
        yield return new WaitForSecondsRealtime(1);
        MyAnim.SetInteger("CurrentStat",9);
                
    }
    /// <summary>
    /// The carrier's sequence: state 6 after one second, a 3–6 second hold, then the throw. DOKill
    /// stops the lift tweens so they cannot keep moving the body during the throw.
    /// </summary>
    IEnumerator PickToWalkPick()
    {
        yield return new WaitForSecondsRealtime(1);
        MyAnim.SetInteger("CurrentStat",6);
        
        yield return new WaitForSecondsRealtime(Random.Range(3f, 6f));
        CollectedGameObject.transform.DOKill();
        
        MyAnim.SetInteger("CurrentStat",7);
        StartCoroutine("FromThrowTowalk");
    }
    
    /// <summary>
    /// Makes the body dynamic again, pushes it forward with 250 and up with 350, and unparents it.
    /// The collider stays off for 0.2 s while the body leaves the carrier. The carrier cannot grab
    /// again until a further second has passed.
    /// </summary>
    IEnumerator FromThrowTowalk()
    {
        CollectedGameObject.GetComponent<Rigidbody>().isKinematic = false;
        CollectedGameObject.GetComponent<Rigidbody>().AddForce(transform.forward*250);
       
        CollectedGameObject.GetComponent<Rigidbody>().AddForce(0,350,0);
        CollectedGameObject.transform.parent = null;
        yield return new WaitForSecondsRealtime(.2f);
        CollectedGameObject.GetComponent<BoxCollider>().enabled = true;
        
        
        yield return new WaitForSecondsRealtime(1);
        HaveSomethingInTheHand = false;
    }
    
    /// <summary>
    /// Re-rolls the walk style every 3–6 real seconds by starting a fresh copy of itself.
    /// </summary>
    IEnumerator RandomWalkingType()
    {
        randomWalking = Random.Range(1, 4);
        yield return new WaitForSecondsRealtime(Random.Range(3f, 6f));
        StartCoroutine("RandomWalkingType");
    }
    
    void OnCollisionEnter(Collision col)
    {
        // Landing on the arena ends a carried or thrown state only when isjump is set.
        if (col.gameObject.tag == "Arena")
        {
            
        if (isjump == true)
            {
                agent.enabled = true;
                isjump = false;
                Walk = true;
                IsInHand = false;
            }
        }
        if (col.gameObject.tag == ("Target") )
        {
            // A grab needs both sides empty-handed, so neither a carrier nor a carried body can
            // grab again.
            if (col.gameObject.GetComponent<EnemyBehaviour>().HaveSomethingInTheHand == false && HaveSomethingInTheHand == false)
            {
                col.gameObject.GetComponent<EnemyBehaviour>().Walk = false;
                col.gameObject.GetComponent<EnemyBehaviour>().isjump = true;
                col.gameObject.GetComponent<NavMeshAgent>().enabled = false;
                col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                CollectedGameObject = col.gameObject;
                // Parenting makes the local tween targets below relative to the carrier.
                col.gameObject.transform.parent = gameObject.transform;
                
                col.gameObject.GetComponent<EnemyBehaviour>().WhoShootedMe = gameObject;
                HaveSomethingInTheHand = true;
                
                
                
                MyAnim.SetInteger("CurrentStat",5);
                
                col.gameObject.GetComponent<EnemyBehaviour>().IsInHand = true;
                
                col.gameObject.GetComponent<EnemyBehaviour>().PickedUpAnimationTrigger();
                    StartCoroutine("PickToWalkPick");


                // Lifts the body to local (0.015, 2.2, 0) over 0.8 s and turns it 180° over 0.5 s.
                col.gameObject.transform.DOLocalMove(new Vector3(0.015f,2.2f,0), 0.8f);
                    col.gameObject.transform.DOLocalRotate(new Vector3(0,180,0), 0.5f);
                
                
                    
                
            }
            
        }
        else if(col.gameObject.tag == ("Player"))
        {
            // Mirrors the enemy branch through PlayerMovement. It sets no isjump or WhoShootedMe
            // and does not touch a NavMeshAgent.
            if (col.gameObject.GetComponent<PlayerMovement>().HaveSomethingInTheHand == false && HaveSomethingInTheHand == false)
            {
                col.gameObject.GetComponent<PlayerMovement>().Walk = false;
                col.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                col.gameObject.GetComponent<BoxCollider>().enabled = false;
                col.gameObject.transform.parent = gameObject.transform;
                HaveSomethingInTheHand = true;
                
                CollectedGameObject = col.gameObject;
                MyAnim.SetInteger("CurrentStat",5);
                col.gameObject.GetComponent<PlayerMovement>().PickedUpAnimationTrigger();
                    StartCoroutine("PickToWalkPick");
                    
                col.gameObject.transform.DOLocalMove(new Vector3(0.015f,2.2f,0), 0.8f);
                col.gameObject.transform.DOLocalRotate(new Vector3(0,180,0), 0.5f);
            }
        }
    }
    
    
    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "Target" || Col.gameObject.tag == "Player")
        {
            // The last qualifying object to enter the trigger becomes the chase target.
            followThisGameObject = Col.gameObject;
            OnAware();
            
        }
    }
    
    
    public bool isAware;

    /// <summary>
    /// After 4–8 real seconds this ends the chase. Each OnAware call starts its own timer, so an
    /// earlier timer can end awareness before the newest one.
    /// </summary>
    IEnumerator StopAwaring()
    {
        yield return new WaitForSecondsRealtime(Random.Range(4f, 8f));
            isAware = false;
    }
    
    public void OnAware()
    {
        StartCoroutine("StopAwaring");
        isAware = true;
    }
 
   
    
   
    
    

    public void hold()
    {
        StartCoroutine("holdfor");
        
    }

    /// <summary>
    /// Arms isjump after 0.2 real seconds, so the next "Arena" collision restores walking.
    /// </summary>
    IEnumerator holdfor()
    {
        yield return new WaitForSecondsRealtime(.2f);
        isjump = true;
    }

    public GameObject followThisGameObject;
    // Update is called once per frame
    public void Update()
    {
        if (Walk == true)
        {
            if (isAware == true)
            {
                // A deactivated target, such as one that fell out, drops awareness, and the enemy
                // wanders from the next frame.
                if (followThisGameObject.activeInHierarchy)
                {
                    agent.SetDestination(followThisGameObject.transform.position);
                }
                else
                {
                    isAware = false;
                }
            }
            else
            {
                Wander();
                agent.speed = wanderSpeed;
                // A nearly stopped agent (below 0.5) gets a new point, so an unreachable
                // destination does not leave it standing.
                if(agent.velocity.magnitude<.5f)
                    wanderPoint = RandomWanderPoint();
            }
        }

        if (transform.position.y < -4)
        {
            // KillsNumber counts eliminations so far, before this one. With PlayersAmount 5, a
            // value of 3 makes this the fourth out, which is third place, and 4 makes it second
            // place.
            if (Global_SuperDog.KillsNumber == WCameraFollow.PlayersAmount - 2)
            {
                PlayerPrefs.SetString("thirdplace",transform.Find("NameHandler").GetComponent<GetThisName>().ThisName);
                Debug.Log(PlayerPrefs.GetString("thirdplace"));
                PlayerPrefs.SetString("ThirdPlaceAvatar",transform.Find("Chr_v001").gameObject.GetComponent<Animator>().avatar.name);
                Debug.Log(PlayerPrefs.GetString("ThirdPlaceAvatar"));
            }
            else if (Global_SuperDog.KillsNumber == WCameraFollow.PlayersAmount - 1)
            {
                PlayerPrefs.SetString("secondplace",transform.Find("NameHandler").GetComponent<GetThisName>().ThisName);
                Debug.Log(PlayerPrefs.GetString("secondplace"));
                PlayerPrefs.SetString("SecondPlaceAvatar",transform.Find("Chr_v001").gameObject.GetComponent<Animator>().avatar.name);
            }
            Global_SuperDog.KillsNumber++;

            // An enemy thrower grows. A player thrower grows and raises the stored "OurLevel" by
            // one.
            if (WhoShootedMe != null && WhoShootedMe.tag == "Target")
            {
                WhoShootedMe.GetComponent<EnemyBehaviour>().Scale();
            }
            else if (WhoShootedMe != null)
            {
                WhoShootedMe.GetComponent<PlayerMovement>().Scale();
                PlayerPrefs.SetInt("OurLevel",PlayerPrefs.GetInt("OurLevel") + 1);
                
            }
            
           // Deactivation also makes chasers see activeInHierarchy as false and stop following.
           gameObject.SetActive(false);
        }

        // Locomotion states play only when this object is neither carrying nor carried. A speed of
        // exactly 0.2 matches neither branch and leaves the state unchanged.
        if (HaveSomethingInTheHand == false && IsInHand == false)
        {
            
        if (agent.velocity.magnitude < .2)
        {
            MyAnim.SetInteger("CurrentStat", 1);
        }
        
        else if (agent.velocity.magnitude > .2)
        {
            if (randomWalking == 1)
            {
                MyAnim.SetInteger("CurrentStat", 2);
            }
            else if(randomWalking == 2)
            {
                MyAnim.SetInteger("CurrentStat", 3);
            }
            else if (randomWalking == 3)
            {
                MyAnim.SetInteger("CurrentStat", 4);
            }
            
        }
        }
    }

    public void Scale()
    {
       // DOScale with a float sets all axes to one value, so a scale of 1 becomes 1.1, then 1.21.
       transform.DOScale(transform.localScale.x * 1.1f, 0.4f);
    }
    public void Wander()
    {
        // Within 3 units of the point a new one is chosen, and the agent heads there on a later
        // frame.
        if (Vector3.Distance(transform.position, wanderPoint) < 3)
        {
            wanderPoint = RandomWanderPoint();
        }
        else
        {
            agent.SetDestination(wanderPoint);
        }
    }
    

    public Vector3 RandomWanderPoint()
    {
        // Takes a random point inside a sphere of wanderRadius around this object and snaps it to
        // the nearest NavMesh spot within that distance in any area (-1). It keeps this object's
        // own height.
        Vector3 randomPoint = (Random.insideUnitSphere * wanderRadius)+transform.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomPoint, out hit, wanderRadius, -1);
        Vector3 finalpos = new Vector3(hit.position.x, transform.position.y, hit.position.z);
        Debug.Log(hit.position);
        
        return finalpos;
    }
    
    
    
    
    
    
    
    
}
