/*
 * Shows the selected skin of one tool type in a small UI image. Start loads that tool's sprite
 * atlas from Resources and sets the sprite. While the component is enabled, it re-runs
 * ChangeSprite whenever AnimationController raises ChangeMiniTool.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 
/// Mini工具 · 更新器
/// 
/// </summary>
public class UpdateMiniTool : MonoBehaviour
{
    public static UpdateMiniTool Instance { get; set; }

    // --------------类型工具----------------
    public enum ToolType
    {
        Axe,
        Hummer,
        Pick
    }

    /// <summary> 工具UI Mini </summary>
    public Image ToolImage;

    /// <summary> 使用的图片 </summary>
    private Sprite[] _sprite;

    /// <summary> 使用的工具类型 </summary>
    public ToolType CurrentToolType;

    void Awake()
    {
        Instance = this;
    }

    // 变化的订阅
    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled or destroyed component is no
        // longer called.
        AnimationController.ChangeMiniTool += ChangeSprite;
    }

    // 变化的取消订阅
    void OnDisable()
    {
        AnimationController.ChangeMiniTool -= ChangeSprite;
    }

    void Start()
    {
        switch (CurrentToolType)
        {
            case ToolType.Axe:
                _sprite = Resources.LoadAll<Sprite>("Tools/0/Atlas");
                break;

            case ToolType.Hummer:
                _sprite = Resources.LoadAll<Sprite>("Tools/1/Atlas");
                break;

            case ToolType.Pick:
                _sprite = Resources.LoadAll<Sprite>("Tools/2/Atlas");
                break;
        }
        // 改变Sprite
        ChangeSprite();
    }

    /// <summary>
    /// 
    /// 改变Sprite
    /// 
    /// </summary>
    public void ChangeSprite()
    {
        switch (CurrentToolType)
        {
            case ToolType.Axe:
                // The saved value is the list index written by BuyButton.Using and is used
                // directly as the atlas index; an unset key gives 0, the first sprite.
                ToolImage.sprite = _sprite[PlayerPrefs.GetInt("Axes")];
                break;

            case ToolType.Hummer:
                ToolImage.sprite = _sprite[PlayerPrefs.GetInt("Hammers")];
                break;

            case ToolType.Pick:
                ToolImage.sprite = _sprite[PlayerPrefs.GetInt("Picks")];
                break;
        }
    }
}
