// One test for each job of design.md, played through player's scenes and commands.
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from the state the Play constructor sets (no saved prefs, iPhone platform, a
/// 640x1136 screen, and an icon list address that refuses connections) and drives the game only
/// through commands and Play's helpers.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void BootMakesTheKeptManagersThenShowsTheTitle()
	{
		Boot();
		CommonManager common = CommonManager.GetInstance();
		AudioManager audio = AudioManager.GetInstance();
		AdManager ad = AdManager.GetInstance();
		// Boot alone lands on the title scene, with the stage number at 1.
		Assert.Equal("TitleLayer", Scene);
		Assert.Equal(1, common.GetStageNo());
		// The iOS ad ids appear because the constructor sets the platform to IPhonePlayer before
		// booting.
		Assert.Contains("[ad] init YOUR_IOS_ADMOB_APP_ID", Printed);
		Assert.Contains("[ad] banner YOUR_IOS_BANNER_UNIT_ID", Printed);
		// The load follows the button sound after a delay: 0.3 s of waiting is enough for it,
		// while 0.1 s is not (see CanvasBase_ASecondPressBeforeTheLoadIsIgnored).
		Do("call GoSelect", "wait 0.3");
		Assert.Equal("SelectLayer", Scene);
		Assert.True(common != null && audio != null && ad != null);
		Assert.Contains("[sound] cursor27", Printed);
	}

	[Fact]
	public void TheServedIconListShowsItsFirstLineAndThreeOthersByWeight()
	{
		// Fields are key, image URL, store URL, name, then two numbers. The expected outcome is
		// that the colorbox line is left out, first takes slot 0, e (last number 0) is never
		// picked, and the two-word line adds nothing. That leaves slots 1 to 3 as B, C and D in
		// some order.
		string list = "colorbox http://x/img/own.png https://store.example/own Own 1 9\n"
			+ "first http://x/img/first.png https://store.example/first First 1 1\n"
			+ "b http://x/img/b.png https://store.example/b B 0 1\n"
			+ "c http://x/img/c.png https://store.example/c C 0 2\n"
			+ "d http://x/img/d.png https://store.example/d D 0 3\n"
			+ "e http://x/img/e.png https://store.example/e E 0 0\n"
			+ "short line\n";
		// The list path gets the list and every other path gets "image " plus that path, so each
		// icon's texture bytes show which URL was fetched.
		using (Server server = new Server(path => (200, path == "/icon/txt/list_ios.txt" ? list : "image " + path)))
		{
			// The address must be set before Boot, because the title asks for the list while it
			// starts.
			Serve(server.Base);
			Boot();
			// The short wait lets the list and images arrive while the server is still open;
			// leaving the using block closes it.
			Do("wait 0.1");
		}
		TitleLayer title = Get<TitleLayer>("Main Camera");
		string[] names = title._iconNameList.Select(t => t.text).ToArray();
		Assert.Equal("First", names[0]);
		// Slots after the first are picked in random order, so they are sorted before the
		// comparison.
		Assert.Equal(new[] { "B", "C", "D" }, names.Skip(1).OrderBy(n => n));
		for (int i = 0; i < 4; i++)
		{
			Assert.True(title._iconList[i].gameObject.activeSelf);
			// For example, name B gives "image /img/b.png", the path in b's image URL.
			Assert.Equal("image /img/" + names[i].ToLowerInvariant() + ".png", Encoding.UTF8.GetString(((Texture2D)title._iconList[i].texture).data));
		}
		// The new marker shows when the served list loaded, unlike the local fallback where it
		// stays hidden.
		Assert.True(title._iconNew.gameObject.activeSelf);
		Do("call BtnIcon 0");
		Assert.Contains("[url] https://store.example/first", Printed);

		// Fewer other apps than free slots: the title shows those it has and leaves the rest hidden.
		string few = "first http://x/img/first.png https://store.example/first First 1 1\n"
			+ "b http://x/img/b.png https://store.example/b B 0 2\n";
		// Only one app besides first is served, so slot 1 fills and slots 2 and 3 stay hidden.
		using (Server server = new Server(path => (200, path == "/icon/txt/list_ios.txt" ? few : "image")))
		{
			Serve(server.Base);
			Boot();
			Do("wait 0.1");
		}
		title = Get<TitleLayer>("Main Camera");
		Assert.Equal(new[] { "First", "B" }, title._iconNameList.Take(2).Select(t => t.text));
		Assert.True(title._iconList[1].gameObject.activeSelf);
		Assert.False(title._iconList[2].gameObject.activeSelf);
	}

	[Fact]
	public void PolicyAndStoreOpenTheirUrlsAfterTheButtonSound()
	{
		Boot();
		Do("call GoPolicy");
		Assert.Contains("[sound] cursor27", Printed);
		// The URL is not opened at the press, only after the button sound's delay, which the 0.2 s
		// waits cover.
		Assert.DoesNotContain("[url]", Printed);
		Do("wait 0.2", "call GoStore", "wait 0.2");
		Assert.Contains("[url] https://apps.example/web/policy.html", Printed);
		Assert.Contains("[url] https://itunes.apple.com/jp/developer/example-developer/id000000000", Printed);
		// Switching the platform changes which store page GoStore opens.
		Application.platform = RuntimePlatform.Android;
		Do("call GoStore", "wait 0.2");
		Assert.Contains("[url] https://apps.example/web/android.html", Printed);
	}

	[Fact]
	public void ScreenChangesLoadTheirScenesWithTheButtonSoundUnlessSilent()
	{
		Boot();
		// Each entry is the method, the scene it must load and whether the cursor sound plays.
		// GoGameResult reaches Stage1 because the stage number is still 1 after boot.
		var changes = new[]
		{
			("GoSelect", "SelectLayer", true), ("GoTitle", "TitleLayer", true), ("GoEdit", "EditLayer", true),
			("GoHelp", "HelpLayer", true), ("GoResult", "ResultLayer", true), ("GoFromHelp", "EditLayer", true),
			("GoClear", "ClearLayer", false), ("GoSelectSilent", "SelectLayer", false),
			("GoResultSilent", "ResultLayer", false), ("GoGameResult", "Stage1", true),
		};
		foreach (var (method, scene, sound) in changes)
		{
			// Clearing the output makes the sound check see only this change.
			ClearPrinted();
			Do("call " + method, "wait 0.3");
			Assert.Equal(scene, Scene);
			Assert.Equal(sound, Printed.Contains("[sound] cursor27"));
		}
	}

	[Fact]
	public void SelectUnlocksStagesUpToTheSavedMaxAndShowsTheNewestRed()
	{
		// A saved max of 3 with help already seen, so stage buttons lead straight to their stage.
		PlayerPrefs.SetInt(Util.DB_MAX_STAGE_NO, 3);
		PlayerPrefs.SetInt(Util.DB_HELP_LAYER, 1);
		Boot();
		Do("call GoSelect", "wait 0.3");
		// Stages below the max show the plain sprite, the max shows red, and stages above it show
		// the key with no number.
		Assert.Equal(("btn", "2"), Shown("Btn2"));
		Assert.Equal(("red", "3"), Shown("Btn3"));
		Assert.Equal(("key", ""), Shown("Btn4"));
		Do("click Btn2", "wait 0.3");
		Assert.Equal("Stage2", Scene);
	}

	[Fact]
	public void TheFirstGameGoesThroughHelpAndLaterOnesStartDirectly()
	{
		Boot();
		// With fresh prefs the first game opens Help and records that help was seen.
		Do("call GoSelect", "wait 0.3", "call GoGame 2", "wait 0.3");
		Assert.Equal("HelpLayer", Scene);
		Assert.Equal(1, PlayerPrefs.GetInt(Util.DB_HELP_LAYER, 0));
		// Leaving help goes on to the stage that was chosen, here Stage2.
		Do("call GoFromHelp", "wait 0.3");
		Assert.Equal("Stage2", Scene);
		Do("call GoSelect", "wait 0.3", "call GoGame 2", "wait 0.3");
		Assert.Equal("Stage2", Scene);
	}

	[Fact]
	public void TheStageHoldsTheBallThenReleasesItAndMissesOnceItLeavesTheField()
	{
		Boot();
		// Stage(2) returns with the ball still held, so the timings below count from there.
		Stage(2);
		Assert.Equal(2, CommonManager.GetInstance().GetStageNo());
		Rigidbody2D ball = Get<Rigidbody2D>("BallObj");
		GameLayer layer = Get<GameLayer>("GameCamera");
		// The ball stays kinematic at x = -3.5 through 0.8 s more and is released by 1.1 s, when
		// IsSound reports play.
		Do("wait 0.8");
		Assert.True(ball.isKinematic);
		Assert.Equal(-3.5f, ball.transform.position.x);
		Do("wait 0.3");
		Assert.False(ball.isKinematic);
		Assert.True(layer.IsSound());
		// With no button pressed, the ball leaves the field within 1.5 s: the miss sound plays and
		// MojiMiss shows at a scale of about 1.17.
		Do("wait 1.5");
		Assert.Contains("[sound] fm007", Printed);
		Assert.True(Obj("MojiMiss").activeSelf);
		Assert.Equal(1.17f, Obj("MojiMiss").transform.localScale.x, 3);
		Do("wait 1.7");
		Assert.Equal("ResultLayer", Scene);
	}

	[Fact]
	public void TouchingTheGoalInPlayClearsOnceUnlocksTheNextStageAndGoesToSelect()
	{
		Boot();
		Stage(1);
		// The ball must be in play (1.2 s) before the goal counts; the clear sets the velocity to
		// (2.5, 0).
		Do("wait 1.2", "hit BallObj Goal");
		Rigidbody2D ball = Get<Rigidbody2D>("BallObj");
		Assert.Equal((2.5f, 0f), (ball.velocity.x, ball.velocity.y));
		// A second goal contact does not clear again: the ball is falling, and power32 plays only
		// once.
		Do("wait 0.1", "hit BallObj Goal");
		Assert.True(ball.velocity.y < 0f);
		Assert.Equal(1, Count("[sound] power32"));
		Assert.True(Obj("MojiClear").activeSelf);
		// Clearing stage 1 raises the saved max to stage + 1 = 2.
		Assert.Equal(2, PlayerPrefs.GetInt(Util.DB_MAX_STAGE_NO, 1));
		Do("wait 1.6");
		Assert.Equal("SelectLayer", Scene);
	}

	[Fact]
	public void EachStagesButtonsMoveTheirBlocksAsTheStageSays()
	{
		// stage, button, then the block and: v (velocity), w (angular velocity), or the way it slides;
		// a button alone has an empty handler.
		string[] expected =
		{
			"1 BtnBlue BlockBlue v 0 4", "1 BtnYellow", "1 BtnRed",
			"2 BtnBlue BlockBlue v 0 10", "2 BtnYellow BlockYellow40 v 0 10", "2 BtnRed",
			"3 BtnBlue BlockBlueFlip v 4.5 4.5", "3 BtnYellow BlockYellow x+", "3 BtnRed",
			"4 BtnBlue BlockBlue v 0 6.1", "4 BtnYellow BlockYellow y+", "4 BtnRed",
			"5 BtnBlue BlockBlue y+", "5 BtnYellow BlockYellow y-", "5 BtnRed BlockRed y-",
			"6 BtnBlue BlockBlueFlip v -2.5 2.5", "6 BtnYellow BlockYellowFlip v 2.5 2.5", "6 BtnRed BlockRed y+",
			"7 BtnBlue BlockBlue x+", "7 BtnYellow BlockYellow x-", "7 BtnRed BlockRed x+",
			"8 BtnBlue BlockBlue v 0 5.5", "8 BtnYellow BlockYellow v 6.5 2.5", "8 BtnRed BlockRed y-",
			"9 BtnBlue BlockBlue x+", "9 BtnYellow BlockYellow v -3 3", "9 BtnRed BlockRed x-",
			"10 BtnBlue BlockBlue w 150", "10 BtnYellow BlockYellow w -150", "10 BtnRed",
			"11 BtnBlue BlockBlue v 8.2 0", "11 BtnYellow BlockYellow v 2 0", "11 BtnRed",
			"12 BtnBlue BlockBlue v 0 3.5", "12 BtnYellow BlockYellow v 0 7", "12 BtnRed BlockRed v -3 0",
			"13 BtnBlue BlockBlue v 0 7", "13 BtnYellow BlockYellow w -150", "13 BtnRed BlockRed y+",
			"14 BtnBlue BlockBlue v -2 0", "14 BtnYellow BlockYellow v 0 7", "14 BtnRed BlockRed v 0 3",
			"15 BtnBlue BlockBlue v 0 3", "15 BtnYellow BlockYellow v 0 3", "15 BtnRed BlockRed v 0 -3",
			"16 BtnBlue BlockBlue w 150", "16 BtnYellow BlockYellow v -3 0", "16 BtnRed BlockRed v 3 0",
			"17 BtnBlue BlockBlue v -3 5", "17 BtnYellow BlockYellow v 5 0", "17 BtnRed BlockRed v -3 0",
			"18 BtnBlue BlockBlue v 0 6", "18 BtnYellow BlockYellow v -5 0", "18 BtnRed BlockRed y-",
			"19 BtnBlue BlockBlue v 0 4.2", "19 BtnYellow BlockYellow v 0 5.35", "19 BtnRed BlockRed v 0 -6",
			"20 BtnBlue BlockBlue v 3 0", "20 BtnYellow BlockYellow v 0 6.5", "20 BtnRed BlockRed v -5 0",
		};
		Boot();
		foreach (string line in expected)
		{
			string[] word = line.Split(' ');
			// A stage loads only when the stage number changes, so a stage's three buttons run one
			// after another in the same scene and its blocks keep their earlier moves.
			if (Scene != "Stage" + word[0])
			{
				Stage(int.Parse(word[0]));
			}
			ClearPrinted();
			// The position is read only for entries that name a block, as the slide checks compare
			// it after the press.
			Vector3 before = word.Length > 2 ? Obj(word[2]).transform.position : default;
			Do("call " + word[1]);
			// Three frames give the press time to move the block.
			Frames(3);
			// Only buttons that move a block play a sound; an empty handler stays silent.
			Assert.True(Printed.Contains("[sound]") == word.Length > 2, line);
			if (word.Length == 2)
			{
				continue;
			}
			Rigidbody2D block = Get<Rigidbody2D>(word[2]);
			Vector3 after = block.transform.position;
			// A slide entry's first letter picks the axis and its second the sign: "3 BtnYellow
			// BlockYellow x+" needs after.x minus before.x above 0.
			float moved = word[3][0] == 'x' ? after.x - before.x : after.y - before.y;
			// "v" entries need the exact velocity, e.g. (4.5, 4.5) for stage 3's BlockBlueFlip;
			// "w" entries need the exact angular velocity.
			bool done = word[3] == "v" ? block.velocity.x == Program.Number(word[4]) && block.velocity.y == Program.Number(word[5])
				: word[3] == "w" ? block.angularVelocity == Program.Number(word[4])
				: word[3][1] == '+' ? moved > 0f : moved < 0f;
			Assert.True(done, line);
		}
	}

	[Fact]
	public void EverySixthResultVisitShowsTheReloadedInterstitialAndReplayRestartsTheStage()
	{
		Boot();
		Stage(3);
		// Integer division gives the expected count: visits 1 to 5 give 0, 6 to 11 give 1, and 12
		// gives 2.
		for (int visit = 1; visit <= 12; visit++)
		{
			Do("call GoResult", "wait 0.3");
			Assert.Equal(visit / 6, Count("[ad] interstitial YOUR_IOS_INTERSTITIAL_UNIT_ID"));
		}
		// The log line that a failed load produces must never appear while loads succeed.
		Assert.DoesNotContain("準備ができていない", Printed);
		// Replay from the result returns to the stage last played, Stage3.
		Do("call GoGameResult", "wait 0.3");
		Assert.Equal("Stage3", Scene);
	}

	[Fact]
	public void TheEndingClapsLaunchesTheBallAndSlidesTheRedBlockAfterItsDelay()
	{
		Boot();
		// The ending scene loads without the button sound and claps at once.
		Do("call GoClear", "wait 0.1");
		Assert.Contains("[sound] Clapping_short", Printed);
		Rigidbody2D ball = Get<Rigidbody2D>("BallObj");
		Rigidbody2D block = Get<Rigidbody2D>("BlockRed");
		Assert.Equal(2.2f, ball.velocity.x);
		Assert.True(ball.velocity.y < -4f);
		// The red block is still at 3.2 s and slides at -6 by 3.5 s.
		Do("wait 3.2");
		Assert.Equal(0f, block.velocity.x);
		Do("wait 0.3");
		Assert.Equal(-6f, block.velocity.x);
		// In the ending the goal sets the velocity to (2.2, 0), and a second goal contact keeps y
		// at 0, unlike the stages.
		Do("hit BallObj BlockRed 0.005", "hit BallObj Goal");
		Assert.Equal((2.2f, 0f), (ball.velocity.x, ball.velocity.y));
		Do("wait 0.1", "hit BallObj Goal");
		Assert.Equal(0f, ball.velocity.y);
		Assert.Equal(2, Count("[sound] ball"));
	}

	[Fact]
	public void LayerBaseLetterboxesAWideScreenAndEnlargesTheViewOfATallOne()
	{
		// 768x1024 is wider than 640x1136. Width = (1024 × 640 / 1136) / 768 ≈ 0.7512 and x = (1 −
		// 0.7512) / 2 ≈ 0.1244, while the view size stays at 5.68.
		Screen.SetResolution(768, 1024, false);
		Boot();
		Camera camera = Get<Camera>("Main Camera");
		Assert.Equal((0.1244f, 0.7512f), (Round(camera.rect.x), Round(camera.rect.width)));
		Assert.Equal(5.68f, camera.orthographicSize);
		// A taller screen keeps the full width and scales the size by (2436/1125) / (1136/640) ≈
		// 1.22, giving about 6.93.
		Screen.SetResolution(1125, 2436, false);
		Boot();
		camera = Get<Camera>("Main Camera");
		Assert.Equal((0f, 1f), (camera.rect.x, camera.rect.width));
		Assert.Equal(5.68f * (2436f / 1125f) / (1136f / 640f), camera.orthographicSize, 4);
	}

	private static float Round(float value)
	{
		// Rounding to four places lets the float ratios compare exactly.
		return (float)System.Math.Round(value, 4);
	}

	[Fact]
	public void TheAndroidBackKeyGoesToTheResultInAStageAndQuitsElsewhere()
	{
		Boot();
		Stage(1);
		// On iPhone the Escape key does nothing.
		Do("key Escape", "wait 0.1");
		Assert.Equal("Stage1", Scene);
		Application.platform = RuntimePlatform.Android;
		// On Android, Escape in a stage opens the result, and Escape on another scene quits and
		// prints [quit].
		Do("key Escape", "wait 0.1");
		Assert.Equal("ResultLayer", Scene);
		Assert.False(Engine.HasQuit);
		Do("key Escape", "wait 0.1");
		Assert.True(Engine.HasQuit);
		Assert.Contains("[quit]", Printed);
	}

	[Fact]
	public void InPlayABallContactAboveTheThresholdPlaysTheBallSound()
	{
		Boot();
		Stage(1);
		// The first hit comes before release and is silent; in play a strength of 0.005 stays
		// silent and 0.006 plays the ball sound.
		Do("hit BallObj BlockBlue", "wait 1.2", "hit BallObj BlockBlue 0.005", "hit BallObj BlockBlue 0.006");
		Assert.Equal(1, Count("[sound] ball"));
	}

	[Fact]
	public void AFailedInterstitialLoadIsLoggedAndTheNextResultVisitRequestsAgain()
	{
		// Set before Boot so the load at boot fails; the first result visit then finds no ad, logs
		// that, and requests again, failing a second time.
		GoogleMobileAds.Api.InterstitialAd.LoadFails = true;
		Boot();
		Assert.Equal(1, Count("[log] AdMob 広告ロード 失敗"));
		Do("call GoResult", "wait 0.3");
		Assert.Equal(1, Count("[log] AdMob 全画面広告の準備ができていない"));
		Assert.Equal(2, Count("[log] AdMob 広告ロード 失敗"));
		GoogleMobileAds.Api.InterstitialAd.LoadFails = false;
		// Once loads work, visits 2 to 6 make visit 6 the sixth, so exactly one interstitial
		// shows.
		for (int visit = 2; visit <= 6; visit++)
		{
			Do("call GoResult", "wait 0.3");
		}
		Assert.Equal(1, Count("[ad] interstitial YOUR_IOS_INTERSTITIAL_UNIT_ID"));
	}
}
