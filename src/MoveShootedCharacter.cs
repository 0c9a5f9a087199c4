/*
 * The thrown buddy of buddytoss. Tap to start throws it at launchSpeed; while it flies each click
 * (a shot, ShooterBehav's Shooting) adds shotSpeed, the world scrolls down at speed, which drops by
 * deceleration each second, and the distance counts as the score. When it stops the game is over
 * and a better distance is saved as "BestScore".
 */
using UnityEngine;

public class MoveShootedCharacter : MonoBehaviour
{
    public static float speed;
    public static float currentHighDistance;
    public float launchSpeed = 20f;
    public float shotSpeed = 5f;
    public float deceleration = 4f;
    bool thrown;

    void Start()
    {
        speed = 0f;
        currentHighDistance = 0f;
        SGlobal.Score = 0f;
    }

    void Update()
    {
        if (SGlobal.GameOver)
        {
            return;
        }
        if (!thrown)
        {
            thrown = TapTostart.affichscore;
            speed = thrown ? launchSpeed : 0f;
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            speed += shotSpeed;
        }
        SGlobal.Score += speed * Time.deltaTime;
        currentHighDistance = SGlobal.Score;
        speed = Mathf.Max(0f, speed - deceleration * Time.deltaTime);
        if (speed == 0f)
        {
            SGlobal.GameOver = true;
            if (currentHighDistance > PlayerPrefs.GetFloat("BestScore", 0))
            {
                PlayerPrefs.SetFloat("BestScore", currentHighDistance);
            }
        }
    }
}
