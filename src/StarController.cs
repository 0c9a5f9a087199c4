/*
 * Keeps the star total, saved under the "Star" PlayerPrefs key, and mirrors it into two texts
 * after every change through UpdateAllStarCount. At game over, ShowStarInGameOver prices a
 * continue from the current score, advances a saved lose counter and sets which of the adsButtons
 * show. IsEnoughMoney compares the total against that price, and MinusStars deducts it. The static
 * Instance is assigned in Awake, so other components can reach it once Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

// controller of the stars

public class StarController : MonoBehaviour {

    [HideInInspector]
    public int AllStarValue; // all star counter
    public Text AllStarTextInGame; // text of all stars in game

    public Text AllStarTextInGameOver; // text of all stars in game over
    public Text ContinueStarCostText; // continue star
    public Service service; // the show toast

    [HideInInspector]
    public float continueStarCostValue;
    [HideInInspector]
    public bool _adsIsShowed;
    public GameObject[] adsButtons;

    public Animator StarsAnim;

	// count lose times value
    private int _loseValue;

    public static StarController Instance
    {
        get;
        private set;
    }
  
	
	
	// create an instance of the controller
    void Awake()
    {
        Instance = this;
    }

  
	  // add stars value at start
    void Start()
    {
		_adsIsShowed = false;
		AllStarValue = PlayerPrefs.GetInt("Star");
		_loseValue = PlayerPrefs.GetInt("LoseValue");
		UpdateAllStarCount();
    }

    // add some star
    public void AddStar(int value)
    {
        AllStarValue += value;
        UpdateAllStarCount();
    }

    // multiply star number by 2
    public void MultiplyStar()
    {
        // Doubling an int can overflow to a negative total for very large counts.
        AllStarValue *= 2;
        UpdateAllStarCount();
    }


	// minus the continue cost from the stars
    public void MinusStars()
    {
        // The cast truncates the cost, matching the check in IsEnoughMoney and the displayed
        // price: a cost of 46.5 removes 46 stars.
        AllStarValue -= (int)continueStarCostValue;
        UpdateAllStarCount();
    }


    public void ShowStarAnim()
    {
        StarsAnim.SetTrigger("Scaling");
    }


	// check the current number of stars is available for continue 
    public bool IsEnoughMoney()
    {
        // Takes the failure branch whenever the truncated cost exceeds the total, playing a sound
        // and showing a toast before returning false.
        if (AllStarValue >= (int)continueStarCostValue)
        {
            return true;
        }
        else
        {
            AudioManagerBuilding.Instance.PlayAudio(AudioManagerBuilding.Instance.NoMoneySound);
            service.CallShowToast("星星不够");
            return false;
        }
    }


	// update star count to all things 
    public void UpdateAllStarCount()
    {

        AllStarTextInGame.text = AllStarValue.ToString();
        AllStarTextInGameOver.text = AllStarValue.ToString();
        PlayerPrefs.SetInt("Star", AllStarValue);
    }



    // show star at gameOver based on lose count
    public void ShowStarInGameOver()
    {
		
		// lose star handler 
		if(_loseValue < 3)
		{
			
			_loseValue++;
			PlayerPrefs.SetInt("LoseValue",_loseValue);
		}else // start from zero if the player has lost 3 times or more 
		{
			_loseValue = 0;
			PlayerPrefs.SetInt("LoseValue",0);
		}
		
		
		// A score below 20 costs a flat 20. From 20 upward the cost is 1.5 times the score: 20
		// costs 30, and 31 costs 46.5, shown as 46.
		if(ScoreController.Instance.scoreValue < 20) // the star must be calculated based on score
		{
			continueStarCostValue = 20;
			
		}else if ( ScoreController.Instance.scoreValue >= 20)
{
     continueStarCostValue = ScoreController.Instance.scoreValue; // current score
		continueStarCostValue *= 1.5f; // star should be added nearly :150%
}
		
		
       
        ContinueStarCostText.text = "复活  " + ((int)continueStarCostValue);
        PlayerPrefs.SetInt("Star", AllStarValue);
        AllStarTextInGameOver.text = AllStarValue.ToString();

        adsButtons[0].SetActive(true);

      
			// When the video option is on, index 2 ends active and index 1 hidden. The one
			// exception is when index 2 is already active, no video has been shown and the total
			// is 0; then the buttons are left as they are. When the option is off, all three
			// buttons are hidden.
			if (GlobalValue.VideoAppear == 1)
			{
				if (!_adsIsShowed)
				{
					if (!adsButtons[2].activeSelf)
					{
						adsButtons[1].SetActive(false); // hide star button
						adsButtons[2].SetActive(true); // show video button
					}
					else
					{
						if (AllStarValue > 0)
						{
							adsButtons[1].SetActive(false);
							adsButtons[2].SetActive(true);
						}



					}

				}
				else
				{
					
					adsButtons[1].SetActive(false);
					adsButtons[2].SetActive(true);
				}
			}
			else
			{
				 
                                 adsButtons[0].SetActive(false);
                                 adsButtons[1].SetActive(false);
                                 adsButtons[2].SetActive(false);
				
			}

			
			
			
			


    }


    /// <summary>
    /// Sets the flag for the rest of this run. From then on, the next game over always swaps to
    /// index 2.
    /// </summary>
    public void isVideoShow()
    {
        _adsIsShowed = true;
    }

}
