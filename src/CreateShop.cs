using UnityEngine;

/// <summary>
/// 
/// 创建商店
/// 
/// </summary>
public class CreateShop : MonoBehaviour
{
    /// <summary>
    /// 
    /// 商店内容
    /// 
    /// </summary>
    public Transform ShopPanent;

    /// <summary>
    /// 
    /// 商店预制件
    /// 
    /// </summary>
    public GameObject[] ShopPrefabs;

    /// <summary>
    /// 
    /// 服务
    /// 
    /// </summary>
    public Service service;

    /// <summary>
    /// 
    /// 创建
    /// 
    /// </summary>
    public void Create()
    {
        //在点击金币按钮生成对应的商店按钮
        Instantiate(ShopPrefabs[ScrollSnapRect.CurrentPage], ShopPanent, false);

        service.CallVideoAppeared();
    }
}
