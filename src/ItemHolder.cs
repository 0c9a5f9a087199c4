/*
 * Holds an item Id and a buy-button reference for other components.
 */
using UnityEngine;

public class ItemHolder : MonoBehaviour
{
    /// <summary>
    /// 当进如游戏界面，会看到这个Id
    /// </summary>
    public int Id;
    public GameObject BuyButton;
}
