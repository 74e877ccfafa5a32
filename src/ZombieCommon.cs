using UnityEngine;

/// <summary>
/// State and saved counts shared by every screen: analytics flags, sound, the leaderboard client,
/// the characters owned and the coins.
/// </summary>
public class ZombieCommon : MonoBehaviour {

	public static bool GoogleAnalyticsOnFlg;
	public static string GoogleAnalyticsText;
	public static bool SoundOffFlg;
	public static AppCCloud appCCloud = new AppCCloud();

	/// <summary>
	/// Turns the data file's "＿" into line breaks.
	/// </summary>
	public static string ChengeTextCode(string memo)
	{
		return memo.Replace("＿", "\n");
	}

	/// <summary>
	/// Gets the sprite of that name in the pack.
	/// </summary>
	public static Sprite GetSprite(string pack, string name)
	{
		return System.Array.Find(Resources.LoadAll<Sprite>(pack), s => s.name == name);
	}

	/// <summary>
	/// How many of that character are owned; 0 when none.
	/// </summary>
	public static int GetzombieCountLocal(int characterNo)
	{
		return PlayerPrefs.GetInt("GetzombieCount" + characterNo, 0);
	}

	/// <summary>
	/// Adds to the coins held.
	/// </summary>
	public static void PutCoinCount(int coin)
	{
		PlayerPrefs.SetInt("CoinCount", PlayerPrefs.GetInt("CoinCount", 0) + coin);
	}

	/// <summary>
	/// Adds to today's coins, starting again from 0 on a new date.
	/// </summary>
	public static void PutTodayCoin(int coin)
	{
		PlayerPrefs.SetInt("TodayCoin", CoinCountCheck() + coin);
		PlayerPrefs.SetString("TodayCoinDate", Today());
	}

	/// <summary>
	/// Today's coins; 0 on a new date.
	/// </summary>
	public static int CoinCountCheck()
	{
		if(PlayerPrefs.GetString("TodayCoinDate", "") != Today()){
			return 0;
		}
		return PlayerPrefs.GetInt("TodayCoin", 0);
	}

	private static string Today()
	{
		return System.DateTime.Now.ToString("yyyyMMdd");
	}
}
