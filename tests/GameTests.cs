/*
 * A test for each thing the game does, run through the player as it builds the scenes and runs the
 * frames, then the rules that those rest on. The game's statics and the engine's are shared, so the
 * tests run one after another.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor runs before every test. The statics
/// of the engine and the game, such as Time.time and MainScript.screen_mode, carry over from
/// earlier tests.
/// </summary>
public class GameTests
{
	StringWriter output = new StringWriter();
	Player player = new Player();

	public GameTests() {
		Console.SetOut(output);
		Application.isEditor = Application.quitting = false;
	}

	/// <summary>
	/// screen_mode is static and may still hold an earlier test's screen, so it is set to home
	/// before the load. One frame then runs Start, Update and the first OnGUI.
	/// </summary>
	void Home() {
		MainScript.screen_mode = MainScript.SCREEN_HOME;
		player.LoadLevel("gamescreen");
		player.Frame();
	}

	void Play(string button) {
		Home();
		// These points lie inside the Single and Multi buttons of the home screen.
		player.Do(button == "Single" ? "click 240 92" : "click 240 127");
		player.Frame();
	}

	/// <summary>
	/// Each goal is followed by 240 frames, which is 4 s at 1/60 s a frame. That is more than the
	/// 235 frames after which the goal test sees the kick-off.
	/// </summary>
	void Score(string goal, int times) {
		for (int i = 0; i < times; i++) {
			player.Do("goal " + goal);
			player.Do("frames 240");
		}
	}

	bool Drew(string text) => GUI.drawn.Any(line => line.Contains(text));
	cameraScript Game => player.Find("Main Camera").GetComponent(typeof(cameraScript)) as cameraScript;
	charaScript Chara(string path) => player.Find(path).GetComponent(typeof(charaScript)) as charaScript;
	Vector3 Velocity(string path) => player.Find(path).GetComponent(typeof(Rigidbody)) is Rigidbody body ? body.velocity : Vector3.zero;
	Texture2D Skin(string path) => player.Find(path).renderer.material.mainTexture;
	/// <summary>
	/// Splitting on the text gives one piece more than its non-overlapping occurrences, so two
	/// Toast lines give three pieces.
	/// </summary>
	int Count(string text) => output.ToString().Split(text).Length - 1;

	[Fact]
	public void Splash_FadesInWhileTheLogoIsVisibleThenLoadsTheGameScreen() {
		player.LoadLevel("splash");
		Light light = player.Find("light").GetComponent(typeof(Light)) as Light;
		// After 100 frames the light is at 0.2, and the level changes between the 330th and the
		// 350th frame.
		player.Do("frames 100");
		Assert.Equal(0.2f, light.intensity, 3);
		player.Do("frames 230");
		Assert.Equal("splash", player.level);
		player.Do("frames 20");
		Assert.Equal("gamescreen", player.level);
	}

	[Fact]
	public void Splash_AClickSkipsTheFade_AHiddenLogoHoldsIt() {
		player.LoadLevel("splash");
		player.Do("click 10 10");
		// A click and 92 frames are enough, well short of the 350 frames the untouched fade needs.
		player.Do("frames 92");
		Assert.Equal("gamescreen", player.level);

		player.LoadLevel("splash");
		// With the logo hidden, neither Escape nor 200 frames moves the light off 0.5 or leaves
		// the splash.
		player.Find("logo").renderer.isVisible = false;
		player.Do("key Escape");
		player.Do("frames 200");
		Assert.Equal(0.5f, (player.Find("light").GetComponent(typeof(Light)) as Light).intensity);
		Assert.Equal("splash", player.level);
	}

	[Fact]
	public void GameScreen_StartsHomeWithAdsAndHidesTeamsAndBall_NoAdsInTheEditor() {
		Home();
		Assert.Equal(1, Count("Ads shown"));
		Assert.False(player.Find("group_1").active || player.Find("group_2").active || player.Find("ball").active);
		Assert.True(Drew("texture logo") && Drew("button btn_single") && Drew("button btn_multi"));

		// Play calls Home again, so in the editor neither the reload nor the game start shows ads,
		// and the count stays at 1.
		Application.isEditor = true;
		Play("Single");
		Assert.Equal(1, Count("Ads shown"));
	}

	[Fact]
	public void Home_SingleStartsAgainstTheComputer_MultiAgainstPlayer2() {
		Play("Single");
		Assert.Equal(MainScript.SCREEN_GAME, MainScript.screen_mode);
		Assert.Equal(MainScript.MODE_SINGLE, MainScript.play_mode);
		Assert.True(Drew("label \"Player 1\"") && Drew("label \"COM\""));

		Play("Multi");
		Assert.Equal(MainScript.MODE_MULTI, MainScript.play_mode);
		Assert.True(Drew("label \"Player 2\""));
	}

	[Fact]
	public void KickOff_StartsAtNilWithTheWhistleAndTwoTeamsDressed() {
		Play("Single");
		Assert.True(player.Find("ball").active && player.Find("group_1").active);
		Assert.True(Drew("label \"0 : 0\" (0, 4, 480, 25) RGBA(1.000"));
		Assert.Equal("whistle_start", Game.whistle_sound.clip.name);
		Assert.True(Game.whistle_sound.isPlaying);
		Assert.Equal(2, Count("Ads shown"));
		Texture2D body = Skin("group_1/striker/body");
		Assert.NotSame(body, Skin("group_2/striker/body"));
		Assert.Same(body, Skin("group_1/back/body"));
		// The Player 1 label takes its colour from pixel (35, 35) of the team's body texture.
		Assert.True(Drew($"label \"Player 1\" (4, 4, 160, 25) {body.GetPixel(35, 35)}"));
	}

	[Fact]
	public void Costume_TwoDifferentTeams_TheBackWearsArm1AndLeg1WhereTheSkinDiffers() {
		Play("Single");
		bool seen = false;
		for (int i = 0; i < 200; i++) {
			Game.randomCostume();
			int[] teams = new[] { "group_1", "group_2" }.Select(g => Array.FindIndex(CostumeData.teams,
				t => Resources.Load("Parts/" + t + "/body") == Skin(g + "/striker/body"))).ToArray();
			Assert.NotEqual(teams[0], teams[1]);
			for (int g = 0; g < 2; g++) {
				string parts = "Parts/" + CostumeData.teams[teams[g]] + "/", group = "group_" + (g + 1);
				string skin = CostumeData.same_skin[teams[g]] ? "0" : "1";
				// seen makes sure the 200 draws met at least one team whose skin differs, so the
				// arm1 and leg1 case is also checked.
				seen |= skin == "1";
				Assert.Same(Resources.Load(parts + "arm0"), Skin(group + "/striker/left_arm"));
				Assert.Same(Resources.Load(parts + "arm" + skin), Skin(group + "/back/right_arm"));
				Assert.Same(Resources.Load(parts + "leg" + skin), Skin(group + "/back/right_leg/right_leg"));
				Assert.Same(Resources.Load(parts + "head1"), Skin(group + "/back/head"));
			}
		}
		Assert.True(seen);
	}

	[Fact]
	public void Single_TheJumpButtonKicksTeam1_Team2KicksAtRandomAndOnTheBall() {
		Play("Single");
		player.Do("hit group_2/striker ball");
		player.Do("hit group_1/striker ball");
		Assert.True(Velocity("group_2/striker").y > 0);
		Assert.Equal(0, Velocity("group_2/back").y + Velocity("group_1/striker").y);

		player.Do("click 450 290");
		Assert.True(Velocity("group_1/striker").y > 0 && Velocity("group_1/back").y > 0);
		player.Do("frames 160");
		Assert.True(Velocity("group_2/back").y > 0);
	}

	[Fact]
	public void Multi_ATouchOnEachButtonKicksThatTeamAndShowsItPressed() {
		Play("Multi");
		player.Do("touch 20 30");
		// A touch at y 30 presses the button drawn at y 271. On the 320-high screen, 320 - 30 =
		// 290 lies within 271 to 316, so touch y counts from the bottom.
		Assert.True(Drew("texture button_click (4, 271, 45, 45)"));
		Assert.True(Velocity("group_1/striker").y > 0 && Velocity("group_1/back").y > 0);
		Assert.Equal(0, Velocity("group_2/striker").y);
		player.Do("frames 160");
		// In Multi no computer plays team 2, so its back has not jumped after 160 frames. The
		// pressed texture is gone once the touch has ended.
		Assert.Equal(0, Velocity("group_2/back").y);
		Assert.False(Drew("button_click"));

		player.Do("touch 450 30");
		Assert.True(Drew("texture button_click (431, 271, 45, 45)"));
		Assert.True(Velocity("group_2/striker").y > 0 && Velocity("group_2/back").y > 0);
	}

	[Fact]
	public void Goal_ScoresForTheOtherSideWithApplauseThenKicksOffAfter3s() {
		Play("Single");
		Transform ball = player.Find("ball").transform, striker = player.Find("group_1/striker").transform;
		Vector3 place = striker.localPosition;
		// The ball is put beside the away goal and the striker moved away, so the kick-off can be
		// seen to reset both.
		ball.position = new Vector3(11, 1, 0);
		striker.localPosition = new Vector3(5, 5, 0);
		player.Do("goal away");
		player.Do("frames 20");
		// A goal in the away goal counts for the side shown left of the colon.
		Assert.True(Drew("label \"1 : 0\"") && Drew("label \"GOAL\"") && Drew("size 20"));
		Assert.StartsWith("applause", Game.applause_sound.clip.name);
		Assert.True(Game.applause_sound.isPlaying);
		// 220 frames after the goal the ball has not moved. By 235 frames it is back at (0, 5) and
		// a new whistle is playing.
		player.Do("frames 200");
		Assert.Equal(11, ball.position.x);
		player.Do("frames 15");
		Assert.False(Drew("GOAL"));
		Assert.Matches("whistle[01]", Game.whistle_sound.clip.name);
		Assert.Equal((0f, 5f), (ball.position.x, ball.position.y));
		Assert.Equal(place, striker.localPosition);

		player.Do("goal home");
		player.Do("frames 1");
		Assert.True(Drew("label \"1 : 1\""));
	}

	[Fact]
	public void GameOver_AtMaxGoalTheHomeSideWins_AdsHidden_MainMenuGoesHome() {
		Play("Single");
		// Up to max_goal - 1 goals the match goes on, and the next goal ends it and hides the ads.
		Score("away", MainScript.max_goal - 1);
		Assert.Equal(0, Count("Ads hidden"));
		Score("away", 1);
		Assert.Equal(1, Count("Ads hidden"));
		Assert.True(Drew("label \"Player 1\\nWIN\"") && Drew("button btn_rematch"));
		// A button whose background is named button would be the jump button, and it is not drawn
		// at game over.
		Assert.False(Drew("button button"));
		player.Do("click 170 300");
		Assert.Equal(MainScript.SCREEN_HOME, MainScript.screen_mode);
		Assert.False(player.Find("ball").active);
	}

	[Fact]
	public void GameOver_TheAwaySideWins_NoKickOffAfter_RematchStartsANewMatch() {
		Play("Multi");
		Score("home", MainScript.max_goal - 1);
		Transform ball = player.Find("ball").transform;
		// The ball is placed by the home goal, and it stays at x -11 for 300 frames after the last
		// goal, so no kick-off follows.
		ball.position = new Vector3(-11, 1, 0);
		player.Do("goal home");
		player.Do("frames 300");
		Assert.True(Drew("label \"Player 2\\nWIN\"") && Drew("label \"0 : 5\""));
		Assert.Equal(-11, ball.position.x);
		Assert.False(Game.whistle_sound.isPlaying);

		player.Do("click 300 300");
		player.Frame();
		Assert.True(Drew("label \"0 : 0\"") && Drew("texture button (4, 271"));
		Assert.Equal("whistle_start", Game.whistle_sound.clip.name);
	}

	[Fact]
	public void Escape_InAGameAsksThenGoesHome_AtHomeAsksThenQuits() {
		Play("Single");
		// Each key command takes two frames. In a game the first Escape only shows the toast and
		// the second goes home; at home the same two steps quit.
		player.Do("key Escape");
		Assert.Equal(1, Count("Toast: Press again to exit"));
		Assert.Equal(MainScript.SCREEN_GAME, MainScript.screen_mode);
		player.Do("key Escape");
		Assert.Equal(MainScript.SCREEN_HOME, MainScript.screen_mode);
		Assert.False(Game.bgm_sound.isPlaying || player.Find("group_1").active);
		player.Do("key Escape");
		Assert.False(player.quit);
		player.Do("key Escape");
		Assert.True(player.quit);
	}

	[Fact]
	public void Escape_TheConfirmationLapsesAfter2s_TheCupScreenGoesHome() {
		Play("Single");
		player.Do("key Escape");
		// 125 frames plus the key's two make just over 2 s, so the second Escape only asks again.
		player.Do("frames 125");
		player.Do("key Escape");
		Assert.Equal(MainScript.SCREEN_GAME, MainScript.screen_mode);
		Assert.Equal(2, Count("Toast"));

		// On the cup screen a single Escape goes home, with no toast.
		MainScript.screen_mode = MainScript.SCREEN_CUP;
		player.Do("key Escape");
		Assert.Equal(MainScript.SCREEN_HOME, MainScript.screen_mode);
		Assert.Equal(2, Count("Toast"));
	}

	[Fact]
	public void Music_TheSongBoxSlidesInStays3sAndOut_ANewSongWhenOneEnds() {
		Play("Single");
		string song = Game.bgm_sound.clip.name;
		int index = Array.IndexOf(MusicData.song, song);
		// The song box is the last thing drawn in each frame. At frame 90 it sits at x 4 and stays
		// there through frame 260, and by frame 350 it is off screen at x -160.
		player.Do("frames 90");
		Assert.Contains($"box \" {MusicData.song_name[index]}\\n by {MusicData.song_artist[index]}\\n", GUI.drawn.Last());
		Assert.EndsWith("(4, 37, 160, 60)", GUI.drawn.Last());
		player.Do("frames 170");
		Assert.EndsWith("(4, 37, 160, 60)", GUI.drawn.Last());
		player.Do("frames 90");
		Assert.EndsWith("(-160, 37, 160, 60)", GUI.drawn.Last());
		Assert.Equal(song, Game.bgm_sound.clip.name);
		player.Do("frames 15");
		Assert.NotEqual(song, Game.bgm_sound.clip.name);
		Assert.True(Game.bgm_sound.isPlaying);

		for (int i = 0; i < 50; i++) {
			song = Game.bgm_sound.clip.name;
			Game.randomSong();
			Assert.NotEqual(song, Game.bgm_sound.clip.name);
		}
	}

	[Fact]
	public void Ball_BackToTheCentreAfter15sUntouched_ATouchRestartsTheWait() {
		Play("Single");
		Transform ball = player.Find("ball").transform;
		ball.position = new Vector3(3, 1, 0);
		// 600 frames are 10 s, and the leg's touch restarts the wait, so 600 more frames leave the
		// ball at x 3. The next 310 frames make 910 frames, about 15.2 s since the touch, and
		// bring it back to (0, 5).
		player.Do("frames 600");
		player.Do("hit ball group_1/back/left_leg");
		player.Do("frames 600");
		Assert.Equal(3, ball.position.x);
		player.Do("frames 310");
		Assert.Equal((0f, 5f), (ball.position.x, ball.position.y));
	}

	[Fact]
	public void Ball_PushedAwayByALegOrALayer8Object_NotByTheBody() {
		Play("Multi");
		Transform ball = player.Find("ball").transform;
		// The body does not push the ball, but the lower right leg sets its speed to 10 along the
		// line from leg to ball. The head, on layer 8, pushes it as well, so the speed is no
		// longer 10.
		player.Do("hit ball group_1/back/body");
		Assert.Equal(Vector3.zero, Velocity("ball"));
		player.Do("hit ball group_2/striker/right_leg/right_leg");
		Vector3 away = ball.position - player.Find("group_2/striker/right_leg/right_leg").transform.position;
		Assert.Equal(10, Velocity("ball").magnitude, 3);
		Assert.Equal(10 / away.magnitude * away.x, Velocity("ball").x, 3);
		player.Do("hit ball group_1/striker/head");
		Assert.NotEqual(10, Velocity("ball").magnitude, 1);
	}

	[Fact]
	public void Kick_JumpsOnlyWhenGroundedAndSwingsTheRightLegUntilPast70Degrees() {
		Play("Multi");
		player.Do("touch 20 30");
		player.Do("touch 450 30");
		// After 5 frames, both kicked players have the right leg at 75 degrees, past 70, and a
		// speed of 12.
		player.Do("frames 5");
		foreach (string chara in new[] { "group_1/striker", "group_2/back" }) {
			Assert.Equal(75, player.Find(chara + "/right_leg").transform.localEulerAngles.z, 2);
			Assert.Equal(12, Velocity(chara).magnitude, 3);
		}
		charaScript striker = Chara("group_1/striker");
		// Of these two kicks only one adds a jump of 12, taking the speed from 12 to 24.
		striker.doKick();
		striker.doKick();
		Assert.Equal(24, Velocity("group_1/striker").magnitude, 3);
	}

	[Fact]
	public void Players_PainOnlyBetweenTheTwoTeams() {
		Play("Multi");
		// A team mate or the ball brings no pain sound, while a player of the other team brings
		// one on both players.
		player.Do("hit group_1/striker group_1/back");
		player.Do("hit group_1/striker ball");
		Assert.False(player.Find("group_1/striker").GetComponent(typeof(AudioSource)) is AudioSource { isPlaying: true });
		player.Do("hit group_1/striker group_2/back");
		foreach (string chara in new[] { "group_1/striker", "group_2/back" }) {
			AudioSource audio = player.Find(chara).GetComponent(typeof(AudioSource)) as AudioSource;
			Assert.True(audio.isPlaying);
			Assert.StartsWith("pain", audio.clip.name);
		}
	}

	[Fact]
	public void Players_ResetPosAndTheCenterOfMassChecker() {
		Play("Multi");
		charaScript back = Chara("group_2/back");
		Transform leg = player.Find("group_2/back/right_leg").transform, checker = player.Find("group_2/back/checker").transform;
		Vector3 place = back.transform.localPosition;
		back.transform.localPosition = new Vector3(1, 9, 0);
		leg.localEulerAngles = new Vector3(0, 0, 60);
		// resetPos restores the start place and the yaw of 180, straightens the leg and leaves the
		// tilt within 50 degrees of upright.
		back.resetPos();
		Assert.Equal(place, back.transform.localPosition);
		Assert.Equal(0, leg.localEulerAngles.z, 3);
		Assert.Equal(180, back.transform.eulerAngles.y, 3);
		float tilt = back.transform.eulerAngles.z;
		Assert.True(tilt <= 50 || tilt >= 310);
		Assert.False(back.isMayJump());

		player.Frame();
		Assert.False(checker.gameObject.active);
		// The checker stays hidden until checkCOM is set. It then sits at the rigidbody's world
		// centre of mass, whose local y is -1.8, and with rig_test FOOT it sits at the right leg.
		back.checkCOM = true;
		player.Frame();
		Assert.True(checker.gameObject.active);
		Assert.Equal(-1.8f, back.rigidbody.centerOfMass.y);
		Assert.Equal(0, (back.rigidbody.worldCenterOfMass - checker.position).magnitude, 4);
		back.rig_test = rig_list.FOOT;
		player.Frame();
		Assert.Equal(0, (leg.position - checker.position).magnitude, 4);
	}

	/// <summary>
	/// Loading the splash clears the scene. The AI body is built by hand after LoadLevel's Awake
	/// calls, so it gets no Awake, and its Start runs in the one frame. Head and foot are top-level
	/// objects.
	/// </summary>
	aiScript MakeAI(float tilt) {
		player.LoadLevel("splash");
		GameObject body = new GameObject("ai"), head = new GameObject("head"), foot = new GameObject("foot");
		body.AddComponent<Rigidbody>();
		head.AddComponent<Rigidbody>();
		aiScript ai = body.AddComponent<aiScript>();
		(ai.head, ai.right_foot) = (head.transform, foot.transform);
		body.transform.eulerAngles = new Vector3(0, 0, tilt);
		player.Frame();
		return ai;
	}

	[Fact]
	public void AI_SpaceKicksWithTheHeadAndFootAndFreesZRotation() {
		aiScript ai = MakeAI(0);
		ai.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationZ;
		player.Do("key Space");
		Assert.Equal(new Vector3(0, 50, 0), ai.head.rigidbody.velocity);
		Assert.Equal(10, ai.right_foot.localEulerAngles.z, 3);
		Assert.Equal(RigidbodyConstraints.FreezePositionZ, ai.rigidbody.constraints);
	}

	/// <summary>
	/// A tilt of 30 is nearer 0, while 300 is 60 from 360 but 300 from 0, so it rises toward 360.
	/// </summary>
	[Theory]
	[InlineData(30, 0)]
	[InlineData(300, 360)]
	public void AI_GettingUpEasesToTheNearerUprightAngleThenFreesZ(float tilt, float upright) {
		aiScript ai = MakeAI(tilt);
		ai.gettingUp();
		Assert.True(ai.isGettingUp());
		Assert.True(ai.rigidbody.constraints.HasFlag(RigidbodyConstraints.FreezeRotationZ));
		// At 150 frames it is still rising but nearer upright. By 300 frames it is within 2
		// degrees, and only position Z and rotation X and Y stay frozen.
		player.Do("frames 150");
		Assert.True(ai.isGettingUp());
		Assert.True(Math.Abs(ai.transform.eulerAngles.z - upright) < Math.Abs(tilt - upright));
		player.Do("frames 150");
		Assert.False(ai.isGettingUp());
		Assert.True(Math.Abs(ai.transform.eulerAngles.z - upright) < 2);
		Assert.Equal(RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY, ai.rigidbody.constraints);
	}

	[Fact]
	public void Tools_HeightKeepsTheAspect_OutlineDrawsAroundThenOnTop() {
		Assert.Equal(32, MyTools.getImageHeightByWidth(Resources.Load("logo") as Texture2D, 128));

		GUIStyle style = new GUIStyle();
		style.normal.textColor = Color.green;
		GUI.drawn.Clear();
		ShadowAndOutline.DrawOutline(new Rect(10, 20, 100, 30), "hi", style, Color.black, Color.yellow, 2);
		// The first four labels are black and offset by the size, 2, to the left, right, up and
		// down. Cutting each line at size drops the font size and alignment.
		Assert.Equal(new[] { "(8, 20", "(12, 20", "(10, 18", "(10, 22" }.Select(at => $"label \"hi\" {at}, 100, 30) {Color.black}").ToArray(),
			GUI.drawn.Take(4).Select(line => line.Split(" size")[0]).ToArray());
		Assert.StartsWith($"label \"hi\" (10, 20, 100, 30) {Color.yellow}", GUI.drawn[4]);
		Assert.Equal(Color.green, style.normal.textColor);
	}
}
