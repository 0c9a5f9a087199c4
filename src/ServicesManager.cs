/*
 * Keeps one persistent component that signs the local user in to the social platform at start and
 * opens a Google Play Games leaderboard for a tool. Awake makes the first instance survive scene
 * loads, destroys later copies and points Instance at the survivor.
 */
using System;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// 
/// 服务 · 管理器
/// 
/// </summary>
public class ServicesManager : MonoBehaviour
{
    // ---------------------------【Instance】------------------------------
    public static ServicesManager Instance { get; set; }

    private static Action<bool> authCallback;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            // Destroying duplicates keeps a single copy when a scene containing this object is
            // loaded again.
            DontDestroyOnLoad(gameObject);
        }
        else if (this != Instance)
        {
            Destroy(gameObject);
        }


    }

    void Start()
    {
        // Sign-in is tried once, only when the device reports some network reachability, and is
        // not retried if the network returns later.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // 尝试进行登录
            SignIn();
        }
    }

    private void SignIn()
    {
        // The callback only logs the result; this class does not store whether sign-in succeeded.
        Social.localUser.Authenticate((bool success) =>
        {
            // 已经登录了
            if (success)
            {
                Debug.Log("------------------- Мы подключились к Сервисам от гугл ------------------->");
            }

            // 登录失败
            if (!success)
            {
                Debug.Log(" --- Local User NO Authenticate  (NO success) ---");
            }
        });
    }

    /// <summary>
    /// 
    /// 显示排行榜
    /// 
    /// </summary>
    /// <param name="leaderboardID"></param>
    public void ShowLeaderboard(int leaderboardID)
    {
        string _leaderboardIdScore = string.Empty;

        // Indexes 0, 1 and 2 follow the Axe, Hummer, Pick order; any other index keeps the initial
        // value.
        switch (leaderboardID)
        {
            //Axe
            case 0:
                _leaderboardIdScore = "LEADERBOARD_ID_AXE";
                break;

            //Hummer
            case 1:
                _leaderboardIdScore = "LEADERBOARD_ID_HUMMER";
                break;

            //Pick
            case 2:
                _leaderboardIdScore = "LEADERBOARD_ID_PICK";
                break;
        }
        PlayGamesPlatform.Instance.ShowLeaderboardUI(_leaderboardIdScore);
    }

    /// <summary>
    /// 
    /// 是否有网络连接
    /// 
    /// </summary>
    /// <returns></returns>
    private bool HasConnection()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            return true;
        }
        return false;
    }
}
