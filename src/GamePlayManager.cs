/*
 * On the object "GamePlayManager": ContinuePlay resumes play after a game over (hides
 * gameOverPanel and runs time again).
 */
using UnityEngine;

public class GamePlayManager : MonoBehaviour
{
    public GameObject gameOverPanel;

    public void ContinuePlay()
    {
        gameOverPanel.SetActive(false);
        Time.timeScale = 1f;
    }
}
