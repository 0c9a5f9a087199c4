/*
 * Draws one wheel slice from its reward: a radially filled image covering the reward's probability
 * of the circle and rotated back by its cumulative start. Its text and icon are tinted and turned
 * by half the slice's angle.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoulettePart : MonoBehaviour
{
    [SerializeField] private Image Base;
    [SerializeField] private Text message;
    [SerializeField] private Image icon;
    [SerializeField] private Text subText;

    public void Set(RouletteUI.RewardData reward)
    {
        float start = -reward.accumulationProb * 360;
        float end = -(reward.accumulationProb + reward.probability) * 360;
        // For example, accumulation 0.25 and probability 0.25 give start -90, end -180 and halfSlice
        // -45.
        float halfSlice = (end - start) / 2;

        Base.fillAmount = reward.probability;
        Base.transform.localRotation = Quaternion.Euler(0, 0, -reward.accumulationProb * 360);
        Base.color = reward.baseColor;
        icon.sprite = reward.icon;
        message.text = reward.text;
        subText.text = reward.subText;

        message.color = reward.textColor;
        subText.color = reward.textColor;
        icon.color = reward.textColor;

        message.transform.localRotation = Quaternion.Euler(0f, 0f, halfSlice);
        subText.transform.localRotation = Quaternion.Euler(0f, 0f, halfSlice);
        icon.transform.localRotation = Quaternion.Euler(0f, 0f, halfSlice);
    }
}
