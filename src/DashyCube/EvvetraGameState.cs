/*
 * Game states in the DashyCube namespace: Prepare, Playing, Paused, PreGameOver and GameOver.
 */
namespace DashyCube
{
    public enum EvveTraGameState
    {
        Prepare,
        Playing,
        Paused,
        PreGameOver,
        GameOver
    }
}
