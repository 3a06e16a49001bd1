/*
 * Checks the save file, the script masters and the string and time helpers directly, without
 * clicking through the game. Each test still calls Play.Start first, which resets the player loop,
 * points the save at a fresh temporary folder and chooses whether the local server folder is
 * reachable.
 */
using System.Collections;
using System.Linq;
using Xunit;

public class DataTests {

	[Fact]
	public void SaveDataIsSizedFromTheMastersAndRoundTrips () {
		Play.Start ();
		UserData.StoredData data = UserData.instance.data;
		Assert.Equal (new[] { 3, 3, 3 }, data.sceneComp.Select (s => s.Length));
		Assert.Equal (3, data.stageComp.Length);
		data.stage = 2;
		data.scene = 3;
		data.sceneComp [1] [2] = 1;
		data.userName = "美咲";
		UserData.Save ();
		// Swapping in an empty StoredData before Load makes the asserts below pass only if the
		// values came back from disk.
		UserData.instance.data = new UserData.StoredData ();
		UserData.Load ();
		Assert.Equal (new object[] { 2, 3, 1, "美咲" }, new object[] { UserData.instance.data.stage, UserData.instance.data.scene, UserData.instance.data.sceneComp [1] [2], UserData.instance.data.userName });

		TextManageData[] kept = TextManageData.Masters;
		TextManageData.Masters = kept.Where (m => m.stage != 2).ToArray ();
		UserData.ResetData ();
		TextManageData.Masters = kept;
		Assert.Equal (3, UserData.instance.data.sceneComp [2].Length);

		MsgPackHelper.Save ("stages", new[] { 4, 5 });
		Assert.Equal (new[] { 4, 5 }, MsgPackHelper.Load ("stages", typeof(int[])));
		// A key that was never saved loads as null instead of throwing.
		Assert.Null (MsgPackHelper.Load ("missing", typeof(int[])));
	}

	[Fact]
	public void ScriptDataComesFromResourcesOrTheServer () {
		Play.Start (server: false);
		TextManageData.Masters = null;
		TextManageData.LoadMasters ();
		Assert.Equal (new[] { 1, 2, 3, 4 }, TextManageData.GetByStage (1).Select (m => m.id));
		Assert.Equal (3, TextManageData.GetSceneLength (2));
		Assert.Equal (5, TextManageData.MasterByID (4).GetNext ().id);
		Assert.Equal (4, TextManageData.MasterByID (5).GetPrev ().id);
		Assert.Equal ("第二章 開かない扉", StageData.MasterByID (2).name);

		TextManageData[] kept = TextManageData.Masters;
		Drain (TextManageData.loadFromWWW ());
		Assert.Same (kept, TextManageData.Masters);
		UnityEngine.WWW.root = Play.Server;
		Drain (TextManageData.loadFromWWW ());
		Assert.NotSame (kept, TextManageData.Masters);
		Assert.Equal (10, TextManageData.Masters.Length);
	}

	/// <summary>
	/// Runs a coroutine to its end in one call, outside the player loop, so anything it yields is
	/// skipped, not waited on.
	/// </summary>
	static void Drain (IEnumerator routine) {
		while (routine.MoveNext ()) { }
	}

	[Fact]
	public void Helpers () {
		Assert.Equal ("900150983cd24fb0d6963f7d28e17f72", StringHelper.MD5 ("abc"));
		Assert.Equal ("詩織の物語", StringHelper.FromBase64 (StringHelper.ToBase64 ("詩織の物語")));
		Assert.Equal ("a\r\nb", StringHelper.RepString ("a:b"));
		// 59 seconds is under a minute, and 7199 seconds, one short of two hours, shows as 1h.
		// 90000 seconds (25 hours) shows as 1d.
		Assert.Equal (new[] { "<1m", "2m", "1h", "1d" }, new long[] { 59, 120, 7199, 90000 }.Select (TimeHelper.ShortTime));
	}
}
