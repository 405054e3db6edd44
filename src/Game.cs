/*
 * Holds global game state as static fields that other scripts read and write directly, without any
 * instance. By default the game is over and not in the menu.
 */
using UnityEngine;

public class Game{
	public static bool isIntro = false, isMenu = false, isOptions = false, isSinglePlayer = false, is1PAI = true;
    public static bool isIpad = false, isIpad1 = false, isIpad4 = false, isIphone4 = false, isIphone5 = false, isIpod3 = false, isIpod4 = false, isIpod5 = false;
    public static bool isLowend = false, isHighend = false;
	public static bool p1WonRound = false;
	public static bool over = true;
	public static int p1Score = 0, p2Score = 0;
	public static bool playersExist;
	public static bool p1ready, p2ready;
	public static int wind = -5;
	public static float gravityNormal = -13;
	public static float gravityLow = -8;
	/// <summary>
	/// The value is copied from gravityNormal when the class initializes, so later changes to
	/// gravityNormal do not affect it.
	/// </summary>
	public static float gravity = gravityNormal;
	public static float timeScale = 0.97f;
	public static float spawnDelayMax = 1;
	public static float spawnDelay = 0;
	public static bool everyplayEnabled = false;
}
