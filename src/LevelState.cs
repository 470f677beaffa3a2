/*
 * Runs one game session as a singleton that survives scene loads. It keeps a five-entry high score
 * table in PlayerPrefs, finds the players on each scene load, and moves State from NotStarted to
 * Started to Ended or Quit. During play it raises lava under the highest player and tracks the
 * best height. Before and after a round it turns a held button into a scene switch or quit, and in
 * multiplayer it waits for ready players before starting. Per-player arrays share Players' index;
 * a dead player's slot goes null while its camera weight fades, which the camera helpers use to
 * reframe smoothly.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LevelState : MonoBehaviour {
	
	/// <summary>
	/// Set by the first Awake; any later copy destroys itself, so every other script reaches this
	/// one object.
	/// </summary>
	public static LevelState Instance;
	
	public GameObject[] Chunks;
	/// <summary>
	/// Chunk prefabs that join the random pool only once MaxHeightReached is at least HardHeight.
	/// </summary>
	public GameObject[] ChunksHard;
	public float HardHeight = 250;
	
	public float levelWidth = 30;
	
	public float heightBeforeLavaRising = 25;
	public float lavaSpeed = 2f;
	/// <summary>
	/// Largest gap allowed between the highest player and the lava; Update pulls the lava up to
	/// keep within it.
	/// </summary>
	float maxLavaDistance = 100f;
	
	public GameObject HighScoreLinePrefab;
	public GameObject ReadySignPrefab;
	public GameObject CountDownPrefab;
	ProgressBarScaler CountDownObject;
	
	/// <summary>
	/// Button the player is holding to leave the menu, or Nope when none; OutTransition eases
	/// toward 1 while this is set.
	/// </summary>
	GUIButtons SwitchTarget;
	
	public GUIButtons SwitchingTo { get { return SwitchTarget; } }
	
	public string lastChunkName = string.Empty;
	public string chunkName = string.Empty;
	
	Camera MultiPlayerCam;
	public Camera GetCamera () { return MultiPlayerCam; }
	
	public bool IsLavaRising { get { return lavaRising; } }
	
	public List<Highscore> Highscores { get; set; }
	
	GameObject HighScoreLineObject;
	
	/// <summary>
	/// Index i in every array below belongs to Players[i]; NewLevel sizes them all together and
	/// PlayerDied sets only the Players slot to null.
	/// </summary>
	Jumper2 []	Players;
	/// <summary>
	/// Camera weight per player, 1 while alive, eased to 0 by Update after death.
	/// </summary>
	float[]		PlayerCameraFocus;
	float[]		PlayerCameraFocusSpeed; 
	float[]		PlayerCamMin;
	float[]		PlayerCamMax;
	float[]		PlayerCamPos;
	
	GameObject[] ReadySign;
	
	/// <summary>
	/// Highest player y, floored at 0; a null slot counts as 0, so with no players alive the result
	/// is 0.
	/// </summary>
	public float PlayerHeight {
		get {
			float playerHeight = 0;
			for (int i = 0; i < Players.Length; i++) {
				float playerY = Players[i] != null ? Players[i].transform.position.y : 0;
				playerHeight = Mathf.Max(playerHeight, playerY);
			}
			return playerHeight;
		}
	}
	
	public float PlayerVelocity {
		get { return Players[0] != null ? Players[0].rigidbody.velocity.y : 0; }
	}
	
	public float LavaYPosition { get; set; }
	
	GameObject Lava;
	public AudioSource LavaRisingSound;
	public AudioSource Music;
	
	/// <summary>
	/// SmoothDamp velocity shared by Update and Reload, which both ease OutTransition.
	/// </summary>
	float 				outTransitionVelocity = 0;
	public float		OutTransition { get; private set; }
	
	/// <summary>
	/// How far the hold on SwitchTarget has got, from 0 to 1; for example, 0.5 seconds held gives
	/// 0.5.
	/// </summary>
	public float		OutTransitionRaw { get { return Mathf.Clamp01(switchTimer / switchTimerTotal);} }
	
	public int 			HighScore { get; private set; }
	
	public int			MaxHeightReached { get; private set; }
	
	bool				lavaRising = false;
	
	/// <summary>
	/// Seconds of double lava speed right after the lava starts rising.
	/// </summary>
	float 				lavaRisingQuickTimer = 2f;
	
	public bool			IsMultiPlayer = false;
	
	float				multiPlayerStartTimer = 0;
	
	const float			multiPlayerStartTimerTotal = 1.2f;
	const float			switchTimerTotal = 1f;
	
	float				switchTimer = 0;
	
	public GameState	State { get; private set; }
	
	float velocityOffsetFocus = 0;
	float playerPositionCenter = 0;
	
	public int			WinningPlayer { get; private set; }
	
	public float		LavaHeight { get; private set; }
	
	public bool			finishedQuitting = false;
	
	/// <summary>
	/// The resolution is set before the duplicate check, so a duplicate also applies it before
	/// destroying itself.
	/// </summary>
	void Awake () {			
		Screen.SetResolution(1280, 720, true);
		
		if (Instance != null) {
			Destroy(gameObject);
			return;
		}
		
		Instance = this;
		
		// Keeps this object across scene loads; OnLevelWasLoaded then calls NewLevel to re-bind to
		// the new scene.
		DontDestroyOnLoad( gameObject );
		
		LoadHighscores();
		
		NewLevel();
	}
	
	void LoadHighscores () {
		Highscores = new List<Highscore>();
		// Slots are read in order and loading stops at the first missing height or name, so the
		// list holds slots 0 up to the first gap.
		for (int i = 0; i < 5; i++) {
			string height = "Highscore" + i;
			string name = "HighscoreName" + i;
			
			if (!PlayerPrefs.HasKey(height) ||
				!PlayerPrefs.HasKey(name)) {
				break;
			}
			
			Highscores.Add(
				new Highscore() {
					Height = PlayerPrefs.GetInt(height, 0),
					Name = PlayerPrefs.GetString(name, string.Empty)
				} );
		}
		
		// A lone "HighScore" key is added to the table as "YOU" and then deleted, so it is
		// imported only once.
		if (PlayerPrefs.HasKey("HighScore")) {
			int score = PlayerPrefs.GetInt("HighScore", 0);
			PlayerPrefs.DeleteKey("HighScore");
			
			AddToHighscore(score, "YOU");
		}
		
		if (Highscores.Count > 0) {
			HighScore = Highscores[0].Height;
		}
	}
	
	/// <summary>
	/// Returns the first slot whose height the score strictly beats, or the first empty slot, or -1
	/// when all five are higher or equal. With heights [100, 80, 50], a score of 80 gives 2, so
	/// ties rank below older entries.
	/// </summary>
	int HighscoreSlot( int score ) {
		
		for (int i = 0; i < 5; i++) {
			if (i == Highscores.Count) {
				return i;
			}
			if (score > Highscores[i].Height) {
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Inserts the entry, trims the list to five, rewrites every slot to PlayerPrefs and saves,
	/// then refreshes HighScore from the top entry.
	/// </summary>
	void AddToHighscore (int score, string name) {
		
		int index = HighscoreSlot(score);
		if (index == -1) {
			return;
		}
		
		Highscores.Insert(index, new Highscore() { Height = score, Name = name });
		
		if (Highscores.Count > 5) {
			Highscores.RemoveRange(5, Highscores.Count - 5);
		}
		
		for (int i = 0; i < Highscores.Count; i++) {
			string height = "Highscore" + i;
			string eName = "HighscoreName" + i;
			PlayerPrefs.SetInt(height, Highscores[i].Height);
			PlayerPrefs.SetString(eName, Highscores[i].Name);
		}
		PlayerPrefs.Save();
		HighScore = Highscores[0].Height;
	}
	
	void OnLevelWasLoaded(int level) {
		if (Instance != this) {
			return;
		}
		
		NewLevel();
	}
	
	/// <summary>
	/// Rebuilds all per-player state from the objects tagged Player, resets the round, and sets
	/// OutTransition to 1 so the scene starts covered and Update eases it open.
	/// </summary>
	void NewLevel () {
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		Players = new Jumper2[players.Length];
		PlayerCameraFocus = new float[players.Length];
		PlayerCameraFocusSpeed = new float[players.Length];
		PlayerCamMin = new float[players.Length];
		PlayerCamMax = new float[players.Length];
		PlayerCamPos = new float[players.Length];
		ReadySign = new GameObject[players.Length];
		for (int i = 0; i < players.Length; i++) {
			Players[i] = players[i].GetComponent<Jumper2>();
			// Each ready sign spawns 1.5 units above its player and stays hidden until that player
			// signals ready.
			ReadySign[i] = (GameObject)Instantiate( ReadySignPrefab, Players[i].transform.position + Vector3.up * 1.5f, Quaternion.identity);
			ReadySign[i].SetActive(false);
			
			PlayerCameraFocus[i] = 1f;
		}
		
		MultiPlayerCam = (Camera)FindObjectOfType(typeof(Camera));
		
		State = GameState.NotStarted;
		LavaHeight = 0;
		
		MaxHeightReached = 0;
		
		lavaRising = false;
		lavaRisingQuickTimer = 2f;
		
		multiPlayerStartTimer = 0f;
		
		if (Highscores.Count > 0 && HighScoreLinePrefab != null) {
			// Places the marker line at the height of the top score, for example y = 120 with the
			// text "120 m".
			HighScoreLineObject = (GameObject)Instantiate( HighScoreLinePrefab, Vector3.up * Highscores[0].Height, Quaternion.identity );
			HighScoreLineObject.GetComponentInChildren<TextMesh>().text = Highscores[0].Height.ToString() + " m";
		}
		
		if (CountDownPrefab != null && IsMultiPlayer) {
			CountDownObject = ((GameObject)Instantiate( CountDownPrefab )).GetComponent<ProgressBarScaler>();
		}
		
		Time.timeScale = 1f;
		
		OutTransition = 1f;
	}
	
	public GameObject GetChunk() {
		GameObject chunk = GetChunkPrefab();
		// Keeps the previous chunk name before overwriting, so callers can compare consecutive
		// chunks.
		lastChunkName = chunkName;
		chunkName = chunk.name;
		return chunk;
	}
	
	/// <summary>
	/// Before the lava rises it always returns Chunks[0]. After that it picks at random, and at
	/// HardHeight or above it picks from both arrays together: with 4 normal and 2 hard chunks,
	/// Range(0, 6) gives 0 to 5, and 4 maps to ChunksHard[0].
	/// </summary>
	GameObject GetChunkPrefab() {
		if (MaxHeightReached >= HardHeight) {
			int index = UnityEngine.Random.Range(0, Chunks.Length + ChunksHard.Length);
			if (index >= Chunks.Length) { return ChunksHard[index - Chunks.Length]; }
			else { return Chunks[index]; }
		}
		if (lavaRising) {
			return Chunks[UnityEngine.Random.Range(0, Chunks.Length)];
		}
		return Chunks[0];
	}
	
	void Start () {
		if (Instance != this) {
			return;
		}
	}
	
	/// <summary>
	/// Waits 1.5 seconds, flags finishedQuitting, then holds off Application.Quit until the Quit
	/// button is released.
	/// </summary>
	IEnumerator Quit() {
		yield return new WaitForSeconds(1.5f);
		finishedQuitting = true;
		
		while (GUIInputHelper.Held(GUIButtons.Quit)) {
			yield return new WaitForEndOfFrame();
		}
		
		Application.Quit();
		Debug.Log("Should be quitting.");
		
		yield break;
	}
	
	
	void Update () {
		
		if (State == GameState.Quit) {
			return;
		}
		
		// A dead player's weight decays to 0 over about 1.2 seconds; Max(0, …) clamps any
		// SmoothDamp overshoot below zero.
		for (int i = 0; i < Players.Length; i++) {
			Jumper2 p = Players[i];
			if (p == null) {
				if (PlayerCameraFocus[i] > 0) {
					PlayerCameraFocus[i] = Mathf.Max(0, Mathf.SmoothDamp(PlayerCameraFocus[i], 0, ref PlayerCameraFocusSpeed[i], multiPlayerStartTimerTotal));
				}
			}
		}
		
		
		// A press picks a target and restarts the timer. Holding it for switchTimerTotal runs the
		// action, and a release cancels it.
		if (State == GameState.NotStarted || State == GameState.Ended) {
			GUIButtons pressed = GUIInputHelper.AnyButtonPressed();
			if (pressed != GUIButtons.Nope) {
				SwitchTarget = pressed;
				switchTimer = 0;
			} else {
				GUIButtons held = GUIInputHelper.AnyButtonHeld();
				if (held != GUIButtons.Nope && SwitchTarget != GUIButtons.Nope) {
				
					// The check comes before the increment, so the action runs on the first frame
					// after a full second has built up.
					if (switchTimer >= switchTimerTotal) {
						switch (SwitchTarget) {
						case GUIButtons.Quit:
							StartCoroutine( Quit() );
							ShakeManager.ShakeFor(0.2f);
							State = GameState.Quit;
							Analytics.SwitchedScreen("Quit");
							break;
						case GUIButtons.SwitchScene:
							switch (Application.loadedLevel) {
							case 0:
								// Destroying this object first lets the next scene's copy become
								// the new Instance.
								Destroy(gameObject);
								Application.LoadLevel(1);
		                        Analytics.SwitchedScreen("MultiPlayer");
								break;
							case 1:
								Destroy(gameObject);
								Application.LoadLevel(0);
		                        Analytics.SwitchedScreen("SinglePlayer");
								break;
							}
							break;
						case GUIButtons.PizzaStore:
							Destroy(gameObject);
							Application.LoadLevel("StoreTest");
                            Analytics.SwitchedScreen("PizzaStore");
							break;
						}
					}
				
					switchTimer += Time.deltaTime;
				} else if (held == GUIButtons.Nope && SwitchTarget != GUIButtons.Nope) {
                    Analytics.CancelledSwitch();

					SwitchTarget = GUIButtons.Nope;
					switchTimer = 0;
				}
			}
		}
		
		// While Reload runs, it alone drives OutTransition, so this easing pauses.
		if (!reloading) {
			if (SwitchTarget == GUIButtons.Nope) {
		 		OutTransition = Mathf.SmoothDamp(OutTransition, 0f, ref outTransitionVelocity, 0.5f);
			} else {
		 		OutTransition = Mathf.SmoothDamp(OutTransition, 1f, ref outTransitionVelocity, 0.333333f);
			}
		}
		
		if (State == GameState.Started) {
		 			
			// The lava starts once, when the highest player passes heightBeforeLavaRising.
			if (lavaRising == false && PlayerHeight > heightBeforeLavaRising) {
				lavaRising = true;
				ShakeManager.ShakeFor(2f);
				LavaRisingSound.Play();
			}
			
			if (lavaRising) {
				// With lavaSpeed 2 and a 0.02 s frame, the lava climbs 0.04, or 0.08 during the
				// first 2 seconds.
				float lavaSpeedCurrent = Time.deltaTime * lavaSpeed;
				if (lavaRisingQuickTimer > 0f) {
					lavaRisingQuickTimer -= Time.deltaTime;
					lavaSpeedCurrent *= 2f;
				}
				
				LavaHeight += lavaSpeedCurrent;
				
				// With the player at 300 and the lava at 150, the lava jumps to 200.
				if (PlayerHeight - LavaHeight > maxLavaDistance) {
					LavaHeight = PlayerHeight - maxLavaDistance;
				}
 
			}
			
			// The cast truncates, so 57.9 counts as 57.
			MaxHeightReached = Mathf.Max(MaxHeightReached, (int)PlayerHeight);
			
			// The marker is removed when the run's whole-number height equals the top score
			// exactly.
			if (MaxHeightReached == HighScore && HighScoreLineObject != null) {
				Destroy( HighScoreLineObject );
			} 
			
			if (IsMultiPlayer && MultiPlayerCam != null) {
				// Bottom edge of the orthographic view; a player below it is killed with "Camera"
				// as the killer.
				float lowerBound = MultiPlayerCam.transform.position.y - MultiPlayerCam.orthographicSize;
				for (int i = 0; i < Players.Length; i++) {
					if (Players[i] != null) {
						if (Players[i].transform.position.y < lowerBound) {
							Players[i].Kill("Camera", null);
						}
					}
				}
			}
		} else {
			if (!IsMultiPlayer || State == GameState.Ended) {
				if (FirePressed()) {
					StartGame();
				}
			} else {
				// A player counts as ready while holding or just pressing fire, and the ready sign
				// follows that each frame.
				int readyCount = 0;
				for (int i = 0; i < Players.Length; i++) {
				
					PlayerController pC = Players[i].GetComponent<PlayerController>();
					if (pC.FireDown() || pC.FirePressed()) {
						ReadySign[i].SetActive(true);
						readyCount++;
					} else {
						ReadySign[i].SetActive(false);
					}
				}
				
				// At least two ready players fill the countdown over 1.2 seconds; if fewer are
				// ready, the timer and display reset.
				if (readyCount > 1) {
					multiPlayerStartTimer += Time.deltaTime;
					
					if (CountDownObject != null) {
						CountDownObject.Text.text = "Starting";
						CountDownObject.gameObject.SetActive(true);
						CountDownObject.SetProgress(multiPlayerStartTimer / multiPlayerStartTimerTotal);
					}
					
					if (multiPlayerStartTimer >= multiPlayerStartTimerTotal) {
					 
						for (int i = 0; i < Players.Length; i++) {
							PlayerController pC = Players[i].GetComponent<PlayerController>();
							// At start, only players still holding fire stay in; the rest are
							// destroyed.
							if (!pC.FireDown()) {
								Destroy( Players[i].gameObject );
							}
							
							ReadySign[i].SetActive(false);
						}
					 
						if (CountDownObject != null) {
							CountDownObject.gameObject.SetActive(false);
						}
						StartGame();
					}
				} else {
					if (CountDownObject != null) {
						CountDownObject.gameObject.SetActive(false);
					}
					multiPlayerStartTimer = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// True on the frame the mouse button, any new touch or the Fire1 button goes down.
	/// </summary>
	public bool FirePressed () {
		if (Input.GetMouseButtonDown(0)) {
			return true;
		}
		for (int i = 0; i < Input.touchCount; i++) {
			if (Input.GetTouch(i).phase == TouchPhase.Began) {
				return true;
			}
		}
		return Input.GetButtonDown("Fire1");
	}
	
	/// <summary>
	/// From NotStarted it starts play and cancels any pending switch. From Ended it starts one
	/// reload; the reloading flag blocks a second one.
	/// </summary>
	public void StartGame () {
		if (State == GameState.NotStarted) {
            Analytics.GameStart(IsMultiPlayer);
			
			State = GameState.Started;
			Music.Play();
			
			if (SwitchTarget != GUIButtons.Nope) {
				switchTimer = 0f;
				SwitchTarget = GUIButtons.Nope;
                Analytics.CancelledSwitch();
			} 
			
		} else if (State == GameState.Ended && !reloading) {
			reloading = true;
			StartCoroutine( Reload() );
		}
	}
	
	bool reloading = false;
	/// <summary>
	/// Eases the cover in faster than Update does, reloads the same scene at 0.95, and
	/// OnLevelWasLoaded then resets the level.
	/// </summary>
	IEnumerator Reload () {
		while (OutTransition < 0.95f) {
		 	OutTransition = Mathf.SmoothDamp(OutTransition, 1f, ref outTransitionVelocity, 0.25f);
			yield return new WaitForEndOfFrame();
		}
		Application.LoadLevel( Application.loadedLevel);
		reloading = false;
		yield break;
	}
	public void PlayerDied (Jumper2 jumper, string killer, string chunk = "", string id = "") {

		// The analytics height is the dying player's own y in multiplayer and the run's best
		// height in single player.
		int heightReached = IsMultiPlayer ? (int) jumper.transform.position.y : MaxHeightReached; 
        Analytics.PlayerDeath(IsMultiPlayer, heightReached, killer, chunk, id);

				
		Jumper2 lastAlivePlayer = null;
		int aliveCount = 0;
		for (int i = 0; i < Players.Length; i++) {
			// Nulling the slot removes the player from the alive count and starts its camera
			// weight fading in Update.
			if (Players[i] == jumper) {
				Players[i] = null;
			}
			
			if (Players[i] != null) {
				aliveCount++;
				lastAlivePlayer = Players[i];
			}
		}
		
		if (IsMultiPlayer == false) {
			if (aliveCount == 0) {
				Music.Stop();
				State = GameState.Ended;
				
                Analytics.GameEnded(false);
				
				AddToHighscore( MaxHeightReached, "YOU" );
			}
		} else {
			// The round ends when exactly one player is left; that player's number is stored as
			// WinningPlayer and its object is removed.
			if (aliveCount == 1) {
                Analytics.GameEnded(true);
				
				Music.Stop();
				State = GameState.Ended;
				WinningPlayer = lastAlivePlayer.GetComponent<PlayerController>().PlayerNumber;
				Destroy(lastAlivePlayer.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Returns the midpoint of all players' look-ahead ranges, minus cameraFocus. While Players is
	/// null it returns the last midpoint instead.
	/// </summary>
	public float CameraFocusRange (float cameraFocus) {
		if (Players == null) {
			return velocityOffsetFocus;
		}
		
		float playerHighest = 0;
		float playerLowest = float.MaxValue;
		for (int i = 0; i < Players.Length; i++) {
			Jumper2 p = Players[i];
			if (p != null) {
				float y = p.transform.position.y;
				// A flying player looks ahead by its vertical velocity, a grounded one by half its
				// jumpSpeed; in multiplayer, upward look-ahead is capped at 4.5 units.
				float withVelocity = p.IsFlying ? p.transform.position.y + p.rigidbody.velocity.y : p.transform.position.y + p.jumpSpeed / 2;
				
				if (IsMultiPlayer && withVelocity > y) {
					withVelocity = Mathf.Min(withVelocity, y + 4.5f);
				}
				
				PlayerCamMax[i] = Mathf.Max(y, withVelocity);
				
				PlayerCamMin[i] = Mathf.Min(y, withVelocity);
				
				playerHighest = Mathf.Max(PlayerCamMax[i], playerHighest);
				playerLowest = Mathf.Min(PlayerCamMin[i], playerLowest);
			}
		}
		
		// A dead player's last stored bounds still widen the range, scaled by its fading weight.
		// For live bounds 10 to 14, a dead max of 20 at weight 0.5 lifts the top to 17, so the
		// midpoint becomes 13.5.
		for (int i = 0; i < Players.Length; i++) {
			Jumper2 p = Players[i];
			if (p == null) {
			
				
				float diff0 = Mathf.Max(0, PlayerCamMax[i] - playerHighest);
				
				if (diff0 > 0) {
					playerHighest = Mathf.Max(playerHighest + diff0 * PlayerCameraFocus[i]);
				}
				
				
				
				float diff1 = Mathf.Min(0, PlayerCamMin[i] - playerLowest);
				
				if (diff1 < 0) {
					playerLowest = Mathf.Min(playerLowest + diff1 * PlayerCameraFocus[i]);
				}
			}
		}
		
		velocityOffsetFocus = playerLowest + (playerHighest - playerLowest)/2;
		
		return velocityOffsetFocus - cameraFocus;
	}
	
	/// <summary>
	/// Weighted mean of player heights by camera weight; a dead player keeps its last recorded y. A
	/// live player at 10 (weight 1) and a dead one at 20 (weight 0.25) give 15 / 1.25 = 12.
	/// </summary>
	public float GetPlayerPositionCenter () {
		if (Players == null) {
			return playerPositionCenter;
		}
		
		float pos = 0;
		float players = 0;
		for (int i = 0; i < Players.Length; i++) {
			Jumper2 p = Players[i];
			if (PlayerCameraFocus[i] <= 0) {
				continue;
			}
			if (p != null) {
				PlayerCamPos[i] = p.transform.position.y;
			}
			pos += PlayerCamPos[i] * PlayerCameraFocus[i];
			players += PlayerCameraFocus[i];
		}
		
		playerPositionCenter = (pos / players);
		
		return playerPositionCenter;
	}
	
	public float LeadingPlayerHeight () {
		float playerHeight = 0;
		foreach (Jumper2 p in Players) {
			if (p != null) {
				float playerY = p.transform.position.y;
				playerHeight = Mathf.Max(playerHeight, playerY);
			}
		}
		return playerHeight;
	}
	
	/// <summary>
	/// Draws a green line across the level width at y = 0, with a one-unit tick at each edge.
	/// </summary>
	void OnDrawGizmos () {
		Debug.DrawLine(Vector3.right * levelWidth / 2f + Vector3.up * 0.5f, Vector3.right * levelWidth / 2f + Vector3.down * 0.5f, Color.green);
		Debug.DrawLine(Vector3.left * levelWidth / 2f + Vector3.up * 0.5f, Vector3.left * levelWidth / 2f + Vector3.down * 0.5f, Color.green);
		
		Debug.DrawLine(Vector3.right * levelWidth / 2f, Vector3.left * levelWidth / 2f, Color.green);
	}
	
	void OnApplicationQuit()
	{
		// Ends the analytics agent's session when the application closes.
		FlurryAgent.Instance.onEndSession();
	}
}
