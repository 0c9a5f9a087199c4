/*
 * Drives one play session. Awake sets up the singleton and the spawn tables, Start moves to
 * Prepare, and StartGame switches to Playing, after which Update spawns content each frame
 * according to gameMode. Mode 0 lays obstacles ahead of the player one milestone at a time and
 * fills the free gap with a diamond or power-up, mode 1 drops waves of sheets, and mode 2 keeps
 * one boss alive. Static fields outlive scene reloads, so RestartGame sets isRestart and the
 * reloaded instance re-applies the mode and starts play without waiting in Prepare. Dying leads to
 * GameOver, which shows an ad, counts the game and reveals the back button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DashyCube
{
    /*
	 * EvveTraGameManager handles the core gameplay logic, including game states, managing objects, and controlling the game flow.
	 * It uses a singleton pattern so you can access it from other scripts easily via `EvveTraGameManager.Instance`.
	 *
	 * To start the game, call EvveTraGameManager.Instance.StartGame()
	 * To end the game, call EvveTraGameManager.Instance.GameOver()
	 * 
	 */
    public class EvveTraGameManager : MonoBehaviour
    {
        /// <summary>
        /// Static, so the chosen mode survives scene reloads; Update spawns obstacles for 0, sheets
        /// for 1 and a boss for 2.
        /// </summary>
        public static int gameMode = 0;
        /// <summary>
        /// X of the most recent mode 0 obstacle; the next one spawns once the player passes one
        /// unit short of it.
        /// </summary>
        public static float mileStones = 0;

        public GameObject BackBtn;

        // Singleton pattern, accessible everywhere without reference
        public static EvveTraGameManager Instance { get; private set; }

        /// <summary>
        /// Static, so it keeps counting finished games across restarts; only GameOver raises it.
        /// </summary>
        private static int _gameCount = 0;
        public static int GameCount
        {
            get => _gameCount;
            private set => _gameCount = value;
        }

        // Event to notify of game state changes
        public static event Action<EvveTraGameState, EvveTraGameState> GameStateChanged;

        [Header("Set the target frame rate for this game")]
        [Tooltip("Use 60 for games requiring smooth quick motion, set -1 to use platform default frame rate")]
        public int targetFrameRate = 30;

        [Header("Current game state")]
        [SerializeField]
        private EvveTraGameState _gameState = EvveTraGameState.Prepare;
        public EvveTraGameState GameState
        {
            get => _gameState;
            private set
            {
                // Only a real change fires GameStateChanged, passing the new state first and the
                // old one second.
                if (value != _gameState)
                {
                    EvveTraGameState oldState = _gameState;
                    _gameState = value;
                    // Fire event when game state changes
                    GameStateChanged?.Invoke(_gameState, oldState);
                }
            }
        }

        [Header("Gameplay Config")]
        [Range(0, 1)] public float coinFrequency = 0.1f;
        [Range(0, 1)] public float powerUpFrequency = 0.1f;
        /// <summary>
        /// Chance that a dropped sheet moves; sheets that stay still get a chain instead.
        /// </summary>
        [Range(0, 1)] public float moveSheetFrequency = 0.5f;
        [SerializeField]
        public int powerMax = 3;

        /// <summary>
        /// Power-ups on screen or running; CreateDiamondPowerUp stops spawning them at powerMax,
        /// and each power-up lowers the count again when its effect ends.
        /// </summary>
        public int PowerCount { get; set; }

        /// <summary>
        /// Added to each mode 0 obstacle x before it goes into the player's MileStoneList, e.g. an
        /// obstacle at 14 adds 15.2.
        /// </summary>
        private const float distanceDrop = 1.2f;

        /// <summary>
        /// Candidate heights per obstacle type, indexed like the first four NameObjectArray names;
        /// the ascending order matters because the stacked case picks only from a later index
        /// onward.
        /// </summary>
        private List<float[]> LimitPosyList;

        /// <summary>
        /// Free vertical gap left by the last obstacle; CreateObstacleObject resets and narrows it,
        /// and CreateDiamondPowerUp places pickups inside it.
        /// </summary>
        private float minY;
        private float maxY = 7f;

        public string[] NameObjectArray { get; set; }
        /// <summary>
        /// Static, so it carries across SceneManager.LoadScene; RestartGame sets it and PrepareGame
        /// clears it.
        /// </summary>
        private static bool isRestart = false;
        /// <summary>
        /// CreateSheetObject sets this to the wave size, and Update drops a new wave only when it
        /// is zero or below; BossCount gates bosses the same way.
        /// </summary>
        public int SheetCount { get; set; }
        public int BossCount { get; set; }

        [Header("Object References")]
        public PlayerController playerController;

        [Header("Boss config")]
        public int minCoinDrop = 3;

        public int maxCoinDrop = 5;
        /// <summary>
        /// Number of parts in the last mode 0 obstacle (1 or 2), shared with CreateDiamondPowerUp
        /// to choose where a diamond goes.
        /// </summary>
        int quantity = 0;

        public Service service;

        private void OnEnable()
        {
            PlayerController.PlayerDied += PlayerController_PlayerDied;
            EvveTraUIManager.SetMode += UIManager_SetMode;
        }

        private void OnDisable()
        {
            PlayerController.PlayerDied -= PlayerController_PlayerDied;
            EvveTraUIManager.SetMode -= UIManager_SetMode;
        }

        void Awake()
        {
            // Set up the Singleton for easy access to this class
            if (Instance == null)
            {
                Instance = this;
            }
            else // There can be only one.
            {
                // Destroying the old object runs its OnDestroy, which clears Instance, so the
                // assignment has to come after it.
                DestroyImmediate(Instance.gameObject);
                Instance = this;
            }

            LimitPosyList = new List<float[]>
        {
            new float[]{ 0, 1.5f, 2, 2.5f, 3, 3.5f,4,4.5f,5,5.5f},
                new float[]{ -2, -1, 0,1.5f, 2, 2.5f,3,3.5f,4,4.5f,5,5.5f},
                new float[]{-4,-5,4,5 },
                new float[]{ 1,2,3,4 }
        };

            //Khởi tạo ban đầu
            NameObjectArray = new string[] { "Stone", "StoneColumn", "BarGroup", "FloatStone",
            "SuperPower", "SlowPower", "GlassesPower", "MagnetPower", "CoinPower", "ShortSheet", "LongSheet"};

            // Time scale is global and survives scene loads, so it is reset to normal speed here.
            Time.timeScale = 1.0f;

            // After a restart the mode setup runs here at once, since play then starts without the
            // Prepare state.
            if (isRestart == true)
                UIManager_SetMode();
        }

        private IEnumerator InitializeMode1()
        {
            yield return new WaitForSeconds(0.05f);
            for (int i = 0; i < 2; i++)
            {
                GameObject stoneColumn = ObjectPool.Instance.GetObjectForType(NameObjectArray[1], true);
                // Two StoneColumns just past the right border, at heights 0 and 4.
                stoneColumn.transform.position = new Vector3(BoundaryController.Instance.border[2].x + 0.2f, i * 4, 0);
            }
        }

        void OnDestroy()
        {
            // Reset the Singleton so we don't have a reference to a defunct previous instance
            if (Instance == this)
                Instance = null;
        }

        void Start()
        {
            Application.targetFrameRate = targetFrameRate;
            ScoreManager.Instance.Reset();

            PrepareGame();
        }

        private void Update()
        {
            // LÕi game
            if (GameState == EvveTraGameState.Playing)
            {
                switch (gameMode)
                {
                    case 0:
                        // With mileStones at 10, the player crossing x 9 spawns the next obstacle
                        // 4 or 5 units past 10.
                        if (playerController.transform.position.x > mileStones - 1)
                        {
                            mileStones = CreateObstacleObject();
                            playerController.MileStoneList.Add(mileStones + distanceDrop);
                            // Reads the minY, maxY and quantity just left by CreateObstacleObject,
                            // so this call must follow it.
                            CreateDiamondPowerUp(mileStones, minY, maxY);
                        }
                        break;
                    case 1:
                        if (SheetCount <= 0)
                            CreateSheetObject();
                        break;
                    case 2:
                        if (BossCount <= 0)
                            CreateBossObject();
                        break;
                }
            }
        }

        private void PlayerController_PlayerDied()
        {
            GameOver();
        }

        public void UIManager_SetMode()
        {
            switch (gameMode)
            {
                case 0:
                    // The first milestone sits just inside the left border, below the player's
                    // limit, so the first obstacle appears as soon as play begins.
                    mileStones = BoundaryController.Instance.border[0].x + 0.5f;
                    playerController.LimitLeft = BoundaryController.Instance.border[0].x + 0.65f;
                    break;
                case 1:
                case 2:
                    playerController.MileStoneList.Add(7f);
                    playerController.transform.position = new Vector3(BoundaryController.Instance.border[0].x + 0.65f, playerController.transform.position.y, 0f);
                    playerController.LimitLeft = BoundaryController.Instance.border[0].x + 0.65f;
                    StartCoroutine(InitializeMode1());
                    break;
            }
        }

        public void PrepareGame()
        {
            GameState = EvveTraGameState.Prepare;
            // Cleared before starting, so a later normal load of the scene waits in Prepare again.
            if (isRestart == true)
            {
                isRestart = false;
                StartGame();
            }
        }

        /*
		 * Starts the game.
		 */

        public void StartGame()
        {
            GameState = EvveTraGameState.Playing;
            BackBtn.gameObject.SetActive(false);

            if (SoundManager.Instance.background != null)
                SoundManager.Instance.PlayMusic(SoundManager.Instance.background, true);
        }

        /*
		 * Ends the game.
		 */

        public void GameOver()
        {
            service.CallShowAds();

            if (SoundManager.Instance.background != null)
                SoundManager.Instance.StopMusic();
            SoundManager.Instance.PlaySound(SoundManager.Instance.gameOver, false, true, 1f);

            GameState = EvveTraGameState.GameOver;
            BackBtn.gameObject.SetActive(true);
            GameCount++;
        }

        /*
		 * Restarts the game, reloading the GameScene.
		 */

        public void RestartGame(float delay = 0)
        {
            // Has to be set before the reload, because the new instance's Awake and PrepareGame
            // read it.
            isRestart = true;
            StartCoroutine(CRRestartGame(delay));
        }

        private IEnumerator CRRestartGame(float delay = 0)
        {
            // WaitForSeconds uses scaled time, so the delay only passes while Time.timeScale is
            // above zero.
            yield return new WaitForSeconds(delay);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        /*
		 * Hide Player
		 */

        public void HidePlayer()
        {
            if (playerController != null)
                playerController.gameObject.SetActive(false);
        }

        /*
		 * Show Player
		 */

        public void ShowPlayer()
        {
            if (playerController != null)
                playerController.gameObject.SetActive(true);
        }

        private float CreateObstacleObject()
        {
            // Integer Range excludes its max, so the offset is 4 or 5 and quantity is 1 or 2.
            float offsetX = UnityEngine.Random.Range(4, 6);
            quantity = UnityEngine.Random.Range(1, 3);
            GameObject objTemp, objTemp2;
            float postY = 0f;

            // The gap starts as 0.3 to 4.5, and each branch narrows it around what it placed.
            maxY = 4.5f;
            minY = 0.3f;

            int index;
            if (quantity == 1)
            {
                index = UnityEngine.Random.Range(0, 4);
                objTemp = ObjectPool.Instance.GetObjectForType(NameObjectArray[index], true);
                postY = LimitPosyList[index][UnityEngine.Random.Range(0, LimitPosyList[index].Length)];
                objTemp.transform.position = new Vector3(mileStones + offsetX, postY, 0);

                // A raised part caps the gap 0.7 below it, e.g. postY 3 gives maxY 2.3; a grounded
                // Stone or StoneColumn lifts minY above its top instead, e.g. a StoneColumn at -2
                // gives 2.3.
                if (postY > 0)
                    maxY = postY - 0.7f;
                else
                {
                    if (objTemp.name.Equals("StoneColumn"))
                        minY = postY + 4.3f;
                    else if (objTemp.name.Equals("Stone"))
                        minY = postY + 1.3f;
                }
            }
            else
            {
                // Two stacked parts: a base Stone at 0 or a StoneColumn at -2 or -1, plus an upper
                // Stone or StoneColumn.
                int tempRandom = UnityEngine.Random.Range(0, 2);
                if (tempRandom == 0)
                {
                    objTemp2 = ObjectPool.Instance.GetObjectForType(NameObjectArray[tempRandom], true);
                    objTemp2.transform.position = new Vector3(mileStones + offsetX, 0, 0);

                    index = UnityEngine.Random.Range(0, 2);
                    objTemp = ObjectPool.Instance.GetObjectForType(NameObjectArray[index], true);
                    // Starting later in the list keeps the upper part high: at least 3 for Stone,
                    // at least 2.5 for StoneColumn.
                    if (objTemp.name.Equals("Stone"))
                        postY = LimitPosyList[index][UnityEngine.Random.Range(3, LimitPosyList[index].Length)];
                    else
                        postY = LimitPosyList[index][UnityEngine.Random.Range(5, LimitPosyList[index].Length)];

                    objTemp.transform.position = new Vector3(mileStones + offsetX, postY, 0);
                    minY = 1.3f;
                    maxY = postY - 0.7f;
                }
                else
                {
                    // Integer range, so the column sits at -2 or -1.
                    postY = UnityEngine.Random.Range(-2, 0);
                    objTemp2 = ObjectPool.Instance.GetObjectForType(NameObjectArray[tempRandom], true);
                    objTemp2.transform.position = new Vector3(mileStones + offsetX, postY, 0);

                    minY = postY + 4.3f;

                    index = UnityEngine.Random.Range(0, 2);
                    int addPos = 0;
                    // Finds the first height at least 1.5 above the column top at postY + 4; for
                    // postY -2 that is 3.5, at index 5 in Stone's list or 7 in StoneColumn's. If
                    // nothing matches, addPos stays 0 and any height may be chosen.
                    for (int i = 0; i < LimitPosyList[index].Length; i++)
                    {
                        if (LimitPosyList[index][i] - (postY + 4f) >= 1.5f)
                        {
                            addPos = i;
                            break;
                        }
                    }

                    objTemp = ObjectPool.Instance.GetObjectForType(NameObjectArray[index], true);
                    postY = LimitPosyList[index][UnityEngine.Random.Range(addPos, LimitPosyList[index].Length)];
                    maxY = postY - 0.7f;
                    objTemp.transform.position = new Vector3(mileStones + offsetX, postY, 0);
                }
            }

            // In mode 0 only a Stone or StoneColumn placed above ground gets a chain; BarGroup and
            // FloatStone never do.
            if (objTemp.transform.position.y > 0 && index != 2 && index != 3)
            {
                GameObject chain = ObjectPool.Instance.GetObjectForType("Chain", true);
                chain.transform.position = objTemp.transform.position;
            }

            // Returns the new milestone, e.g. 10 + 4 = 14.
            return mileStones + offsetX;
        }

        private void CreateSheetObject()
        {
            // One to three sheets per wave.
            SheetCount = UnityEngine.Random.Range(1, 4);
            // Three fixed slots 1, 2 and 3 units left of the right border; removing each chosen
            // slot keeps two sheets from sharing an x.
            List<float> listPosX = new List<float> { BoundaryController.Instance.border[2].x - 3f,
                  BoundaryController.Instance.border[2].x - 2f, BoundaryController.Instance.border[2].x - 1f };

            for (int i = 1; i <= SheetCount; i++)
            {
                int ramIndex = UnityEngine.Random.Range(0, listPosX.Count);
                float posX = listPosX[ramIndex];
                listPosX.RemoveAt(ramIndex);

                // Index 9 or 10, giving ShortSheet or LongSheet.
                string nameSheet = NameObjectArray[UnityEngine.Random.Range(9, 11)];
                GameObject objTemp = ObjectPool.Instance.GetObjectForType(nameSheet, true);
                SheetController objTempControll = objTemp.GetComponent<SheetController>();

                objTemp.transform.position = new Vector3(posX, 7.5f, 0);
                // The random height from 0.5 to 4.5 is handed to SheetController while the sheet
                // itself starts at 7.5.
                objTempControll.posY = UnityEngine.Random.Range(0.5f, 4.5f);

                if (UnityEngine.Random.value <= moveSheetFrequency)
                    objTempControll.isMove = true;
                else
                {
                    objTempControll.isMove = false;
                    GameObject chain = ObjectPool.Instance.GetObjectForType("Chain", true);
                    Vector3 temp = objTemp.transform.position;
                    temp.y += 1;
                    chain.transform.position = temp;
                    // Parenting makes the chain travel with the sheet, 1 unit above it.
                    chain.transform.parent = objTemp.transform;
                }
            }
        }

        private void CreateDiamondPowerUp(float _mileStone, float _min, float _max)
        {
            // Two separate draws: a power-up comes only when the diamond roll fails, so with both
            // at 0.1 its chance is 0.9 × 0.1 = 0.09.
            if (UnityEngine.Random.value <= coinFrequency)
            {
                // A single part leaves a gap to fill at any height; a stacked pair puts the
                // diamond at one edge of the gap.
                if (quantity == 1)
                {
                    GameObject objTemp = ObjectPool.Instance.GetObjectForType("Diamond", true);
                    objTemp.transform.position = new Vector3(_mileStone, UnityEngine.Random.Range(_min, _max), 0);
                }
                else
                {
                    float postY;
                    if (UnityEngine.Random.Range(0, 2) < 1)
                        postY = _min;
                    else
                        postY = _max;

                    GameObject objTemp = ObjectPool.Instance.GetObjectForType("Diamond", true);
                    objTemp.transform.position = new Vector3(_mileStone, postY, 0);
                }
            }
            else if (UnityEngine.Random.value <= powerUpFrequency)
            {
                // At the cap the roll is spent and nothing spawns.
                if (PowerCount < powerMax)
                {
                    PowerCount++;
                    // Index 4 to 8, one of the five power-ups.
                    GameObject objTemp = ObjectPool.Instance.GetObjectForType(NameObjectArray[UnityEngine.Random.Range(4, 9)], true);
                    objTemp.transform.position = new Vector3(_mileStone, UnityEngine.Random.Range(_min, _max), 0);
                }
            }
        }

        private void CreateBossObject()
        {
            // Counted before spawning, so Update asks for no second boss until BossCount drops
            // back to zero.
            BossCount++;
            GameObject objTemp = ObjectPool.Instance.GetObjectForType("Boss", true);
            objTemp.transform.position = new Vector3(BoundaryController.Instance.border[2].x - 1f, 7.5f, 0);
            playerController.TargetList.Add(objTemp.transform);
        }

        public void BackToMainUI()
        {
            SceneManager.LoadScene("MainUI");
        }
    }
}
