/*
 * Controls one belt item for at most 4 seconds: it rides the conveyor it lands on, breaks on
 * Crush, and is destroyed on a continue or at the destroy zone. An uncrushed plain item reaching
 * that zone ends the game.
 */
using UnityEngine;

public class ItemController : MonoBehaviour
{
    public enum ItemType { Item, Bomb, Star, Heart }
    public ItemType CurrentItemType;

    public MeshRenderer MR;
    public Collider Coll;
    public Rigidbody RB;

    public GameObject CrashedObject;

    void Start()
    {
        // A heart spawned while the player already holds one is removed at once.
        if (CurrentItemType == ItemType.Heart && BuildingGameManager.Instance.HaveHeart)
        {
            Destroy(gameObject);
        }
        else
        {
            Destroy(gameObject, 4f);
        }

        if (CurrentItemType == ItemType.Bomb)
        {
            AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BombSound);
        }
    }

    /// <summary>
    /// The item is subscribed only while enabled, so destroyed items are not called on the next
    /// continue.
    /// </summary>
    void OnEnable()
    {
        BuildingGameManager.OnContinue += Destroyer;
    }

    void OnDisable()
    {
        BuildingGameManager.OnContinue -= Destroyer;
    }

    void Destroyer()
    {
        Destroy(gameObject);
    }

    public void Crush()
    {
        // Hides the intact mesh, stops collisions and physics, shows the broken version, then
        // destroys the item after 2.
        Coll.enabled = false;
        RB.isKinematic = true;
        MR.enabled = false;
        CrashedObject.SetActive(true);
        Invoke("Destroyer", 2f);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Conveyor")
        {
            gameObject.transform.parent = collision.transform;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "DestroyZone")
        {
            // Only plain items on the default layer end the game. Bombs, stars and hearts leave
            // without effect.
            if (gameObject.layer == 0 && CurrentItemType == ItemType.Item)
            {
                BuildingGameManager.Instance.GameOver();
            }

            Destroy(gameObject);
        }
    }


}
