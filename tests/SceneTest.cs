using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts from an empty scene, its own saved data, and the scripts' static state as at
/// the program's start, on a device whose locale writes decimals with a comma; what the stand-ins
/// print is kept in output.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected Scene scene;
	protected readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		EngineLoop.Clear();
		ZombiebookScrollView.selectedZombieNo = 0;
		ZombiegameMainContents.nowgamestatus = ZombiegameMainContents.STATUS.NONE;
		ZombieCommon.SoundOffFlg = false;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>Owns one of each of those characters, then lays out the scene.</summary>
	protected void Start(params int[] owned)
	{
		foreach (var characterNo in owned) PlayerPrefs.SetInt("GetzombieCount" + characterNo, 1);
		scene = new Scene();
	}
}
