/* Stand-in for the Google Play Games sign-in plugin's platform: no sign-in service here, so showing
 * a leaderboard only records its id for the host to read. */
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        // The last leaderboard shown, as the host reads it.
        public static string shownLeaderboard;

        static PlayGamesPlatform() => Engine.OnReset += () => shownLeaderboard = null;

        public void ShowLeaderboardUI(string leaderboardId) => shownLeaderboard = leaderboardId;
    }
}
