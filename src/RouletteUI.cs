/*
 * Runs a prize wheel. Start derives each reward's cumulative probability and builds its slices and
 * dividers, and a spin press either requests a video or spins at once. SpinRoulette draws the
 * reward first, then tweens the wheel to stop inside its slice. After that the reward is shown
 * with flying coins, its UnityEvent fires, and the buttons return three seconds later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.Assertions;

public class RouletteUI : MonoBehaviour
{
    public  static  RouletteUI instance;
    public GameObject coinsPrefab;
    public Transform targetPos;
    [SerializeField] private Button StartSpinButton;
    [SerializeField] private Button BackButton;
    [SerializeField] private Transform rouletteRotaterBase;
    [SerializeField] private Image roulettePartitionPrefab;
    [SerializeField] private Transform RewardViewBase;
    [SerializeField] private Transform RewardViewLight;
    [SerializeField] private Image RewardViewIcon;
    [SerializeField] private Text RewardViewName;
    [SerializeField] private UnityAction test;
    /// <summary>
    /// Probabilities act as fractions of the circle, so they should total 1 for the slices to close
    /// the ring; array order is slice order.
    /// </summary>
    [SerializeField] private RewardData[] rewards;

    /// <summary>
    /// Holds the running ShowButtonAnimation so a new spin can stop it before it re-enables the
    /// buttons.
    /// </summary>
    private Coroutine buttonAnimationCoroutine;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        gameObject.SetActive(true);
        BackButton.gameObject.SetActive(true);
        StartSpinButton.gameObject.SetActive(false);
        RewardViewBase.gameObject.SetActive(false);
        StartCoroutine(ShowStartButtonAnimation());

        //當按下StartSpinButton執行動作
        StartSpinButton.onClick.AddListener(() => { StartSssR(); });
        //當按下BackButton執行動作(關閉輪盤視窗)
        BackButton.onClick.AddListener(() => {
            gameObject.SetActive(false); });

        // Running sum of probabilities; for example, 0.5, 0.3, 0.2 give starts 0, 0.5 and 0.8. It
        // must be filled before the slices and dividers below read accumulationProb.
        float accumulatedProb = 0;

        //計算每個Partition所佔圓環的百分比
        for (int i = 0; i < rewards.Length; i++)
        {
            rewards[i].accumulationProb = accumulatedProb;
            accumulatedProb += rewards[i].probability;
        }

        //動態新增每個Partition所佔位置與顏色  
        foreach (var rewardData in rewards)
        {
            var part = Instantiate(rewardData.PartBasePrefab, rouletteRotaterBase);
            part.gameObject.SetActive(true);
            part.Set(rewardData);
        }

        //動態新增Partition中間線
        foreach(var rewardData in rewards)
        {
            var partMiddleLine = Instantiate(roulettePartitionPrefab, rouletteRotaterBase);
            partMiddleLine.gameObject.SetActive(true);
            partMiddleLine.transform.localRotation = Quaternion.Euler(0f, 0f, -rewardData.accumulationProb * 360);
        }
    }

    public void StartSssR()
    {
        // Value 1 requests a video through Service instead of spinning; any value other than 0 or
        // 1 does nothing.
        if (GlobalValue.VideoAppear == 1)
        {
            GameObject.Find("Main Camera").GetComponent<Service>().CallVideo(16);
        }
        else if (GlobalValue.VideoAppear == 0)
        {
            StartSpinRoulette();
        }
    }

    public void StartSpinRoulette()
    {
        // Hidden so the wheel cannot be closed mid-spin; ShowButtonAnimation turns it back on.
        BackButton.gameObject.SetActive(false);//關閉輪盤視窗的返回按鈕

        // Stopping a pending reward coroutine keeps its delayed button restore from firing during
        // the new spin.
        if (buttonAnimationCoroutine != null)
        {
            StopCoroutine(buttonAnimationCoroutine);
        }
        RewardViewBase.gameObject.SetActive(false);//關閉輪盤中間獎勵圖片
        //關閉開始抽獎按鈕 [0.8秒,往下移動600]
        StartSpinButton.transform
                    .DOLocalMoveY(-600, 0.8f).SetRelative()
                    .SetEase(Ease.InBack)
                    .OnComplete(() => StartSpinButton.gameObject.SetActive(false));    

        SpinRoulette();
    }

    /// <summary>
    /// Random.value selects the first reward whose cumulative end reaches it; with 0.5, 0.3, 0.2, a
    /// value of 0.65 picks the second, as 0.5 + 0.3 &gt;= 0.65. If nothing matches, it falls back
    /// to rewards[0].
    /// </summary>
    private void SpinRoulette()//輪盤表演
    {

        //在0到1之間隨機取一個數賦予probability
        float probability = UnityEngine.Random.value;

        /* 
         * 取得第一個累積範圍涵蓋probability的抽獎項目
         * 判斷方式：抽獎項目.累積機率(accumulationProb)+抽獎項目.機率(probability) >= probability
         * 如果沒有找到，回傳第0個抽獎項目
         */
        var reward = rewards.FirstOrDefault(r => (r.accumulationProb + r.probability >= probability)) ?? rewards[0];

        var accumulation = reward.accumulationProb * 360;   //取得抽獎項目的起始角度
        var probDeg = reward.probability * 360;             //取得抽獎項目所佔角度
        // Integer Range excludes the top, giving 12 to 17 turns, and the stop lies 10% to 90% into
        // the slice. For example, 12 turns, start 180, width 108 and random 0.5 give 4320 + 234 =
        // 4554 degrees.
        var rotation = UnityEngine.Random.Range(12, 18);    //取旋轉圈數

        //計算出旋轉總角度
        float degree = rotation * 360 + Mathf.Lerp(accumulation, accumulation + probDeg, UnityEngine.Random.value * 0.8f + 0.1f);

        //取得目前輪盤的角度
        float angle = rouletteRotaterBase.localRotation.eulerAngles.z;

        // Both tweens share angle: the first eases in to 40% of the target in 1.4 s. The second,
        // delayed 1.4 s, continues from there and eases out to the full target in 7 s.
        DOTween.To(() => angle, (n) => { angle = n; rouletteRotaterBase.localRotation = Quaternion.Euler(0f, 0f, n); }, degree * 0.4f, 1.4f)
            .SetEase(Ease.InQuad);

        //轉到目標角度後顯示獎勵   [7秒,1.4秒延遲]
        DOTween.To(() => angle, (n) => { angle = n; rouletteRotaterBase.localRotation = Quaternion.Euler(0f, 0f, n); }, degree, 7.0f)
            .SetEase(Ease.OutExpo)
            .SetDelay(1.4f)
            .OnComplete(() =>
            {
                buttonAnimationCoroutine = StartCoroutine(ShowButtonAnimation(reward));
                reward.action.Invoke();
            });
    }

    private IEnumerator ShowStartButtonAnimation()
    {
        yield return new WaitForSeconds(0.4f);
        StartSpinButton.gameObject.SetActive(true);//使StartSpinButton現身
        // Drops the button 80 units, then springs it back up by 80, so it ends where it was
        // placed.
        StartSpinButton.transform.localPosition -= Vector3.up * 80;
        StartSpinButton.transform.DOLocalMoveY(80, 0.8f).SetEase(Ease.OutBack).SetRelative();
    }

    private IEnumerator ShowButtonAnimation(RewardData reward)
    {
        RewardViewIcon.sprite = reward.icon;
        RewardViewIcon.gameObject.SetActive(false);

        // A space joins subText and text only when subText is non-empty; an empty subText leaves
        // just the text.
        RewardViewName.text = reward.subText + (!string.IsNullOrEmpty(reward.subText) ? " " : string.Empty) + reward.text;

        RewardViewBase.gameObject.SetActive(true);
        RewardViewBase.localScale = Vector3.zero;
        RewardViewBase.DOScale(1, 0.7f).SetEase(Ease.OutBack);
        RewardViewIcon.gameObject.SetActive(true);
        RewardViewIcon.transform.DOScale(1, 0.7f).SetEase(Ease.OutBack).SetDelay(0.45f);

        // Four coins start 0.5 world units above, below, right and left of the reward view,
        // parented to it.
        GameObject coins4 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x, RewardViewBase.position.y + 0.5f, 0), Quaternion.identity, RewardViewBase);
        GameObject coins3 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x, RewardViewBase.position.y - 0.5f, 0), Quaternion.identity, RewardViewBase);
        GameObject coins2 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x + 0.5f, RewardViewBase.position.y, 0), Quaternion.identity, RewardViewBase);
        GameObject coins1 = Instantiate(coinsPrefab, new Vector3(RewardViewBase.position.x - 0.5f, RewardViewBase.position.y, 0), Quaternion.identity, RewardViewBase);

        yield return new WaitForSeconds(0.3f);
        // Staggered flights of 0.9 to 1.8 s, each coin destroyed on arrival; all land by 2.1 s,
        // before the 3 s wait ends and their parent is hidden.
        coins1.transform.DOMove(targetPos.position, 0.9f).OnComplete(() => Destroy(coins1));
        coins2.transform.DOMove(targetPos.position, 1.3f).OnComplete(() => Destroy(coins2));
        coins3.transform.DOMove(targetPos.position, 1.6f).OnComplete(() => Destroy(coins3));
        coins4.transform.DOMove(targetPos.position, 1.8f).OnComplete(() => Destroy(coins4));

        yield return new WaitForSeconds(3f);

        // After the view is hidden, the button's upward 600 undoes StartSpinRoulette's downward
        // 600, and both buttons return for another spin.
        RewardViewBase.gameObject.SetActive(false);//關閉輪盤中間獎勵圖片
        //開啟開始抽獎按鈕   [0.8,往上600]
        StartSpinButton.transform
                .DOLocalMoveY(600, 0.8f).SetRelative()
                .SetEase(Ease.InBack);
        StartSpinButton.gameObject.SetActive(true);//啟用開始抽獎按鈕

        BackButton.gameObject.SetActive(true);

        buttonAnimationCoroutine = null;
    }

    /// <summary>
    /// Adds 100 to the stored Coin count, which reads as 0 when absent, and writes the stored value
    /// to both MainUI texts on the main camera. The Two and Three variants differ only in adding
    /// 200 and 300.
    /// </summary>
    public void RewardOfAddCoinsOne()
    {
        int coins = PlayerPrefs.GetInt("Coin") + 100;
        PlayerPrefs.SetInt("Coin", coins);
        Camera.main.GetComponent<MainUI>().CoinShowText.text = PlayerPrefs.GetInt("Coin").ToString();
        Camera.main.GetComponent<MainUI>().CoinPanText.text = PlayerPrefs.GetInt("Coin").ToString();
    }
    public void RewardOfAddCoinsTwo()
    {
        int coins = PlayerPrefs.GetInt("Coin") + 200;
        PlayerPrefs.SetInt("Coin", coins);
        Camera.main.GetComponent<MainUI>().CoinShowText.text = PlayerPrefs.GetInt("Coin").ToString();
        Camera.main.GetComponent<MainUI>().CoinPanText.text = PlayerPrefs.GetInt("Coin").ToString();
    }
    public void RewardOfAddCoinsThree()
    {
        int coins = PlayerPrefs.GetInt("Coin") + 300;
        PlayerPrefs.SetInt("Coin", coins);
        Camera.main.GetComponent<MainUI>().CoinShowText.text = PlayerPrefs.GetInt("Coin").ToString();
        Camera.main.GetComponent<MainUI>().CoinPanText.text = PlayerPrefs.GetInt("Coin").ToString();
    }

    [Serializable]
    public class RewardData
    {
        public float probability;
        public string text;
        public string subText;
        public Sprite icon;
        public Color baseColor;
        public Color textColor;
        public RoulettePart PartBasePrefab;
        public UnityEvent action;
        /// <summary>
        /// Not serialized; Start refills it from the running sum each time.
        /// </summary>
        [NonSerialized] public float accumulationProb;
    }
}
