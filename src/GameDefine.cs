/*
 * Static gameplay settings: toggles, spawn range size, session length in seconds and a per-column
 * line limit.
 */
using UnityEngine;

public class GameDefine : MonoBehaviour {

    public static bool enableRewardPopup = true;
    public static bool enableBirdMove = true;

    public const int mapSpawnRangeWidth = 7;
    public const int mapSpawnRangeHeight = 3;

    public const int sessionTimeSec = 600;

    public static int maxLineInColumn = 9;
}
