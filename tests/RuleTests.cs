// The rules, branches and error paths that the jobs rest on, related cases grouped.
using System;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
	[Fact]
	public void GameLayer_LeavingTheFieldLeftRightOrBelowIsAMiss()
	{
		Boot();
		// The ball is placed just past the left edge, past the right edge and below the field,
		// with the stage reloaded each time.
		foreach ((float x, float y) in new[] { (-3.6f, 0f), (3.6f, 0f), (0f, -4.5f) })
		{
			Stage(1);
			Do("wait 1.2");
			GameLayer layer = Get<GameLayer>("GameCamera");
			Assert.True(layer.IsSound());
			Get<Rigidbody2D>("BallObj").transform.position = new Vector3(x, y);
			// One frame is enough to notice that the ball has left the field.
			Frames(1);
			Assert.False(layer.IsSound());
		}
	}

	[Fact]
	public void GameLayer_VerticalMovementResetsTheStopCountAndMoreThan20StillFramesMiss()
	{
		Boot();
		Stage(1);
		Do("wait 1.2");
		GameLayer layer = Get<GameLayer>("GameCamera");
		Rigidbody2D ball = Get<Rigidbody2D>("BallObj");
		// A kinematic ball with zero velocity stays still, frame after frame.
		ball.isKinematic = true;
		ball.velocity = Vector2.zero;
		Frames(15);
		// One frame of vertical movement resets the still count; 20 still frames keep play, and
		// the 21st misses.
		ball.velocity = new Vector2(0f, 1f);
		Frames(1);
		ball.velocity = Vector2.zero;
		Frames(20);
		Assert.True(layer.IsSound());
		Frames(1);
		Assert.False(layer.IsSound());
	}

	[Fact]
	public void GameLayer_AClearAfterAMissIsIgnoredAnOldStageKeepsTheMaxAndStage20LeadsToTheEnding()
	{
		PlayerPrefs.SetInt(Util.DB_MAX_STAGE_NO, 5);
		Boot();
		Stage(2);
		Do("wait 1.2");
		// A miss forced before the goal makes the clear silent, and the result still follows.
		Get<GameLayer>("GameCamera").GameOver();
		Do("hit BallObj Goal", "wait 1.9");
		Assert.Equal(0, Count("[sound] power32"));
		Assert.Equal("ResultLayer", Scene);
		Stage(2);
		Do("wait 1.2", "hit BallObj Goal");
		// Clearing stage 2 leaves a saved max of 5 as it is, since that is higher.
		Assert.Equal(5, PlayerPrefs.GetInt(Util.DB_MAX_STAGE_NO, 1));
		Stage(20);
		Do("wait 1.4", "hit BallObj Goal", "wait 1.6");
		// Clearing stage 20 saves 21 and opens the ending instead of the select screen.
		Assert.Equal(21, PlayerPrefs.GetInt(Util.DB_MAX_STAGE_NO, 1));
		Assert.Equal("ClearLayer", Scene);
	}

	// MoveTate on BlockRed of stages 6 (range 1.5) and 8 (-1.5); MoveYoko on stage 7's BlockBlue
	// (1.5) and BlockYellow (-1.5).
	[Theory]
	[InlineData(6, "BlockRed", 8, "BlockRed", true)]
	[InlineData(7, "BlockBlue", 7, "BlockYellow", false)]
	public void Movers_SlideTowardTheirRangeReverseMidwayAndHaltShortOfTheLimit(int stage, string block, int negativeStage, string negativeBlock, bool vertical)
	{
		Boot();
		Stage(stage);
		float start = Along(block, vertical);
		// The block moves 0.05 per frame: +0.5 after 10 frames. A second press turns it back, so 4
		// frames later it is at +0.3. A third press sends it forward to stop between 1.45 and 1.5,
		// short of the range.
		Press(block);
		Frames(10);
		Assert.Equal(start + 0.5f, Along(block, vertical), 3);
		Press(block);
		Frames(4);
		Assert.Equal(start + 0.3f, Along(block, vertical), 3);
		Press(block);
		Frames(60);
		Assert.InRange(Along(block, vertical), start + 1.45f - 0.001f, start + 1.5f + 0.001f);
		Stage(negativeStage);
		start = Along(negativeBlock, vertical);
		Press(negativeBlock);
		Frames(10);
		Assert.Equal(start - 0.5f, Along(negativeBlock, vertical), 3);
		Frames(60);
		Assert.InRange(Along(negativeBlock, vertical), start - 1.5f - 0.001f, start - 1.45f + 0.001f);
	}

	private static float Along(string block, bool vertical)
	{
		Vector3 position = Obj(block).transform.position;
		return vertical ? position.y : position.x;
	}

	private static void Press(string block)
	{
		MoveTate tate = Get<MoveTate>(block);
		// Each block has a MoveTate or, failing that, a MoveYoko, and pressing calls its BtnMove.
		Action press = tate != null ? tate.BtnMove : Get<MoveYoko>(block).BtnMove;
		press();
	}

	[Fact]
	public void TitleLayer_AFailedFetchShowsTheLocalIconsWithStoreUrlsByPlatform()
	{
		// A 500 reply makes the title fall back to its local icons, with the new marker hidden.
		using (Server server = new Server(path => (500, "down")))
		{
			Serve(server.Base);
			Boot();
			Do("wait 0.1", "call BtnIcon 0");
		}
		TitleLayer title = Get<TitleLayer>("Main Camera");
		Assert.Equal("ﾊﾟﾜｰｼｮﾍﾞﾙ", title._iconNameList[0].text);
		Assert.Equal("LocalIcon4", title._iconList[3].texture.name);
		Assert.True(title._iconList[3].gameObject.activeSelf);
		Assert.False(title._iconNew.gameObject.activeSelf);
		Assert.Contains("[url] https://itunes.apple.com/app/apple-store/id1436804403?pt=000000&ct=ic&mt=8", Printed);
		Application.platform = RuntimePlatform.Android;
		// A fresh unused port also fails, and on Android the fallback links go to the Android
		// store.
		Serve("http://127.0.0.1:" + FreePort());
		Boot();
		Do("wait 0.1", "call BtnIcon 3");
		Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.stack2", Printed);
	}

	[Fact]
	public void CanvasBase_ASecondPressBeforeTheLoadIsIgnored()
	{
		Boot();
		// A second press within 0.1 s, before the load, is ignored: one sound, and only the first
		// target loads.
		Do("call GoSelect", "wait 0.1", "call GoHelp");
		Assert.Equal("TitleLayer", Scene);
		Do("wait 0.5");
		Assert.Equal("SelectLayer", Scene);
		Assert.Equal(1, Count("[sound] cursor27"));
	}

	[Fact]
	public void SelectLayer_AtFirstOnlyStage1IsOpenAndALockedButtonDoesNothing()
	{
		Boot();
		Do("call GoSelect", "wait 0.3");
		// With no saved max, only stage 1 is open (red); a locked button neither sounds nor loads.
		Assert.Equal(("red", "1"), Shown("Btn1"));
		Assert.Equal(("key", ""), Shown("Btn2"));
		ClearPrinted();
		Do("click Btn2", "wait 0.3");
		Assert.Equal("SelectLayer", Scene);
		Assert.DoesNotContain("[sound]", Printed);
	}
}
