/*
 * Holds achievement identifier constants, so code refers to achievements by name.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;

public static class TTGPS
{
    ///<summary>
    /// Achievements
    ///</summary>
    public const string achievement_twisted_tower ="YOUR_ACHIEVEMENT_ID";
   
}
