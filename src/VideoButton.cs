using UnityEngine;
using UnityEngine.UI;


public class VideoButton : MonoBehaviour
{
	public GameObject _ShopVideoBtn;//商店视频奖励方块

	// Use this for initialization
	void Start ()
	{
		if (GlobalValue.VideoAppear == 1)//视频显示
		{
			_ShopVideoBtn.SetActive (true);
		} 
		else
		{
			_ShopVideoBtn.SetActive (false);
		}
	}
}
