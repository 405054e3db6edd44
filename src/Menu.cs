/*
 * Drives the menu and match flow of the scene. Start caches scene objects by name, and later calls
 * share static Game flags (isMenu, isSinglePlayer, readiness, scores) with other scripts. A match
 * runs startGame, which calls startThings and then resetRound. resetRound either loads a new
 * random level and respawns the players, or, once a side reaches 5 without endless mode, shows the
 * winner screen. Each frame Update runs doGravity and doReady, which hold gravity at zero until
 * both sides are ready and a short delay has passed, then polls keyboard shortcuts.
 */
using UnityEngine;
using System;

public class Menu : MonoBehaviour {
	
	GameObject playersPrefab;
	GameObject playersMiniPrefab;
	
	GameObject players;
	Player p1;
	Player p2;
	Vector3 spawnPoint;
	
	/// <summary>
	/// Countdown set to zerGdelayMax when a round starts. doGravity lowers it by 3 per second, so
	/// 2.5 gives about 0.83 s of zero gravity behind the shade.
	/// </summary>
	float zerGdelay;
	static float zerGdelayMax = 2.5f;
	/// <summary>
	/// Number of Update frames to wait after an accepted shortcut key before keys are read again.
	/// At 60 fps, 20 frames is a third of a second.
	/// </summary>
	static int buttonPressDelayMax = 20;
	int buttonPressDelay = buttonPressDelayMax;
	
	GameObject menuScreen;
	GameObject optScreen;
	Transform menuButt;
	Transform optButt;
	
	GameObject gameScreen;
	GameObject levels;
	/// <summary>
	/// Every child of the Levels object. During a round only the chosen level is active.
	/// </summary>
	GameObject[] levelArray;
	Transform stars;
	Transform buttons;
	bool firstRound;
	
	GameObject p1Button;
	GameObject p2Button;
	
	Transform p1ButtA;
	Transform p2ButtA;
	Transform p1ButtC;
	Transform p2ButtC;
	
	ParticleSystem confetti1;
	ParticleSystem confetti2;
	
	Camera c;
	CameraFollow cf;
	
	/// <summary>
	/// Ten score stars: indices 0 to 4 come from P1Stars and 5 to 9 from P2Stars, each in Star1 to
	/// Star5 order.
	/// </summary>
	Transform[] starArray;
	
	GameObject winRays;
	
	GameObject settings;
	GameObject appstore;
	
	Transform roundStart;
	Transform ready;
	Transform tutorial;
	
	Transform winRed;
	Transform winBlue;
	Transform winBlack;
	Transform flawless;
	
	/// <summary>
	/// False until the first round of a match starts. doReady and startRound use it so the ready
	/// and check animations run once per match.
	/// </summary>
	bool gameStarted;
	
	Transform hurt;
	
	GameObject p1Stars;
	GameObject p2Stars;
	
	Transform wind;
	Kong kong;
	
	void Start () {
		
		kong = GameObject.Find("Kong").GetComponent<Kong>();
		
		wind = GameObject.Find("Wind").transform;
		
		p1Stars = GameObject.Find("P1Stars");
		p2Stars = GameObject.Find("P2Stars");
		
		Game.isIntro = false;
		
		hurt = GameObject.Find("Hurt").transform;
		hurt.renderer.enabled = false;
				
		playersPrefab = (GameObject) Resources.Load("Players");
		playersMiniPrefab = (GameObject) Resources.Load("PlayersMini");
		
		c = Camera.mainCamera;
		cf = c.GetComponent<CameraFollow>();
		
		menuScreen = GameObject.Find("MenuGUI");
		optScreen = GameObject.Find("Options");
		menuButt = GameObject.Find("MenuButtons").transform;
		optButt = GameObject.Find("OptButtons").transform;
		
		gameScreen = GameObject.Find("GameGUI");
		levels = GameObject.Find("Levels");
		
		p1Button = GameObject.Find("P1Button");
		p2Button = GameObject.Find("P2Button");
		
		p1ButtA = p1Button.transform.FindChild("Arrow");
		p2ButtA = p2Button.transform.FindChild("Arrow");
		p1ButtC = p1Button.transform.FindChild("Check");
		p2ButtC = p2Button.transform.FindChild("Check");
		
		stars = GameObject.Find("Stars").transform;
		buttons = GameObject.Find("Buttons").transform;
		
		// Caches every level and deactivates it, so later GameObject.Find calls only see the level
		// that activateRandomLevel turns on.
		levelArray = new GameObject[levels.transform.GetChildCount()];
		
		for(int i=0; i<levelArray.Length; i++) {
			levelArray[i] = levels.transform.GetChild(i).gameObject;
			levelArray[i].SetActive(false);
		}
		
		starArray = new Transform[10];
		
		Transform t1 = p1Stars.transform;
		starArray[0] = t1.FindChild("Star1");
		starArray[1] = t1.FindChild("Star2");
		starArray[2] = t1.FindChild("Star3");
		starArray[3] = t1.FindChild("Star4");
		starArray[4] = t1.FindChild("Star5");
		
		Transform t2 = p2Stars.transform;
		starArray[5] = t2.FindChild("Star1");
		starArray[6] = t2.FindChild("Star2");
		starArray[7] = t2.FindChild("Star3");
		starArray[8] = t2.FindChild("Star4");
		starArray[9] = t2.FindChild("Star5");
		
		winRed = GameObject.Find("RedWins").transform;
		winBlue = GameObject.Find("BlueWins").transform;
		winBlack = GameObject.Find("BlackWins").transform;
		flawless = GameObject.Find("Flawless").transform;
		hideStarStuff();
		
		winRays = GameObject.Find("WinRays");
		
		settings = GameObject.Find("Settings");
		appstore = GameObject.Find("Appstore");
		
		winRays.SetActive(false);
		
		confetti1 = GameObject.Find("Confetti1").GetComponent<ParticleSystem>();
		confetti2 = GameObject.Find("Confetti2").GetComponent<ParticleSystem>();
		
		roundStart = GameObject.Find("RoundStart").transform;
		ready = GameObject.Find("Ready").transform;
		tutorial = GameObject.Find("Tutorial").transform;
		
		// One-time defaults. Each block writes its setting only while its marker key is not 1,
		// then sets the marker, so later launches keep the player's choice.
		if(PlayerPrefs.GetInt("playedBeforeV102") != 1) {
			PlayerPrefs.SetInt("iceLevels",1);
			PlayerPrefs.SetInt("playedBeforeV102",1);
		}
		if(PlayerPrefs.GetInt("playedBeforeV102x") != 1) {
			PlayerPrefs.SetInt("sfxOff",0);
			PlayerPrefs.SetInt("playedBeforeV102x",1);
		}
		
		// The scene opens in the menu state, which also resets the scores and stars.
		showMenu();
	}
	
	/// <summary>
	/// Hides the three winner banners with their stars and menu sprites, plus the flawless label.
	/// Each call also moves every banner's Menu child 5 units up.
	/// </summary>
	private void hideStarStuff() {
		winBlue.renderer.enabled = false;
		winBlue.collider.enabled = false;
		winBlue.FindChild("WinStar").renderer.enabled = false;
		winBlue.FindChild("Menu").FindChild("Sprite").renderer.enabled = false;
		winBlue.FindChild("Menu").animation.Stop();
		winBlue.FindChild("Menu").position += new Vector3(0,5,0);
		
		winRed.renderer.enabled = false;
		winRed.collider.enabled = false;
		winRed.FindChild("WinStar").renderer.enabled = false;
		winRed.FindChild("Menu").FindChild("Sprite").renderer.enabled = false;
		winRed.FindChild("Menu").animation.Stop();
		winRed.FindChild("Menu").position += new Vector3(0,5,0);
		
		winBlack.renderer.enabled = false;
		winBlack.collider.enabled = false;
		winBlack.FindChild("WinStar").renderer.enabled = false;
		winBlack.FindChild("Menu").FindChild("Sprite").renderer.enabled = false;
		winBlack.FindChild("Menu").animation.Stop();
		winBlack.FindChild("Menu").position += new Vector3(0,5,0);
		
		flawless.renderer.enabled = false;
	}
	
	/// <summary>
	/// Guarded by Game.playersExist, so repeated calls do nothing. It hides the Hurt sprite along
	/// with the players.
	/// </summary>
	private void destroyPlayers() {
		if(Game.playersExist == true) {
			hurt.renderer.enabled = false;
			Destroy(players);
			Game.playersExist = false;
		}
	}
	
	/// <summary>
	/// Zeroes x and y gravity, keeping z, so new players float until doGravity restores it. It only
	/// instantiates when no players exist, so a fresh spawn needs destroyPlayers first, as in
	/// resetRound.
	/// </summary>
	private void spawnPlayers() {
		Physics.gravity = new Vector3(0,0,Physics.gravity.z);
		Game.over = false;
		if(Game.playersExist == false) {
			players = (GameObject) Instantiate(playersPrefab,spawnPoint,Quaternion.identity);
			Game.playersExist = true;
		}
	}
	
	/// <summary>
	/// Picks a wind strength: below 0.25 gives 5, below 0.5 gives 4, below 0.7 gives 3, below 0.9
	/// gives 2, otherwise 1. That gives 5 and 4 a 25 percent chance each, 3 and 2 20 percent each,
	/// and 1 10 percent. Example: 0.62 gives 3.
	/// </summary>
	private void activateRandomLevel() {
		float randomHelper = UnityEngine.Random.value;
		if(randomHelper < 0.25f ) {
			Game.wind = 5;
		} else if(randomHelper < 0.5f ) {
			Game.wind = 4;
		} else if(randomHelper < 0.7f ) {
			Game.wind = 3;
		} else if(randomHelper < 0.9f ) {
			Game.wind = 2;
		} else {
			Game.wind = 1;
		}
		
		// Half the time the wind blows the other way, so 3 becomes -3.
		if(UnityEngine.Random.value<0.5f) {
			Game.wind = Game.wind * -1;
		}
				
		wind.animation.Play("WindInstaHide");
		
		// If both sides are already ready (P1 counts as ready in single player), the next round
		// starts at once.
		if(Game.p1ready == true || Game.isSinglePlayer == true) {
			if(Game.p2ready == true) {
				startRound();
			}
		}
		
		foreach(GameObject go in levelArray) {
			go.SetActive(false);
		}
		
		// Until playedBefore is set, level 0 is always used. After that a level is drawn uniformly
		// (Range excludes its upper bound). When iceLevels is not 1, draws repeat until a level
		// not tagged IceLevel comes up.
		int levelID = 0;
		if(PlayerPrefs.GetInt("playedBefore") != 1) {
			levelID = 0;
		} else {
			levelID = UnityEngine.Random.Range(0,levelArray.Length);
			if(PlayerPrefs.GetInt("iceLevels") != 1) {
				while(levelArray[levelID].tag == "IceLevel") {
					levelID = UnityEngine.Random.Range(0,levelArray.Length);
				}
			}
		}
		
		levelArray[levelID].SetActive(true);
		// Find only returns active objects, so this reads the spawn marker of the level just
		// activated.
		spawnPoint = GameObject.Find("PlayersSpawn").transform.position;
	}
	
	/// <summary>
	/// Starts play after both sides are ready. Resetting zerGdelay makes doGravity hold zero
	/// gravity behind the shade for that delay. The check, ready and tutorial animations run only
	/// on a match's first round, because only then is gameStarted false.
	/// </summary>
	private void startRound() {
		zerGdelay = zerGdelayMax;
		roundStart.animation.Play();
		if(PlayerPrefs.GetInt("windOn") == 1) {
			wind.animation.Play("WindUp");
		}
		if(gameStarted == false) {
			if(Game.isSinglePlayer == false) {
				p1ButtC.animation.CrossFade("CheckOut");
			}
			p2ButtC.animation.CrossFade("CheckOut");
			ready.animation.Play("Ready2");
			if(tutorial.position.y < 13f) {
				tutorial.animation.Play("Tutorial2");
			} else {
				tutorial.animation.Stop();
			}
			
		}
		gameStarted = true;
		AudioManager.PlaySound(10);
		firstRound = false;
	}
	/// <summary>
	/// The match continues while both scores are under 5, or always in endless mode. Old players
	/// are removed before the new level is picked, and the level is picked before spawning, because
	/// spawnPlayers uses the spawnPoint that activateRandomLevel sets.
	/// </summary>
	public void resetRound() {
		WinCurtain.makeInvisible();
		
		if(Game.p1Score < 5 && Game.p2Score < 5 || PlayerPrefs.GetInt("endless")==1) {
			Time.timeScale = Game.timeScale;
			c.orthographicSize = 11f;
			destroyPlayers();
			activateRandomLevel();
			spawnPlayers();
		} else {
			// The winner screen is built only while no banner is visible, so later calls after the
			// match ends do not replay its sounds and animations.
			if(winRed.renderer.enabled == false && winBlue.renderer.enabled == false && winBlack.renderer.enabled == false) {
				AudioManager.PlaySound(19);
				winRays.SetActive(true);
				winRays.animation.Play();
				// When Game.p1WonRound is set, single player shows the black banner and two-player
				// shows the red one with confetti1. Otherwise the blue banner shows with
				// confetti2.
				if(Game.p1WonRound == true) {
					if(Game.isSinglePlayer==true) {
						winBlack.renderer.enabled = true;
						winBlack.animation.Play();
						winBlack.collider.enabled = true;
						winBlack.FindChild("WinStar").renderer.enabled = true;
						winBlack.FindChild("Menu").animation.Play();
						AudioManager.PlaySoundDelayed(12,0.3f);
						
					} else {
						winRed.renderer.enabled = true;
						winRed.collider.enabled = true;
						winRed.animation.Play();
						winRed.FindChild("WinStar").renderer.enabled = true;
						winRed.FindChild("Menu").animation.Play();
						confetti1.enableEmission = true;
						confetti1.Play();
						AudioManager.PlaySoundDelayed(15,0.3f);
						AudioManager.PlaySoundDelayed(16,0.3f);
					}
				} else {
					winBlue.renderer.enabled = true;
					winBlue.collider.enabled = true;
					winBlue.animation.Play();
					winBlue.FindChild("WinStar").renderer.enabled = true;
					winBlue.FindChild("Menu").animation.Play();
					confetti2.enableEmission = true;
					confetti2.Play();
					AudioManager.PlaySoundDelayed(15,0.3f);
					AudioManager.PlaySoundDelayed(16,0.3f);
				}
				
				// The flawless label appears when either score is still 0 at the end.
				if(Game.p1Score == 0 || Game.p2Score == 0) {
					flawless.renderer.enabled = true;
					flawless.animation.Play();
					if(Game.isSinglePlayer == true && Game.p1Score == 0) {
						kong.report("FlawlessWinsAgainstBlack",1);
					}
				}
				
				if(Game.isSinglePlayer == true && Game.p2Score == 5) {
					kong.report("WinsAgainstBlack",1);
				}
				
				WinCurtain.makeVisible(1f);
				stars.animation.Play("HideStars");
				buttons.animation.Play("HideButtons");
			}
		}
	}
	
	/// <summary>
	/// Clears both scores and returns every score star to the scorestarE sprite at z 0.
	/// </summary>
	public void resetGame() {
		Game.p1Score = 0;
		Game.p2Score = 0;
		
		foreach(Transform child in starArray) {
			tk2dSprite ts = child.GetComponent<tk2dSprite>();
			ts.spriteId = ts.GetSpriteIdByName("scorestarE");
			child.position = new Vector3(child.position.x,child.position.y,0);
		}
	}
	/// <summary>
	/// In the menu, y gravity is Game.gravity with no sideways part. In a match, while zerGdelay is
	/// positive the shade stays at 0.9 and the zoom at 11. Once it runs out, and only while y
	/// gravity is above Game.gravity, the shade fades and wind becomes x. Example: wind -3 with
	/// windOn gives x = -2.1.
	/// </summary>
	private void doGravity() {
		if(Game.isMenu == true) {
			Physics.gravity = new Vector3(0f,Game.gravity,Physics.gravity.z);
			
		} else {
			if(zerGdelay > 0f) {
				BlackShade.makeVisibleInstantly(0.9f);
				c.orthographicSize = 11f;
				zerGdelay -= 3f*Time.deltaTime;
			} else if(Physics.gravity.y > Game.gravity) {
				float x;
				if(PlayerPrefs.GetInt("windOn") == 1) {
					x = Game.wind * 0.7f;
				} else {
					x = 0f;
				}
				BlackShade.makeInvisible();
				Physics.gravity = new Vector3(x,Game.gravity,Physics.gravity.z);
			}
		}
	}
	
	/// <summary>
	/// Public entry points, also reached from the 1 and 2 keys in Update.
	/// </summary>
	public void startGame1P() {
		startGame(true);
	}
	
	public void startGame2P() {
		startGame(false);
	}
	
	public void openAppstore() {
		AudioManager.PlaySoundVoice();
		Application.OpenURL ("https://itunes.apple.com/us/app/wrestle-jump/idYOUR_APP_ID?ls=1&mt=8");
	}
	
	public void openPlaystore() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=YOUR_PACKAGE_NAME");
	}
	
	/// <summary>
	/// While Game.isOptions is true, Update ignores the 1 and 2 keys.
	/// </summary>
	public void showOptions() {
		AudioManager.PlaySoundVoice();
		optScreen.SetActive(true);
		optButt.animation.Play();
		Game.isOptions = true;
		hideMenu();
		
	}
	
	public void hideOptions() {
		Game.isOptions = false;
		showMenu();
		optScreen.SetActive(false);
	}
	
	/// <summary>
	/// Readiness and gameStarted are cleared first so doReady waits for both sides again.
	/// startThings spawns players, then resetRound replaces them on a random level. playedBefore is
	/// written after resetRound, so a first match still gets level 0.
	/// </summary>
	private void startGame(bool singlePlayer) {
		p1ButtC.renderer.enabled = false;
		p2ButtC.renderer.enabled = false;
		gameStarted = false;
		Game.p1ready = false;
		Game.p2ready = false;
		firstRound = true;
		ready.animation.Play("Ready");
		if(PlayerPrefs.GetInt("playedBefore") != 1) {
			tutorial.animation.Play("Tutorial", PlayMode.StopAll);
		} else {
			tutorial.animation.Play("TutorialB", PlayMode.StopAll);
		}
		
		
		if(singlePlayer == true) {
			Game.isSinglePlayer = true;
		} else {
			Game.isSinglePlayer = false;
		}
		
		hideMenu();
		startThings();
		resetRound();
		if(PlayerPrefs.GetInt("playedBefore") != 1) {
			PlayerPrefs.SetInt("playedBefore",1);
		}
		
		stars.animation.Play("ShowStars");
		buttons.animation.Play("ShowButtons");
		foreach(Transform child in starArray) {
			child.animation.Play();
		}
		
		confetti1.Stop();
		confetti1.enableEmission = false;
		confetti2.Stop();
		confetti2.enableEmission = false;
		WinCurtain.makeInvisible();
		winRays.SetActive(false);
	}
	
	
	
	private void doOptions() {
	}
	
	/// <summary>
	/// Returns to the menu from any state. It deactivates all levels and swaps sound 22 for sound 0
	/// when music is on and 0 isn't already playing. It then clears win effects and scores, sets
	/// Game.isMenu and removes the players.
	/// </summary>
	public void showMenu() {
		
		foreach(GameObject go in levelArray) {
			go.SetActive(false);
		}
		
		if(PlayerPrefs.GetInt("musicOn") == 1 && AudioManager.IsPlaying(0)==false) {
			AudioManager.StopSound(22);
			AudioManager.PlaySound(0);
		}
		if(tutorial.position.y < 13f) {
			tutorial.animation.Play("Tutorial2");
		} else {
			tutorial.animation.Stop();
		}
		AudioManager.PlaySoundVoice();
		doOptions();
		ready.renderer.enabled = false;
		Time.timeScale = Game.timeScale;
		hideStarStuff();
		flawless.renderer.enabled = false;
		PauseShade.makeInvisible();
		resetGame();
		Game.isMenu = true;
		confetti1.Stop();
		confetti1.enableEmission = false;
		confetti2.Stop();
		confetti2.enableEmission = false;
		WinCurtain.makeInvisible();
		winRays.SetActive(false);
		destroyPlayers();
		gameScreen.SetActive(false);
		optScreen.SetActive(false);
		menuScreen.SetActive(true);
		menuButt.animation.Play();
	}
	
	public void hideMenu() {
		menuScreen.SetActive(false);
	}
	
	/// <summary>
	/// With integer arguments, Random.Range excludes its upper bound, so the first delayed sound is
	/// 12, 13 or 14 and the second is 17 or 18.
	/// </summary>
	private void startThings() {
		AudioManager.PlaySoundDelayed(UnityEngine.Random.Range(12,15),0.05f);
		AudioManager.PlaySoundDelayedRandomPitch(UnityEngine.Random.Range(17,19),0.15f,0.15f);
		
		if(PlayerPrefs.GetInt("musicOn") == 1) {
			AudioManager.StopSound(0);
			AudioManager.PlaySound(22);
		}
		
		AudioManager.PlaySoundVoice();
		ready.renderer.enabled = true;
		Game.isMenu = false;
		gameScreen.SetActive(true);
		// In endless mode both players' score stars are hidden; otherwise they are shown.
		if(PlayerPrefs.GetInt("endless")==1) {
			foreach(Transform t in p1Stars.transform) {
				t.renderer.enabled = false;
			}
			foreach(Transform t in p2Stars.transform) {
				t.renderer.enabled = false;
			}
		} else {
			foreach(Transform t in p1Stars.transform) {
				t.renderer.enabled = true;
			}
			foreach(Transform t in p2Stars.transform) {
				t.renderer.enabled = true;
			}
		}
		hideStarStuff();
		confetti1.Stop();
		confetti1.enableEmission = false;
		confetti2.Stop();
		confetti2.enableEmission = false;
		WinCurtain.makeInvisible();
		winRays.SetActive(false);
		spawnPlayers();
		// In single player the P1 button is removed, so only P2's arrow prompts for readiness.
		if(Game.isSinglePlayer == true) {
			p1Button.SetActive(false);
		} else {
			p1Button.SetActive(true);
			p1ButtA.renderer.enabled = true;
			p1ButtA.animation.wrapMode = WrapMode.Loop;
			p1ButtA.animation.Play("ArrowBounce");
		}
		p2ButtA.renderer.enabled = true;
		p2ButtA.animation.wrapMode = WrapMode.Loop;
		p2ButtA.animation.Play("ArrowBounce");
	}
	
	/// <summary>
	/// Starts the first round once P2 is ready and P1 is either ready or absent in single player.
	/// Until then, outside the menu, it keeps gravity at zero and zerGdelay full so the players
	/// float.
	/// </summary>
	private void doReady() {
		if((Game.p1ready == true || Game.isSinglePlayer == true) && Game.p2ready == true && gameStarted == false) {
			startRound();
		} else {
			if(gameStarted == false && Game.isMenu == false) {
				zerGdelay = zerGdelayMax;
				Physics.gravity = new Vector3(0,0,Physics.gravity.z);
			}
		}
	}
	
	/// <summary>
	/// Shortcut keys are read only once buttonPressDelay reaches 0, and each accepted key resets it
	/// to 20 frames. R goes to the menu and then starts a new match of the same mode, because
	/// showMenu leaves Game.isSinglePlayer unchanged.
	/// </summary>
	void Update () {
		doGravity();
		doReady();
		
		if(buttonPressDelay <= 0) {
			if(Game.isMenu==true && Game.isOptions==false && Input.GetKeyUp(KeyCode.Alpha1)) {
				startGame1P();
				buttonPressDelay = buttonPressDelayMax;
			}
			if(Game.isMenu==true && Game.isOptions==false && Input.GetKeyUp(KeyCode.Alpha2)) {
				startGame2P();
				buttonPressDelay = buttonPressDelayMax;
			}		
			if(Game.isMenu==false && Input.GetKeyUp(KeyCode.M)) {
				showMenu();
				buttonPressDelay = buttonPressDelayMax;
			}
			if(Game.isMenu==false && Input.GetKeyUp(KeyCode.R)) {
				showMenu();
				if(Game.isSinglePlayer==true) {
					startGame1P();
				} else {
					startGame2P();
				}
				buttonPressDelay = buttonPressDelayMax;
			}
		} else {
			buttonPressDelay--;
		}	
	}
}
