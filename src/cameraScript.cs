/*
 * Runs the match and its on-screen interface: it holds the two team groups, the ball and the audio
 * sources, draws the home menu and the in-game HUD with immediate-mode GUI, and keeps the score.
 * Start caches each group's striker and back, loads clips and layout, then hides players and ball
 * until playGame activates them. A goal reported through doGoal freezes play and grows the GOAL
 * text, and Update starts the next kickoff three seconds after it reaches full size unless the
 * match is over. Update also handles Escape, two-player touch input and background music, reading
 * the shared MainScript screen and play modes.
 */
using UnityEngine;
public class cameraScript  : MonoBehaviour{

	public GameObject group_1;
	public GameObject group_2;
	public Transform ball;
	
	public AudioSource bgm_sound;
	public AudioSource whistle_sound;
	public AudioSource applause_sound;
	
	private Font bitFont;

	private GUIStyle song_detail_style;
	private float song_detail_size;
	private float song_detail_X;
	private float song_detail_Y;
	private float song_detail_W;
	private float song_detail_H;
	/// <summary>
	/// Offset subtracted from song_detail_X when the song panel is drawn: song_detail_W+margin puts
	/// it fully past the left edge, 0 shows it fully.
	/// </summary>
	private float song_detail_move;
	/// <summary>
	/// Time.time when the panel finished sliding in; it stays in view for three seconds after that.
	/// </summary>
	private float song_detail_timer;
	private bool song_detail_show;
	private string song_detail_txt;
	/// <summary>
	/// Index into the MusicData arrays of the playing song; playGame sets it to -1 so the first
	/// pick may be any index.
	/// </summary>
	private int song_now;

	private Texture2D logo;
	private Texture2D btn_single;
	private Texture2D btn_single_click;
	private Texture2D btn_multi;
	private Texture2D btn_multi_click;
	private Texture2D btn_cup;
	private Texture2D btn_cup_click;
	private Texture2D button;
	private Texture2D button_click;
	
	/// <summary>
	/// Header names, reassigned on every OnGUI from the play mode and also used to build the winner
	/// text.
	/// </summary>
	private string left_player;
	private string right_player;
	
	//headline
	private float scale;
	private float margin;
	private float button_size;
	private float text_size;
	private float goal_text_size;
	/// <summary>
	/// Time.time when goal_text_size reached 50; the next kickoff waits three seconds from it.
	/// </summary>
	private float goal_timer;
	//buttons

	private GUIStyle game_button_style;
	private GUIStyle cup_button_style;
	private GUIStyle single_button_style;
	private GUIStyle multi_button_style;
	private GUIStyle rematch_button_style;
	private GUIStyle menu_button_style;
	/// <summary>
	/// Two-player jump button areas in GUI coordinates (origin top left), used both to draw the
	/// buttons and to hit-test touches.
	/// </summary>
	private Rect left_btn_rect;
	private Rect right_btn_rect;
	
	//main menu

	private GUIStyle label_style;
	private float logo_x;
	private float logo_y;
	private float logo_width;
	private float logo_height;
	private float btn_cup_x;
	private float btn_cup_y;
	private float btn_single_x;
	private float btn_single_y;
	private float btn_multi_x;
	private float btn_multi_y;
	private float home_btn_width;
	private float home_btn_height;
	
	/// <summary>
	/// Name colour for each side, sampled from its body texture in randomCostume.
	/// </summary>
	private Color[] header_color;
	
	/// <summary>
	/// Index 0 belongs to group_1 and index 1 to group_2; only index 1 can be put under AI by
	/// checkAI.
	/// </summary>
	private GameObject[] striker;
	private GameObject[] back;
	
	private Vector3[] striker_def_pos;
	private Vector3[] back_def_pos;
	
	private int score_home;
	private int score_away;
	
	private AudioClip[] applause;
	private AudioClip[] whistle;
	
	/// <summary>
	/// doGoal counts a goal only while is_play is true and then clears it, so one goal is scored
	/// once until resetGame sets it again.
	/// </summary>
	private bool is_play;
	private bool is_goal;
	private bool left_btn_click;
	private bool right_btn_click;
	private bool game_over;
	/// <summary>
	/// exit_confirm opens a two-second window in which a second Escape press acts.
	/// </summary>
	private bool exit_confirm;
	private float exit_confirm_time;
	
	//main function
	public virtual void Start() {	
		// These sizes are set before defineImages runs, because its layout uses scale, margin,
		// button_size and text_size.
		scale = Screen.width/480f;
		margin = 4 * scale;
		button_size = 45 * scale;
		text_size = 25 * scale;
		goal_text_size = 0;
		
		header_color = new Color[2];
		
		defineImages();
		
		bitFont = Resources.Load("Fonts/8bit") as Font;
		
		label_style = new GUIStyle();
		label_style.font = bitFont;
		
		
		striker = new GameObject[2];
		// Find searches only the direct children of each group for the names striker and back.
		striker[0] = group_1.transform.Find("striker").gameObject;
		striker[1] = group_2.transform.Find("striker").gameObject;
		
		back = new GameObject[2];
		back[0] = group_1.transform.Find("back").gameObject;
		back[1] = group_2.transform.Find("back").gameObject;
		
		striker_def_pos = new Vector3[2];
		striker_def_pos[0] = striker[0].transform.position;
		striker_def_pos[1] = striker[1].transform.position;
		
		back_def_pos = new Vector3[2];
		back_def_pos[0] = back[0].transform.position;
		back_def_pos[1] = back[1].transform.position;
		
		applause = new AudioClip[2];
		applause[0] = Resources.Load("Sounds/applause0") as AudioClip;
		applause[1] = Resources.Load("Sounds/applause1") as AudioClip;
		
		whistle = new AudioClip[3];
		whistle[0] = Resources.Load("Sounds/whistle_start") as AudioClip;
		whistle[1] = Resources.Load("Sounds/whistle0") as AudioClip;
		whistle[2] = Resources.Load("Sounds/whistle1") as AudioClip;
		
		// Players and ball stay hidden on the home screen until playGame enables them.
		group_1.SetActive(false);
		group_2.SetActive(false);
		ball.gameObject.SetActive(false);
	}
	
	public virtual void defineImages() {	
		logo = Resources.Load("logo") as Texture2D;
		
		btn_single = Resources.Load("btn_single") as Texture2D;
		btn_single_click = Resources.Load("btn_single_click") as Texture2D;
		
		btn_multi = Resources.Load("btn_multi") as Texture2D;
		btn_multi_click = Resources.Load("btn_multi_click") as Texture2D;
		
		btn_cup = Resources.Load("btn_cup") as Texture2D;
		btn_cup_click = Resources.Load("btn_cup_click") as Texture2D;
		
		button = Resources.Load("button") as Texture2D;
		button_click = Resources.Load("button_click") as Texture2D;
		
		// In each style, normal is the idle background and active the background while the button
		// is held.
		game_button_style = new GUIStyle();
		game_button_style.normal.background = button;
		game_button_style.active.background = button_click;
		
		
		single_button_style = new GUIStyle();
		single_button_style.normal.background = btn_single;
		single_button_style.active.background = btn_single_click;
		
		multi_button_style = new GUIStyle();
		multi_button_style.normal.background = btn_multi;
		multi_button_style.active.background = btn_multi_click;
		
		cup_button_style = new GUIStyle();
		cup_button_style.normal.background = btn_cup;
		cup_button_style.active.background = btn_cup_click;
		
		rematch_button_style = new GUIStyle();
		rematch_button_style.normal.background = Resources.Load("btn_rematch") as Texture2D;
		rematch_button_style.active.background = Resources.Load("btn_rematch_click") as Texture2D;
		
		menu_button_style = new GUIStyle();
		menu_button_style.normal.background = Resources.Load("btn_main_menu") as Texture2D;
		menu_button_style.active.background = Resources.Load("btn_main_menu_click") as Texture2D;
		
		// Screen.width/2 is integer division; on a 960-pixel screen the logo is 480 wide, home
		// buttons 240, and logo_x is 240, centring it.
		logo_width = Screen.width/2;
		logo_height = MyTools.getImageHeightByWidth(logo, logo_width);
		
		home_btn_width = logo_width/2;
		home_btn_height = MyTools.getImageHeightByWidth(btn_single, home_btn_width);
		
		
		logo_x = (Screen.width - logo_width)/2;
		// The logo sits one fifth of its own height below the top; the single and multi buttons
		// stack beneath it with 5*scale gaps.
		logo_y = logo_height/5;
		
		btn_single_x = (Screen.width - home_btn_width)/2;
		btn_single_y = logo_y+logo_height+5*scale;
		
		btn_multi_x = btn_single_x;
		btn_multi_y = btn_single_y+home_btn_height+5*scale;
		
		// Both buttons sit in the bottom corners; on 960x540 with scale 2 the left one is (8, 442,
		// 90, 90).
		left_btn_rect = new Rect(margin, Screen.height-button_size-margin, button_size, button_size);
		right_btn_rect = new Rect(Screen.width-button_size-margin, Screen.height-button_size-margin, button_size, button_size);
		
		song_detail_size = 15 * scale;
		song_detail_style = new GUIStyle();
		song_detail_style.font = bitFont;
		song_detail_style.fontSize = (int)song_detail_size;
		song_detail_style.alignment = TextAnchor.UpperLeft;
		song_detail_style.normal.textColor = Color.white;
		song_detail_style.normal.background = Resources.Load("music_bg") as Texture2D;		
		
		song_detail_X = margin;
		// The panel starts below the header line: three margins plus the header text height.
		song_detail_Y = margin * 3 + text_size;
		song_detail_W = Screen.width/3;
		song_detail_H = song_detail_size * 4;
		
		// Starting at song_detail_W+margin keeps the panel hidden until a song starts.
		song_detail_move = song_detail_W+margin;
	}
	
	/// <summary>
	/// Only side 1 (group_2) is ever given AI; side 0 is always player-driven, and a mode other
	/// than single or multi leaves AI off.
	/// </summary>
	public virtual void checkAI () {	
		bool use_ai = false;
		
		if (MainScript.play_mode == MainScript.MODE_SINGLE) {
			use_ai = true;
		}else if (MainScript.play_mode == MainScript.MODE_MULTI) {
			use_ai = false;
		}
		
		(back[1].GetComponent(typeof(charaScript)) as charaScript).setAI(use_ai);
		(striker[1].GetComponent(typeof(charaScript)) as charaScript).setAI(use_ai);
	}
	
	/// <summary>
	/// Picks two different team indexes, then dresses each side: j 0 gives the striker head0 and j
	/// 1 gives the back head1. The arm and leg suffix o stays 0 for teams flagged same_skin and
	/// becomes 1 for the back otherwise. The retry loop needs CostumeData.teams to hold at least
	/// two entries to end.
	/// </summary>
	public virtual void randomCostume() {	
		
		int[] teams_order = new int[2];
		Texture2D[] skins = new Texture2D[4];
		int o;
		
		teams_order[0] = Random.Range(0, CostumeData.teams.Length);
		
		while(true){
			teams_order[1] = Random.Range(0, CostumeData.teams.Length);
			if (teams_order[1] != teams_order[0]) break;
		}
		
		for(int i=0; i<2; i++) {
			o = 0;
			
			for(int j=0; j<2; j++) {
				// The skins array is reused for both players; setSkin assigns its textures to the
				// materials at call time, so the next iteration's writes do not affect the
				// previous player.
				skins[0] = Resources.Load("Parts/"+CostumeData.teams[teams_order[i]]+"/head"+j) as Texture2D;
				skins[1] = Resources.Load("Parts/"+CostumeData.teams[teams_order[i]]+"/body") as Texture2D;
				skins[2] = Resources.Load("Parts/"+CostumeData.teams[teams_order[i]]+"/arm"+o) as Texture2D;
				skins[3] = Resources.Load("Parts/"+CostumeData.teams[teams_order[i]]+"/leg"+o) as Texture2D;
				
				// Pixel (35, 35) of the body texture becomes the side's header colour; the body
				// texture is the same for both players, so both iterations give the same colour.
				header_color[i] = skins[1].GetPixel(35, 35);
			
				if (j == 0){
					(striker[i].GetComponent(typeof(charaScript)) as charaScript).setSkin(skins);
				}else{
					(back[i].GetComponent(typeof(charaScript)) as charaScript).setSkin(skins);
				}
				
				if (!CostumeData.same_skin[teams_order[i]]){
					o++;
				}
			}
		}
	}
	
	/// <summary>
	/// Draws song indexes until one differs from song_now, starts that clip and builds the
	/// three-line panel text of name, artist and description. Setting song_detail_show makes
	/// showSongDetail slide the panel in.
	/// </summary>
	public virtual void randomSong () {	
		int r;
		
		while(true){
			r = Random.Range(0, MusicData.song.Length);
			if (r != song_now) break;
		}
		song_now = r;
		bgm_sound.clip = Resources.Load("Music/"+MusicData.song[song_now]) as AudioClip;
		bgm_sound.Play();
		song_detail_txt = " "+MusicData.song_name[song_now]+"\n"+" by "+ MusicData.song_artist[song_now]+"\n"+" "+MusicData.song_desc[song_now]+"\n";
		
		song_detail_show = true;
		
	}
	
	/// <summary>
	/// Runs on every OnGUI call, which can be several per frame, moving the panel 2*scale pixels
	/// per call. While song_detail_show is set the offset falls to 0 and the time is recorded;
	/// three seconds later it climbs back to W+margin. With scale 2, W 320 and margin 8, the offset
	/// of 328 reaches 0 after 82 calls.
	/// </summary>
	public virtual void showSongDetail() {	
		float increment = 2*scale;
		
		if(song_detail_show){
			song_detail_move-=increment;
			
			if (song_detail_move <= 0){
				song_detail_move = 0;
				song_detail_timer = Time.time;
				song_detail_show = false;
			}
		}else{
			if (Time.time - song_detail_timer > 3 && song_detail_move < song_detail_W+margin){
				song_detail_move+=increment;
				
				if (song_detail_move >= song_detail_W+margin) song_detail_move = song_detail_W+margin;
			}
		}
		
		GUI.Box(new Rect((song_detail_X-song_detail_move), song_detail_Y, song_detail_W, song_detail_H), song_detail_txt, song_detail_style);
	}
	
	//end main menu====
	
	public virtual void exitConfirm(string message) {	
		// Update clears this flag once two seconds have passed since exit_confirm_time.
		exit_confirm = true;
		exit_confirm_time = Time.time;
		Notif.ShowToast(message);
	}
	
	public virtual void Update() {	
		
		if (Input.GetKeyUp(KeyCode.Escape)){
			
			// In a match a second press within two seconds calls stopGame, the cup screen returns
			// home at once, and on the home screen a second press quits.
			if (MainScript.screen_mode == MainScript.SCREEN_GAME){
				
				if (exit_confirm){
					exit_confirm = false;
					stopGame();
				}else{
					exitConfirm("Press again to exit");
				}
				
				
			}else if (MainScript.screen_mode == MainScript.SCREEN_CUP){
				
				
				MainScript.screen_mode = MainScript.SCREEN_HOME;
				
				
			}else if (MainScript.screen_mode == MainScript.SCREEN_HOME){
				if (exit_confirm){
					exit_confirm = false;
					Application.Quit();
				}else{
					exitConfirm("Press again to exit");
				}
			}
			
		}
		
		if (exit_confirm){
			if (Time.time - exit_confirm_time > 2){
				exit_confirm = false;
			}
		}
		
		
		if (MainScript.play_mode == MainScript.MODE_MULTI){
			
			if (!game_over){
				
				Vector2 pos;
				
				// Touch positions have their origin at the bottom left while GUI rects start at
				// the top left, so y is flipped before the hit test.
				foreach (Touch touch in Input.touches){
				if (touch.phase == TouchPhase.Began) {
					
					pos = touch.position;
					pos.y = Screen.height-pos.y;
					
					if (left_btn_rect.Contains(pos)){
						left_btn_click = true;
						
						( group_1.GetComponent(typeof(teamController)) as teamController).doJump();
					}
					
					if (right_btn_rect.Contains(pos)){
						right_btn_click = true;
						
						( group_2.GetComponent(typeof(teamController)) as teamController).doJump();
					}
					
				}else{
					// Any touch in a phase other than Began clears both highlight flags that OnGUI
					// uses to draw the pressed texture.
					left_btn_click = false;
					right_btn_click = false;
				}
				}
			}
		}
		
		
		// goal_text_size grows by one per frame up to 50 and is drawn at goal_text_size*scale; at
		// 50 the timer starts, and three seconds later the kickoff runs unless game_over, where
		// play waits for the menu or rematch button.
		if (is_goal){
			
			if (goal_text_size<50){
				goal_text_size++;
				
				if (goal_text_size >= 50) goal_timer = Time.time;
			}else{
				
				if (Time.time - goal_timer > 3){
					
					if (!game_over){
						resetGame(false);
					}
				}
			}
		}
		
		
		// The first song of a match also starts here, because playGame plays none itself.
		if (MainScript.screen_mode == MainScript.SCREEN_GAME){
			if (!bgm_sound.isPlaying){
				randomSong();
			}
		}
	}
	
	/// <summary>
	/// With startNew the score, game_over and costumes are reset and the start whistle plays;
	/// otherwise Random.Range(1, 3) picks whistle 1 or 2. Then ball and players go back to their
	/// kickoff state and play resumes.
	/// </summary>
	public virtual void resetGame(bool startNew) {	
		
		if (startNew){
			score_home = 0;
			score_away = 0;
			whistle_sound.clip = whistle[0];
			
			game_over = false;
			
			randomCostume();
			
			if (!Application.isEditor) AdvertisementHandler.ShowAds();
		}else{
			whistle_sound.clip = whistle[Random.Range(1, 3)];
		}
		
		whistle_sound.Play();
		
		( ball.GetComponent(typeof(ballScript)) as ballScript).draw();
		// Velocity is cleared after draw so the ball carries no speed into the kickoff.
		ball.rigidbody.velocity = Vector3.zero;
		
		( back[0].GetComponent(typeof(charaScript)) as charaScript).resetPos();
		( striker[0].GetComponent(typeof(charaScript)) as charaScript).resetPos();
		( back[1].GetComponent(typeof(charaScript)) as charaScript).resetPos();
		( striker[1].GetComponent(typeof(charaScript)) as charaScript).resetPos();
		
		// Clearing is_goal and goal_text_size ends the GOAL animation that Update was running.
		is_play = true;
		is_goal = false;
		goal_text_size = 0;
	}
	
	/// <summary>
	/// isAway true credits the home score; with max_goal 5, the fifth goal for either side sets
	/// game_over, so Update skips the automatic kickoff.
	/// </summary>
	public virtual void doGoal (bool isAway) {	
		if (is_play){
			
			if (isAway){
				score_home++;
			}else{
				score_away++;
			}
			
			if (score_home >= MainScript.max_goal || score_away >= MainScript.max_goal){
				game_over = true;
				
				if (!Application.isEditor)AdvertisementHandler.HideAds();
			}
			
			is_play = false;
			is_goal = true;
			
			applause_sound.clip = applause[Random.Range(0, 2)];
			applause_sound.Play();
		}
		
	}
	
	/// <summary>
	/// The play mode is stored before resetGame and checkAI, which read it through the players;
	/// song_now is set to -1 so randomSong may pick any index.
	/// </summary>
	public virtual void playGame (int game_mode){
		MainScript.play_mode = game_mode;
		MainScript.screen_mode = MainScript.SCREEN_GAME;
		
		resetGame(true);
		ball.gameObject.SetActive(true);
		
		group_1.SetActive(true);
		group_2.SetActive(true);
		
		checkAI();
		
		song_now = -1;
	}
	
	/// <summary>
	/// Returning to SCREEN_HOME makes OnGUI draw the menu again; stopping the music stops the song
	/// rotation, which Update runs only in SCREEN_GAME.
	/// </summary>
	public virtual void stopGame() {	
		MainScript.screen_mode = MainScript.SCREEN_HOME;
		
		is_play = false;
		is_goal = false;
		
		ball.gameObject.SetActive(false);
		
		group_1.SetActive(false);
		group_2.SetActive(false);
		
		bgm_sound.Stop();
		
		if (!Application.isEditor) {
			AdvertisementHandler.ShowAds();
		}
	}
	
	public virtual void OnGUI() {	
		// GUIStyle is a reference type, so later edits to GUI.skin.label change label_style
		// itself, and the DrawOutline calls below receive those sizes and alignments.
		GUI.skin.label = label_style;
		
		
		if (MainScript.screen_mode == MainScript.SCREEN_HOME){
			
			GUI.DrawTexture(new Rect(logo_x, logo_y, logo_width, logo_height), logo);
			
			if (GUI.Button(new Rect(btn_single_x, btn_single_y, home_btn_width, home_btn_height), "", single_button_style)){
				playGame(MainScript.MODE_SINGLE);
			}
			
			if (GUI.Button(new Rect(btn_multi_x, btn_multi_y, home_btn_width, home_btn_height), "", multi_button_style)){
				playGame(MainScript.MODE_MULTI);
			}
			
		}else if (MainScript.screen_mode == MainScript.SCREEN_GAME){
			
			// Single-player mode has one jump button, bottom right, for group_1; the other side is
			// played by AI.
			if (MainScript.play_mode == MainScript.MODE_SINGLE){
				
				GUI.color = Color.cyan;
				
				if (!game_over){
					if (GUI.Button(new Rect(Screen.width-button_size-margin, Screen.height-button_size-margin, button_size, button_size), "", game_button_style)){
						( group_1.GetComponent(typeof(teamController)) as teamController).doJump();
					}
				}
				
				left_player = "Player 1";
				right_player = "COM";
				
			}else if (MainScript.play_mode == MainScript.MODE_MULTI){
				
				// In two-player mode the buttons are only drawn here; presses are detected from
				// touches in Update.
				if (!game_over){
					GUI.color = Color.cyan;
					if (left_btn_click){
						GUI.DrawTexture(left_btn_rect, button_click);
					}else{
						GUI.DrawTexture(left_btn_rect, button);
					}
					
					GUI.color = Color.green;
					if (right_btn_click){
						GUI.DrawTexture(right_btn_rect, button_click);
					}else{
						GUI.DrawTexture(right_btn_rect, button);
					}
				}
				
				left_player = "Player 1";
				right_player = "Player 2";
				
			}
			
			GUI.color = Color.white;
			
			if (game_over){
				
				// Menu and rematch buttons sit side by side on either side of the screen centre,
				// margin apart.
				if (GUI.Button(new Rect((Screen.width/2)-home_btn_width-margin, Screen.height-home_btn_height-margin, home_btn_width, home_btn_height), "", menu_button_style)){
					stopGame();
				}
				
				if (GUI.Button(new Rect((Screen.width/2)+margin, Screen.height-home_btn_height-margin, home_btn_width, home_btn_height), "", rematch_button_style)){
					resetGame(true);
				}
			}
			
			
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.fontSize = (int)(goal_text_size*scale);
			
			if (game_over){
				// If the home score is below max_goal the away side must have reached it, so
				// right_player wins; with max_goal 5 a score of 3 : 5 shows right_player.
				ShadowAndOutline.DrawOutline(new Rect(0, 0, Screen.width, Screen.height), (score_home < MainScript.max_goal ? right_player : left_player)+"\n"+"WIN", label_style, Color.black, Color.yellow, 5*scale);
			}else if (is_goal){
				ShadowAndOutline.DrawOutline(new Rect(0, 0, Screen.width, Screen.height), "GOAL", label_style, Color.black, Color.yellow, 5*scale);
			}
			
			GUI.skin.label.fontSize = (int)text_size;
			// Score line across the full width at the top, home on the left of the colon.
			ShadowAndOutline.DrawOutline(new Rect(0, margin, Screen.width, text_size), score_home+" : "+score_away, label_style, Color.black, Color.white, 3*scale);
			
			GUI.skin.label.fontSize = (int)(15 * scale);
			
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			// Side names fill the left and right thirds of the header in their team colours.
			ShadowAndOutline.DrawOutline(new Rect(margin, margin, Screen.width/3, text_size), left_player, label_style, Color.black, header_color[0], 2*scale);
			
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			ShadowAndOutline.DrawOutline(new Rect(Screen.width-(Screen.width/3), margin, Screen.width/3, text_size), right_player, label_style, Color.black, header_color[1], 2*scale);
			
		}
		
		// Runs on every screen, so the song panel keeps animating after a match ends.
		showSongDetail();
		
		
	}
}
