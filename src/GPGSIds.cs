/*
 * Holds leaderboard ID strings as compile-time constants, one each for pick, chop and nail.
 */
using System;


public static class GPGSIds
{
    public const String leaderboard_pick = "YOUR_LEADERBOARD_PICK_ID";
    public const string leaderboard_chop = "YOUR_LEADERBOARD_CHOP_ID";
    public const string leaderboard_nail = "YOUR_LEADERBOARD_NAIL_ID";
}
