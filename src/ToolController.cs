using UnityEngine;
using BLINDED_AM_ME;

public class ToolController : MonoBehaviour
{
    //The type of scene, either the chopping scene, the nailing scene or the picking scene. 
    public enum SceneType
    {
        Chop,
        Nail,
        Pick
    }

    public Material[] CutMaterial;
    public Animator PerfectAnim;
    public bool EnablePerfectEffect;

    //The index of the cutted object material
    private int _materialIndex;

    //The instance of the object controller
    private ItemController _itemController;

    //The current scene type
    public SceneType CurrentSceneType;

    /// <summary>
    /// Check the collision of the object
    /// </summary>
    public void CheckObjectCollision()
    {
        RaycastHit hit;
        //If it hit
        if (Physics.Raycast(transform.position, transform.forward, out hit))
        {
            switch (CurrentSceneType)
            {
                case SceneType.Chop:
                    Chop(hit);
                    break;
                case SceneType.Nail:
                    Nail(hit);
                    break;
                case SceneType.Pick:
                    Pick(hit);
                    break;
            }
        }
        else
        {
            BlowOnTheConveyor();
        }
    }

    /// <summary>
    /// Choping regulation
    /// </summary>
    /// <param name="currentHit"></param>
    private void Chop(RaycastHit currentHit)
    {
        //Fetch the object we hit
        GameObject collideObj = currentHit.collider.gameObject;
        //Disable the collider of the object we hit
        collideObj.GetComponent<Collider>().enabled = false;
        //Fetch the ItemController of the object we hit
        _itemController = collideObj.GetComponent<ItemController>();

        switch (_itemController.CurrentItemType)
        {
            case ItemController.ItemType.Item:
                //Sound effect
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.StumpSound);
                //Set the material index
                _materialIndex = 0;
                //Add score
                ScoreController.Instance.AddScore(1);
                //Play the chop task particle system
                BuildingGameManager.Instance.ToolFX.Play();
                break;

            case ItemController.ItemType.Star:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
                _materialIndex = 1;
                ScoreController.Instance.AddScore(5);
                StarController.Instance.AddStar(5);
                BuildingGameManager.Instance.StarFX.Play();
                break;

            case ItemController.ItemType.Heart:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
                _materialIndex = 2;
                BuildingGameManager.Instance.HeartFX.Play();
                BuildingGameManager.Instance.TakeHeart(true);
                break;

            case ItemController.ItemType.Bomb:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.ExplosionSound);
                Destroy(_itemController.gameObject);
                BuildingGameManager.Instance.BombFX.Play();
                BuildingGameManager.Instance.GameOver();
                BuildingGameManager.Instance.CrackObjects[1].SetActive(true);
                break;
        }

        if (_itemController.CurrentItemType != ItemController.ItemType.Bomb)
        {
            //Slice the object
            GameObject[] pieces = MeshCut.Cut(collideObj, transform.position, transform.right, CutMaterial[_materialIndex]);

            pieces[1].AddComponent<Rigidbody>();
            pieces[0].AddComponent<BoxCollider>();
            pieces[1].AddComponent<BoxCollider>();
            pieces[1].GetComponent<Rigidbody>().mass = 3;
            pieces[0].layer = 8;
            pieces[1].layer = 8;

            //Play the perfect alpha animation
            if (pieces[1].GetComponent<MeshRenderer>().bounds.size.z >= 0.4f)
            {
                if (pieces[1].GetComponent<MeshRenderer>().bounds.size.z <= 0.6f
                    && _itemController.CurrentItemType == ItemController.ItemType.Item
                    && EnablePerfectEffect)
                {
                    BlowOnTheCenter();
                }
            }
            //Destroy the cutted obejct's pieces
            Destroy(pieces[0], 2);
            Destroy(pieces[1], 2);
        }
    }

    /// <summary>
    /// Nailing regulation
    /// </summary>
    /// <param name="currentHit"></param>
    private void Nail(RaycastHit currentHit)
    {
        //Fetch the object we hit
        GameObject collideObj = currentHit.collider.gameObject;
        //Disable its collider
        collideObj.GetComponent<Collider>().enabled = false;
        //Set its kinematic to true
        collideObj.GetComponent<Rigidbody>().isKinematic = true;
        //Fetch the ItemController
        _itemController = collideObj.GetComponent<ItemController>();

        switch (_itemController.CurrentItemType)
        {
            case ItemController.ItemType.Item:
                //Play sound
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.NailSound);
                //Set its position
                collideObj.transform.position = new Vector3(collideObj.transform.position.x, 1, collideObj.transform.position.z);
                //Add the score and play the nailing particle
                ScoreController.Instance.AddScore(1);
                BuildingGameManager.Instance.ToolFX.Play();
                break;

            case ItemController.ItemType.Star:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
                _itemController.Crush();

                ScoreController.Instance.AddScore(5);
                StarController.Instance.AddStar(5);
                BuildingGameManager.Instance.StarFX.Play();
                break;

            case ItemController.ItemType.Heart:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
                _itemController.Crush();
                BuildingGameManager.Instance.HeartFX.Play();
                BuildingGameManager.Instance.TakeHeart(true);
                break;

            case ItemController.ItemType.Bomb:
                //Play sound
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.ExplosionSound);

                //Destroy the bomb
                Destroy(_itemController.gameObject);
                //Play the bomb particle
                BuildingGameManager.Instance.BombFX.Play();
                //Game over
                BuildingGameManager.Instance.GameOver();
                BuildingGameManager.Instance.CrackObjects[1].SetActive(true);
                break;
        }

    }

    /// <summary>
    /// Picking regulation
    /// </summary>
    /// <param name="currentHit"></param>
    private void Pick(RaycastHit currentHit)
    {
        //Fetch the object we hit
        GameObject collideObj = currentHit.collider.gameObject;
        //Disable its collider
        collideObj.GetComponent<Collider>().enabled = false;
        //Set its kinematic to true
        collideObj.GetComponent<Rigidbody>().isKinematic = true;
        //Fetch the item controller
        _itemController = collideObj.GetComponent<ItemController>();

        switch (_itemController.CurrentItemType)
        {
            case ItemController.ItemType.Item:
                //Sound Effect
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.RockSound);
                //Crush it
                _itemController.Crush();
                //Add the score
                ScoreController.Instance.AddScore(1);
                //Play the picking particle
                BuildingGameManager.Instance.ToolFX.Play();
                break;

            case ItemController.ItemType.Star:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
                _itemController.Crush();

                ScoreController.Instance.AddScore(5);
                StarController.Instance.AddStar(5);
                BuildingGameManager.Instance.StarFX.Play();
                break;

            case ItemController.ItemType.Heart:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
                _itemController.Crush();

                BuildingGameManager.Instance.HeartFX.Play();
                BuildingGameManager.Instance.TakeHeart(true);
                break;

            case ItemController.ItemType.Bomb:
                //Play sound
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.ExplosionSound);

                //Destroy the bomb
                Destroy(_itemController.gameObject);
                //Play the bomb particle
                BuildingGameManager.Instance.BombFX.Play();

                //Game over
                BuildingGameManager.Instance.GameOver();
                BuildingGameManager.Instance.CrackObjects[1].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Miss the object, blow on the conveyor
    /// </summary>
    private void BlowOnTheConveyor()
    {
        switch (CurrentSceneType)
        {
            case SceneType.Chop:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.AxeMissSound);
                break;
            case SceneType.Nail:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.AxeMissSound);
                break;
            case SceneType.Pick:
                AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.PickerMissSound);
                break;
        }
        BuildingGameManager.Instance.CrackObjects[0].SetActive(true);
        BuildingGameManager.Instance.GameOver();
    }

    /// <summary>
    /// Hit the center of the object
    /// </summary>
    private void BlowOnTheCenter()
    {
        AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.BonusSound);
        ScoreController.Instance.AddScore(1);
        StarController.Instance.AddStar(1);
        PerfectAnim.SetTrigger("IsPerfect");
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * 5);
        Gizmos.DrawLine(transform.position + transform.up * 0.5f, transform.position + transform.up * 0.5f + transform.forward * 5);
        Gizmos.DrawLine(transform.position - transform.up * 0.5f, transform.position - transform.up * 0.5f + transform.forward * 5);
        Gizmos.DrawLine(transform.position, transform.position + transform.up * 0.5f);
        Gizmos.DrawLine(transform.position, transform.position - transform.up * 0.5f);
    }
}
