/*
 * Plays the game end to end through Play. Commands such as click and look take the place of taps
 * and reading the screen, and Play.Run advances frames of a tenth of a second. The assertions
 * check the printed screen and the live save data. Tests cover the start menu, name entry, paging
 * and branching, death and retry, stage clear, the staff roll, stage select and the fades. Each
 * test starts from Play.Start or Play.StartAt, and tests run one at a time because the player loop
 * and the save are static.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayTests {

	/// <summary>
	/// Read through the property each time, because the tests and UserData.Load replace
	/// UserData.instance.data with a new object.
	/// </summary>
	static UserData.StoredData Data { get { return UserData.instance.data; } }

	[Fact]
	public void StartMenuStartsANewPlayerAtOnceAndAsksANamedOne () {
		Play.Start ();
		string menu = Play.Do ("look");
		Assert.Contains ("[ButtonFromBiginingButton] はじめから", menu);
		Assert.DoesNotContain ("ButtonFromContinued", menu);
		Play.Do ("click ButtonFromBiginingButton");
		Play.Run (1);
		Assert.Contains ("[EnterButton]", Play.Do ("look"));

		Play.Do ("click EnterButton");
		// Reloading the splash after a name was entered brings up the continue button, and
		// starting over then needs confirming in a dialog.
		SceneManager.LoadScene ("Splash");
		Play.Run (3);
		Assert.Contains ("[ButtonFromContinued] つづきから", Play.Do ("look"));
		Assert.Contains ("[DialogDecide] はい", Play.Do ("click ButtonFromBiginingButton", "look"));
		Play.Do ("click DialogCancel", "click ButtonStageSelect");
		Play.Run (0.1f);
		Assert.Contains ("titleText: 第一章 背後の気配", Play.Do ("look"));
		Play.Do ("click BackButton", "click ButtonFromContinued");
		Play.Run (0.3f);
		Assert.DoesNotContain ("ButtonStageSelect", Play.Do ("look"));
		Play.Run (1);
		Assert.Contains ("text: 詩織は夜道", Play.Do ("look"));
	}

	[Fact]
	public void EnterNameSavesTheNameAndShowsTheFirstPageWithIt () {
		Play.Start ();
		Play.Do ("click ButtonFromBiginingButton");
		Play.Run (1);
		Assert.Contains ("text: 美咲は夜道をひとりで歩いていた。\r\n街灯", Play.Do ("type userName 美咲", "click EnterButton", "look"));
		UserData.instance.data = new UserData.StoredData ();
		UserData.Load ();
		Assert.Equal ("美咲", Data.userName);
		Assert.True (Data.isUserName);
	}

	[Fact]
	public void StoryTurnsPagesByRowThenBranchesAndResumesAfterARestart () {
		Play.StartAt (1, 1);
		Assert.Equal ("bg_room", Main.instance.bg.sprite.name);
		Assert.Contains ("text: 細い路地に入ると", Play.Do ("click TapScreen", "click TapScreen", "look"));
		Assert.Equal ("bg_corridor", Main.instance.bg.sprite.name);
		Assert.Contains ("[sound] bgm_fear", Play.Output);
		string branch = Play.Do ("click TapScreen", "click TapScreen", "look");
		// Carriage returns are stripped so the check holds whatever line ending Look writes. The
		// branch lists exactly two choices.
		Assert.Contains ("[select1] 振り向く\n[select2] 走って逃げる\n", branch.Replace ("\r", ""));
		Assert.Contains ("text: 「美咲……」", branch);
		Assert.DoesNotContain ("select3", branch);
		Play.Do ("click select2");
		// Choosing select2 records stage 1 scene 1 as the last branch and moves the save to scene
		// 3.
		Assert.Equal (new[] { 1, 1, 3 }, new[] { Data.lastBranchStage, Data.lastBranchScene, Data.scene });

		// A player reset plus an empty StoredData acts as a restart, so continue has to rebuild
		// the position from the saved file.
		Player.Reset ();
		UserData.instance.data = new UserData.StoredData ();
		SceneManager.LoadScene ("Splash");
		Play.Run (3);
		Play.Do ("click ButtonFromContinued");
		Play.Run (2);
		Assert.Contains ("text: 美咲は息が切れるまで", Play.Do ("look"));
	}

	[Fact]
	public void DeathMarksTheSceneAndRetriesOrGoesBackToTheBranch () {
		Play.StartAt (1, 1);
		Play.TapThrough ();
		Play.Do ("click select1");
		Play.TapThrough ();
		Play.Run (1);
		// Indexes are zero-based, so sceneComp[0][1] is stage 1, scene 2.
		Assert.Equal (1, Data.sceneComp [0] [1]);
		string dead = Play.Do ("look");
		Assert.Matches ("deadTimeText: \\d+:\\d+", dead);
		Assert.DoesNotContain ("ReStageButton", dead);
		// The retry button is missing right after death, hence the wait of 2.5 seconds before
		// clicking it.
		Play.Run (2.5f);
		Play.Do ("click ReStageButton");
		Play.Run (1);
		Assert.Equal (1, Data.scene);
		Assert.Contains ("text: 美咲は夜道", Play.Do ("look"));

		Data.scene = 2;
		SceneManager.LoadScene ("Main");
		Play.Run (1);
		Play.TapThrough ();
		Play.Run (3.5f);
		Assert.Contains ("video played", Play.Do ("click GoJustBeforeButton"));
		Assert.Equal (1, Data.scene);
		Play.Run (1);
		Assert.Contains ("text: 美咲は夜道", Play.Do ("look"));
	}

	[Fact]
	public void StageClearAdvancesToTheNextStageAndEndsWithTheReview () {
		Play.StartAt (1, 3);
		Play.TapThrough ();
		Play.Run (1);
		// Clearing stage 1 scene 3 marks both the stage and the scene and moves the save to stage
		// 2 scene 1, with no video shown.
		Assert.Equal (new[] { 1, 1, 2, 1 }, new[] { Data.stageComp [0], Data.sceneComp [0] [2], Data.stage, Data.scene });
		Assert.DoesNotContain ("video played", Play.Output);

		Play.TapThrough ();
		Play.Do ("click select2");
		Play.TapThrough ();
		Assert.Contains ("text: STAGE CLEAR", Play.Do ("look"));
		Assert.DoesNotContain ("[button]", Play.Do ("look"));
		Play.Run (2.5f);
		Assert.Contains ("video played", Play.Do ("click button"));
		Assert.Equal (new[] { 3, 1 }, new[] { Data.stage, Data.scene });

		Play.StartAt (3, 3);
		// With endSceneFlg already set, clearing the last scene skips the staff roll and goes
		// straight to the review dialog.
		Data.endSceneFlg = true;
		Play.TapThrough ();
		Play.Run (1);
		Assert.Contains ("[DialogDecide] レビューする", Play.Do ("look"));
		Assert.Contains ("[open] https://play.google.com", Play.Do ("click DialogDecide"));
		Assert.Contains ("[ButtonFromContinued]", Play.Do ("look"));
		Assert.True (Data.justClear);
		Assert.Equal (new[] { 1, 1 }, new[] { Data.stage, Data.scene });
	}

	[Fact]
	public void StaffRollPlaysOnceAtTheEndWithTapsOff () {
		Play.StartAt (3, 3);
		Play.TapThrough ();
		Play.Run (1);
		Assert.Contains ("scr: ", Play.Do ("look"));
		// A tap 46 seconds into the roll leaves TapEnableFlg false and opens no dialog. The review
		// dialog only comes after the roll ends.
		Play.Run (46);
		Play.Do ("click TapScreen");
		Assert.False (Main.instance.TapEnableFlg);
		Assert.DoesNotContain ("Dialog", Play.Do ("look"));
		Play.Run (2);
		Assert.True (Data.endSceneFlg);
		Assert.Contains ("[DialogDecide] レビューする", Play.Do ("look"));
	}

	[Fact]
	public void StageSelectShowsCollectedScenesAndJumps () {
		Play.StartAt (1, 2);
		Play.TapThrough ();
		Play.Run (1);
		Assert.Contains ("[ad] nend interstitial shown", Play.Do ("click StageSelectButton"));
		Play.Run (0.2f);
		string select = Play.Do ("look");
		// Only Scene2 was collected, so Scene1 is not listed and the rate reads 33%. Stage 1 shows
		// no minus button.
		Assert.Contains ("achievementRateText: 33%", select);
		Assert.Contains ("[Scene2] 振り向いた", select);
		Assert.DoesNotContain ("Scene1", select);
		Assert.DoesNotContain ("StageMinusButton", select);
		// While stageComp marks no stage cleared, plus stays on stage 1. With two stages marked it
		// reaches stage 2, and one more click hides the plus button.
		Assert.Contains ("titleText: 第一章", Play.Do ("click StagePlusButton", "look"));
		Data.stageComp = new[] { 1, 1, 0 };
		Assert.Contains ("titleText: 第二章", Play.Do ("click StagePlusButton", "look"));
		Assert.DoesNotContain ("StagePlusButton", Play.Do ("click StagePlusButton", "look"));
		Play.Do ("click StageMinusButton", "click StageMinusButton");
		Play.Run (0.1f);
		Play.Do ("click Scene2");
		Assert.Contains ("video played", Play.Do ("click DialogDecide"));
		Play.Run (1);
		Assert.Equal (new[] { 1, 2 }, new[] { Data.stage, Data.scene });
		Assert.Contains ("text: 美咲は振り向いてしまった。", Play.Do ("look"));
		Assert.Contains ("[ad] nend interstitial shown", Play.Do ("click StageSelectButton", "click BackButton"));
		Assert.DoesNotContain ("titleText", Play.Do ("look"));
	}

	[Fact]
	public void FadesClearTheCoversAndSoundPlaysAtTheCamera () {
		// Starting with only 1.1 seconds leaves the splash cover partway through its fade, so its
		// alpha lies between 0.1 and 0.9. By 1.5 seconds later the cover object is gone.
		Play.Start (seconds: 1.1f);
		float cover = GameObject.Find ("frontFade").GetComponent<Image> ().color.a;
		Assert.InRange (cover, 0.1f, 0.9f);
		Play.Run (1.5f);
		Assert.Null (GameObject.Find ("frontFade"));

		Play.StartAt (1, 1);
		Image fade = GameObject.Find ("Fade").GetComponent<Image> ();
		Assert.Equal (1f, fade.color.a);
		Play.Run (3);
		Assert.Equal (0f, fade.color.a);
		Play.TapThrough ();
		Assert.Contains ("[sound] select at (0, 0, 0)", Play.Do ("click select2"));
	}
}
