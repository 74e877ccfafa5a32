// Stand-ins for the share plug-in and the leaderboard SDK: each prints what it would send.
using System;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath)
	{
		Console.WriteLine("Share: " + text.Replace("\n", " ") + " | " + url + " | " + imagePath);
	}
}

public class AppCCloud
{
	public readonly AppCCloudGamers Gamers = new AppCCloudGamers();
}

public class AppCCloudGamers
{
	public void SetLeaderBoard(int boardId, int score)
	{
		Console.WriteLine("SetLeaderBoard: " + boardId + " " + score);
	}
}
