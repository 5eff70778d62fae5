/*
 * Runs one two-wave stage: it spawns the chosen player outfit, plays an opening cutscene and
 * dialog, then narrows the camera range and the side boundaries around each fight zone in turn.
 * Update drives the stage: the wave flags, one-shot start flags and a shared spawn timer move it
 * from wave 1 to a player-reached trigger for wave 2, then to a walk-off point. The kill and spawn
 * counts live on GameLogic, and Default resets them between waves. When the stage ends, the next
 * scene name and stage progress are saved through ES2 before the "Loading" scene is loaded.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using WellFired;
using Boo.Lang;

[Serializable]
public class Stage02Flow : MonoBehaviour
{
	/// <summary>
	/// Copied from GameLogic in Start; only "3/2", "4/3", "16/9" and "19.5/9" change camera limits
	/// or boundaries, and any other value leaves them as the scene set them.
	/// </summary>
	private string screenRatio;
	
	public string nextLevelName;
	
	/// <summary>
	/// Public so sequencer events or the inspector can raise them; Update clears each one when its
	/// kill target is met.
	/// </summary>
	public bool wave01;
	public bool wave02;
	private bool nextStage;
	
	/// <summary>
	/// One-shot guards so each wave's camera lock and boundary move run on its first active frame
	/// only.
	/// </summary>
	private bool wave01_start = true;
	private bool wave02_start = true;
	
	private Animation UIAnim;
	
	public GameObject arrowObj;
	public GameObject fingerObj;
	public GameObject fadeObj;
	
	private GameObject playerPrefabObj;
	private Transform playerPrefab;
	private Transform playerTrans;
	private PlayerCtrl_Touch playerCtrl;
	
	private Transform enemy01Prefab;
	private Transform enemyInstance;
	
	private Transform friendPrefab;
	private Transform friendInstance01;
	private Transform friendInstance02;
	
	private CameraCtrl cameraCtrl;
	private GameLogic gl;
	private MovePad movePad;
	
	/// <summary>
	/// Spawn timer shared by both waves; it only advances while a wave flag is set and is not reset
	/// when a wave begins.
	/// </summary>
	public float time;
	/// <summary>
	/// While true, Update widens the camera limits back toward defaultPosMinX and defaultPosMaxX.
	/// </summary>
	private bool toDefault;
	private float defaultPosMinX;
	private float defaultPosMaxX;
	
	private Transform boundryLeft;
	private Transform boundryRight;
	private Transform boundryUp;
	private Transform boundryDown;
	private Transform boundry01;
	private Transform boundry02;
	
	private Transform wave02_Trigger;
	
	private Collider wave01R_Collider;
	private Collider wave02L_Collider;
	private Collider wave02R_Collider;
	
	/// <summary>
	/// Their x is recomputed at wave start as the midpoint between the side boundaries, and the
	/// spawners use it to decide which side enemies enter from.
	/// </summary>
	public Transform wave01Location;
	public Transform wave02Location;
	
	public USSequencer cut01;
	public GameObject cutEnemy01;
	public GameObject cutEnemy02;
	/// <summary>
	/// Index 0 is used as a face texture and index 1 as a body texture, so at least two entries are
	/// required.
	/// </summary>
	public Texture2D[] cutNeedTex;
	
	private AudioController thisAudio;
	
	/// <summary>
	/// Makes WhenAutoMoveOver act only on its first call.
	/// </summary>
	private bool levelStart = true;
	
	/// <summary>
	/// Saved stage progress read in Start; LoadLevel only raises it, never lowers it.
	/// </summary>
	private int stageProgress;
	
	private Transform dialogPrefab;
	private Transform dialogInstance;
	
	public Stage02Flow ()
	{
	}
	
	public virtual void Awake()
	{
		thisAudio = GameObject.FindWithTag("Audio").GetComponent(typeof( AudioController )) as AudioController;
		gl = GetComponent(typeof( GameLogic )) as GameLogic;
		
		// Outfit 0 loads the base player prefab; any other value is appended to the outfit path,
		// so a missing resource leaves playerPrefabObj null and the next line throws.
		if (gl.outfit == 0)
		{
			playerPrefabObj = Resources.Load("Players/Player") as GameObject;
		}
		else
		{
			playerPrefabObj = Resources.Load("Players/Outfit/Player_O" + gl.outfit) as GameObject;
		}
		
		playerPrefab = playerPrefabObj.GetComponent(typeof( Transform )) as Transform;
		
		cameraCtrl = GameObject.FindWithTag("CameraRoot").GetComponent(typeof( CameraCtrl )) as CameraCtrl;
		movePad = GameObject.FindWithTag("MovePad").GetComponent(typeof( MovePad )) as MovePad;
		
		UIAnim = GameObject.FindWithTag("UICamera").GetComponent(typeof( Animation )) as Animation;
		
		boundryLeft = GameObject.Find("BoundryLeft").GetComponent(typeof( Transform )) as Transform;
		boundryRight = GameObject.Find("BoundryRight").GetComponent(typeof( Transform )) as Transform;
		boundryUp = GameObject.Find("BoundryUp").GetComponent(typeof( Transform )) as Transform;
		boundryDown = GameObject.Find("BoundryDown").GetComponent(typeof( Transform )) as Transform;
		boundry01 = GameObject.Find("Boundry01").GetComponent(typeof( Transform )) as Transform;
		boundry02 = GameObject.Find("Boundry02").GetComponent(typeof( Transform )) as Transform;
		
		wave02_Trigger = GameObject.Find("Wave02_Trigger").GetComponent(typeof( Transform )) as Transform;
		
		// Must happen in Awake: Start looks the player up by the "Player" tag and would find
		// nothing if this instantiation came later.
		Instantiate(playerPrefab, new Vector3(-0.6370365f, 0.1981766f, -0.2959051f), Quaternion.identity);
	}

	public virtual IEnumerator Start()
	{
		stageProgress = ES2.Load<int>("Stage");
		
		screenRatio = gl.screenRatio;
		
		playerTrans = GameObject.FindWithTag("Player").GetComponent(typeof( Transform )) as Transform;
		playerCtrl = (playerTrans as Transform).gameObject.GetComponent(typeof( PlayerCtrl_Touch )) as PlayerCtrl_Touch;
		
		enemy01Prefab = PoolManager.Pools["Enemy"].prefabs["Enemy01"];
		friendPrefab = PoolManager.Pools["Enemy"].prefabs["Friend_Soldier"];
		
		dialogPrefab = PoolManager.Pools["PublicPool"].prefabs["Dialog"];
		
		// Every ratio uses the same camera half-extent of 0.5285 to place the walls just past the
		// camera limits; "3/2" pulls each wall inward by 0.083 and "19.5/9" pushes it outward by
		// 0.157. Example for "3/2": left = 0.31 - 0.5285 + 0.083 = -0.1355, right = 2.16 + 0.5285
		// - 0.083 = 2.6055.
		if (screenRatio == "3/2")
		{
			cameraCtrl.minPos.x = 0.31f;
			cameraCtrl.maxPos.x = 2.16f;
			
			float a = cameraCtrl.minPos.x - 0.5285f + 0.083f;
			// Transform.position returns a struct copy, so the vector is read, its x changed, and
			// then written back; editing the copy alone would not move the wall.
			Vector3 b = boundryLeft.position;
			float c;
			b.x = c = a;
			boundryLeft.position = b;
			
			float e = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
			Vector3 f = boundryRight.position;
			float g;
			f.x = g = e;
			boundryRight.position = f;
		}
		else if (screenRatio == "4/3")
		{
			cameraCtrl.minPos.x = 0.31f;
			cameraCtrl.maxPos.x = 2.16f;
			
			float h = cameraCtrl.minPos.x - 0.5285f;
			Vector3 i = boundryLeft.position;
			float j;
			i.x = j = h;
			boundryLeft.position = i;
			
			float k = cameraCtrl.maxPos.x + 0.5285f;
			Vector3 l = boundryRight.position;
			float m;
			l.x = m = k;
			boundryRight.position = l;
		}
		else if (screenRatio == "16/9")
		{
			cameraCtrl.minPos.x = 0.31f;
			cameraCtrl.maxPos.x = 2.16f;
			
			float n = cameraCtrl.minPos.x - 0.5285f;
			Vector3 o = boundryLeft.position;
			float p;
			o.x = p = n;
			boundryLeft.position = o;
			
			float q = cameraCtrl.maxPos.x + 0.5285f;
			Vector3 r = boundryRight.position;
			float s;
			r.x = s = q;
			boundryRight.position = r;
		}
		else if (screenRatio == "19.5/9")
		{
			// The wider screen shows more of the level, so the camera range shrinks to 0.467–2.003
			// while the walls still end up near the other ratios' walls.
			cameraCtrl.minPos.x = 0.467f;
			cameraCtrl.maxPos.x = 2.003f;
			
			float t = cameraCtrl.minPos.x - 0.5285f - 0.157f;
			Vector3 u = boundryLeft.position;
			float v;
			u.x = v = t;
			boundryLeft.position = u;
			
			float w = cameraCtrl.maxPos.x + 0.5285f + 0.157f;
			Vector3 x = boundryRight.position;
			float y;
			x.x = y = w;
			boundryRight.position = x;
		}
		
		UIAnim.Play("UIOut");
		
		if (gl.musicTrigger == 1)
		{
			// The check keeps an already playing "Sudden" track from restarting.
			if (!AudioController.IsPlaying("Sudden"))
			{
				AudioController.PlayMusic("Sudden", 1, 0, 0);
			}
		}
		
		if (gl.sfxTrigger == 1)
		{
			AudioController.PlayAmbienceSound("Amb", 1, 0, 0);
		}
		
		// The delays line the intro up: the cutscene starts at 0.4 s, the dialog follows 1 s
		// later, and the UI returns 2.8 s after that.
		yield return new WaitForSeconds(0.4f);
		PlayCut();
		
		yield return new WaitForSeconds(1f);
		Dialog17();
		
		yield return new WaitForSeconds(2.8f);
		UIAnim.Play("UIIn");
	}

	public virtual void WhenAutoMoveOver()
	{
		// Only the first auto-move completion gives control back; later auto-moves such as the one
		// in NextStage leave the flag untouched.
		if (levelStart)
		{
			(playerTrans as Transform).gameObject.SendMessage("CutThruFalse", SendMessageOptions.DontRequireReceiver);
			movePad.SendMessage("CtrlTrue", SendMessageOptions.DontRequireReceiver);
			
			levelStart = false;
		}
	}

	public virtual void Update()
	{
		if (toDefault)
		{
			// Easing happens only while the player moves horizontally, so a standing player keeps
			// the narrow view until they walk. At 0.8 units per second, the "16/9" right limit
			// needs about 1.7 s of walking to widen from 0.79 to 2.16.
			if (playerCtrl.movement.x != 0)
			{
				if (cameraCtrl.minPos.x > defaultPosMinX)
				{
					cameraCtrl.minPos.x = cameraCtrl.minPos.x - Time.deltaTime * 0.8f;
				}
				
				if (cameraCtrl.maxPos.x < defaultPosMaxX)
				{
					cameraCtrl.maxPos.x = cameraCtrl.maxPos.x + Time.deltaTime * 0.8f;
				}
				
				// These clamps catch the last step overshooting the defaults, because the step
				// size depends on frame time.
				if (cameraCtrl.minPos.x <= defaultPosMinX)
				{
					cameraCtrl.minPos.x = defaultPosMinX;
				}
				
				if (cameraCtrl.maxPos.x >= defaultPosMaxX)
				{
					cameraCtrl.maxPos.x = defaultPosMaxX;
				}
			}
		}
		
		if (wave01)
		{
			if (wave01_start)
			{
				// Starting wave 1 cancels any wave 2 flag and stops any easing still in progress,
				// so the fixed limits below are not widened on the next frame.
				wave02 = false;
				toDefault = false;
				
				if (screenRatio == "3/2")
				{
					cameraCtrl.minPos.x = 0.31f;
					cameraCtrl.maxPos.x = 0.79f;
					
					float a = cameraCtrl.minPos.x - 0.5285f + 0.083f;
					Vector3 b = boundryLeft.position;
					float c;
					b.x = c = a;
					boundryLeft.position = b;
					
					float f = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
					Vector3 g = boundryRight.position;
					float h;
					g.x = h = f;
					boundryRight.position = g;
				}
				else if (screenRatio == "4/3")
				{
					cameraCtrl.minPos.x = 0.31f;
					cameraCtrl.maxPos.x = 0.79f;
					
					float i = cameraCtrl.minPos.x - 0.5285f;
					Vector3 j = boundryLeft.position;
					float k;
					j.x = k = i;
					boundryLeft.position = j;
					
					float l = cameraCtrl.maxPos.x + 0.5285f;
					Vector3 m = boundryRight.position;
					float n;
					m.x = n = l;
					boundryRight.position = m;
				}
				else if (screenRatio == "16/9")
				{
					cameraCtrl.minPos.x = 0.31f;
					cameraCtrl.maxPos.x = 0.79f;
					
					float o = cameraCtrl.minPos.x - 0.5285f;
					Vector3 p = boundryLeft.position;
					float q;
					p.x = q = o;
					boundryLeft.position = p;
					
					float r = cameraCtrl.maxPos.x + 0.5285f;
					Vector3 s = boundryRight.position;
					float t;
					s.x = t = r;
					boundryRight.position = s;
				}
				else if (screenRatio == "19.5/9")
				{
					cameraCtrl.minPos.x = 0.467f;
					cameraCtrl.maxPos.x = 0.633f;
					
					float u = cameraCtrl.minPos.x - 0.5285f - 0.157f;
					Vector3 v = boundryLeft.position;
					float w;
					v.x = w = u;
					boundryLeft.position = v;
					
					float x = cameraCtrl.maxPos.x + 0.5285f + 0.157f;
					Vector3 y = boundryRight.position;
					float z;
					y.x = z = x;
					boundryRight.position = y;
				}
				
				// Example for "16/9": left = 0.31 - 0.5285 = -0.2185 and right = 0.79 + 0.5285 =
				// 1.3185, so wave01Location.x becomes 0.55.
				float m1 = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				Vector3 n1 = wave01Location.position;
				float o1;
				n1.x = o1 = m1;
				wave01Location.position = n1;
				
				wave01_start = false;
			}
			
			time += Time.deltaTime;
			// A spawn is attempted at most every 0.3 s, and only while fewer than 14 have been
			// spawned and fewer than 3 are alive, so the wave holds at most three enemies at once.
			if (time >= 0.3f)
			{
				if (gl.totleCount < 14 && gl.enemyCount < 3)
					SpawnEnemy_W01();
				
				time = 0;
			}
			
			// Both counts must reach 14 so the wave ends only after every spawned enemy is killed;
			// Default then zeroes them for wave 2.
			if (gl.totleCount >= 14 && gl.killCount >= 14)
			{
				wave01 = false;
				Default();
			}
		}
		
		// Wave 2 can start only while no wave is running and it has not run yet, once the player
		// walks to or past the trigger's x.
		if (!wave01 && !wave02)
		{
			if (wave02_start)
				if (playerTrans.position.x >= wave02_Trigger.position.x)
					wave02 = true;
		}
		
		if (wave02)
		{
			if (wave02_start)
			{
				toDefault = false;
				
				if (screenRatio == "3/2")
				{
					cameraCtrl.minPos.x = 1.41385f;
					cameraCtrl.maxPos.x = 1.79f;
					
					float p1 = cameraCtrl.minPos.x - 0.5285f + 0.083f;
					Vector3 q1 = boundryLeft.position;
					float r1;
					q1.x = r1 = p1;
					boundryLeft.position = q1;
					
					float s1 = cameraCtrl.maxPos.x + 0.5285f - 0.083f;
					Vector3 t1 = boundryRight.position;
					float u1;
					t1.x = u1 = s1;
					boundryRight.position = t1;
				}
				else if (screenRatio == "4/3")
				{
					cameraCtrl.minPos.x = 1.41385f;
					cameraCtrl.maxPos.x = 1.79f;
					
					float v1 = cameraCtrl.minPos.x - 0.5285f;
					Vector3 w1 = boundryLeft.position;
					float x1;
					w1.x = x1 = v1;
					boundryLeft.position = w1;
					
					float y1 = cameraCtrl.maxPos.x + 0.5285f;
					Vector3 z1 = boundryRight.position;
					float a2;
					z1.x = a2 = y1;
					boundryRight.position = z1;
				}
				else if (screenRatio == "16/9")
				{
					cameraCtrl.minPos.x = 1.41385f;
					cameraCtrl.maxPos.x = 1.79f;
					
					float b2 = cameraCtrl.minPos.x - 0.5285f;
					Vector3 c2 = boundryLeft.position;
					float d2;
					c2.x = d2 = b2;
					boundryLeft.position = c2;
					
					float e2 = cameraCtrl.maxPos.x + 0.5285f;
					Vector3 f2 = boundryRight.position;
					float g2;
					f2.x = g2 = e2;
					boundryRight.position = f2;
				}
				
				else if (screenRatio == "19.5/9")
				{
					// For "19.5/9" the lock range is only 0.062 wide, so the camera stays almost
					// fixed during this wave.
					cameraCtrl.minPos.x = 1.57085f;
					cameraCtrl.maxPos.x = 1.633f;
					
					float h2 = cameraCtrl.minPos.x - 0.5285f - 0.157f;
					Vector3 i2 = boundryLeft.position;
					float j2;
					i2.x = j2 = h2;
					boundryLeft.position = i2;
					
					float k2 = cameraCtrl.maxPos.x + 0.5285f + 0.157f;
					Vector3 l2 = boundryRight.position;
					float m2;
					l2.x = m2 = k2;
					boundryRight.position = l2;
				}
				
				float n2 = (boundryRight.position.x - boundryLeft.position.x)/2 + boundryLeft.position.x;
				Vector3 o2 = wave02Location.position;
				float p2;
				o2.x = p2 = n2;
				wave02Location.position = o2;
				
				wave02_start = false;
			}
			
			time += Time.deltaTime;
			if (time >= 0.3f)
			{
				if (gl.totleCount < 12 && gl.enemyCount < 3)
					SpawnEnemy_W02();
				
				time = 0;
			}
			
			// Unlike wave 1, finishing here also arms nextStage, so the walk-off check below
			// starts on this same frame.
			if (gl.totleCount >= 12 && gl.killCount >= 12)
			{
				wave02 = false;
				Default();
				
				nextStage = true;
			}
		}
		
		if (nextStage)
		{
			// The exit line is 2.640516, or 2.557516 on "3/2", which matches that ratio's right
			// wall sitting 0.083 further in.
			if (playerTrans.position.x >= (screenRatio == "3/2" ? 2.640516f - 0.083f : 2.640516f))
			{
				StartCoroutine (NextStage());
				// Cleared right after the coroutine starts so NextStage is launched only once.
				nextStage = false;
			}
		}
	}

	public virtual void SpawnEnemy_W01()
	{
		// Enemies enter from the wall opposite the player's side of the fight-zone midpoint, at
		// the fixed ground height and a random depth between the top and bottom walls.
		if (playerTrans.position.x <= wave01Location.position.x)
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		
		if (playerTrans.position.x >= wave01Location.position.x)
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	/// <summary>
	/// Same rule as SpawnEnemy_W01, measured against wave02Location.
	/// </summary>
	public virtual void SpawnEnemy_W02()
	{
		if (playerTrans.position.x <= wave02Location.position.x)
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryRight.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
		
		if (playerTrans.position.x >= wave02Location.position.x)
		{
			enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemy01Prefab, new Vector3(boundryLeft.position.x, 0.1981766f, UnityEngine.Random.Range(boundryUp.position.z, boundryDown.position.z)), Quaternion.identity);
		}
	}

	public virtual IEnumerator LoadLevel()
	{
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		// Progress is only raised to 3, so replaying this stage after later ones keeps the higher
		// saved value.
		if (stageProgress < 3)
			ES2.Save<int>(3, "Stage");
		
		// The name is saved before the "Loading" scene is loaded; the 0.4 s wait below leaves time
		// for the fade started above.
		ES2.Save<string>(nextLevelName, "LoadLevel");
		
		yield return new WaitForSeconds(0.4f);
		
		Application.LoadLevel("Loading");
	}

	public virtual IEnumerator RestartLevel()
	{
		fadeObj.SendMessage("FadeIn", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(0.4f);
		
		Application.LoadLevel("2");
	}

	public virtual void PlayCut()
	{
		// Stopping first makes the sequence restart from its beginning even if it is already
		// playing.
		cut01.Stop();
		cut01.Play();
	}

	public virtual void StopCut()
	{
		cut01.Stop();
	}

	/// <summary>
	/// Shows the finger and arrow prompt, moves the walls straight to the full-stage range, and
	/// sets toDefault so Update eases the camera limits out to the same range. The camera limits
	/// themselves are not changed here, so the walls open at once while the view widens only as the
	/// player walks.
	/// </summary>
	public virtual void Default()
	{
		(fingerObj.GetComponent(typeof( Renderer )) as Renderer).enabled = true;
		(arrowObj.GetComponent(typeof( Renderer )) as Renderer).enabled = true;
		
		fingerObj.SendMessage("PlayFingerAnim", SendMessageOptions.DontRequireReceiver);
		
		toDefault = true;
		
		if (screenRatio == "3/2")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 2.16f;
			
			float a = defaultPosMinX - 0.5285f + 0.083f;
			Vector3 b = boundryLeft.position;
			float c;
			b.x = c = a;
			boundryLeft.position = b;
			
			float e = defaultPosMaxX + 0.5285f - 0.083f;
			Vector3 f = boundryRight.position;
			float g;
			f.x = g = e;
			boundryRight.position = f;
		}
		else if (screenRatio == "4/3")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 2.16f;
			
			float h = defaultPosMinX - 0.5285f;
			Vector3 i = boundryLeft.position;
			float j;
			i.x = j = h;
			boundryLeft.position = i;
			
			float k = defaultPosMaxX + 0.5285f;
			Vector3 l = boundryRight.position;
			float m;
			l.x = m = k;
			boundryRight.position = l;
		}
		else if (screenRatio == "16/9")
		{
			defaultPosMinX = 0.31f;
			defaultPosMaxX = 2.16f;
			
			float n = defaultPosMinX - 0.5285f;
			Vector3 o = boundryLeft.position;
			float p;
			o.x = p = n;
			boundryLeft.position = o;
			
			float q = defaultPosMaxX + 0.5285f;
			Vector3 r = boundryRight.position;
			float s;
			r.x = s = q;
			boundryRight.position = r;
		}
		
		else if (screenRatio == "19.5/9")
		{
			defaultPosMinX = 0.467f;
			defaultPosMaxX = 2.003f;
			
			float t = defaultPosMinX - 0.5285f - 0.157f;
			Vector3 u = boundryLeft.position;
			float v;
			u.x = v = t;
			boundryLeft.position = u;
			
			float w = defaultPosMaxX + 0.5285f + 0.157f;
			Vector3 x = boundryRight.position;
			float y;
			x.x = y = w;
			boundryRight.position = x;
		}
		
		// Zeroed so the next wave's spawn and kill thresholds count from zero.
		gl.totleCount = 0;
		gl.killCount = 0;
	}

	public virtual void Wave01()
	{
		wave01 = true;
	}

	public virtual void Wave02()
	{
		wave02 = true;
	}

	/// <summary>
	/// Both cutscene enemies get the same face and body textures, in slot 0 only.
	/// </summary>
	public virtual void ChangeCutEnemyTex01()
	{
		EnemyTexCtrl enemyTexCtrl1 = cutEnemy01.GetComponent(typeof( EnemyTexCtrl )) as EnemyTexCtrl;
		enemyTexCtrl1.faceTex[0] = cutNeedTex[0];
		enemyTexCtrl1.bodyTex[0] = cutNeedTex[1];
		
		EnemyTexCtrl enemyTexCtrl2 = cutEnemy02.GetComponent(typeof( EnemyTexCtrl )) as EnemyTexCtrl;
		enemyTexCtrl2.faceTex[0] = cutNeedTex[0];
		enemyTexCtrl2.bodyTex[0] = cutNeedTex[1];
	}

	public virtual void showCutEnemy01()
	{
		// Moves the object to a fixed position before activating it, then sends OnSpawned so its
		// own spawn setup runs as it does for pooled enemies.
		cutEnemy01.transform.position = new Vector3(-10, 10, 10);
		cutEnemy01.SetActiveRecursively(true);
		cutEnemy01.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void showCutEnemy02()
	{
		cutEnemy02.transform.position = new Vector3(-10, 10, 10);
		cutEnemy02.SetActiveRecursively(true);
		cutEnemy02.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void ShowCutEnemy123()
	{
		showCutEnemy01();
		showCutEnemy02();
	}

	/// <summary>
	/// Spawns a friendly soldier from the enemy pool at a fixed spot and fills face slots 0–4 with
	/// one texture, so faceTex must hold at least five entries; SpawnFriend02 differs only in its
	/// z.
	/// </summary>
	public virtual void SpawnFriend01()
	{
		friendInstance01 = PoolManager.Pools["Enemy"].Spawn(friendPrefab, new Vector3(1.05f, 0.1981766f, -0.2638797f), Quaternion.identity);
		EnemyTexCtrl enemyTexCtrl = (friendInstance01 as Transform).gameObject.GetComponent(typeof( EnemyTexCtrl )) as EnemyTexCtrl;
		enemyTexCtrl.faceTex[0] = cutNeedTex[0];
		enemyTexCtrl.faceTex[1] = cutNeedTex[0];
		enemyTexCtrl.faceTex[2] = cutNeedTex[0];
		enemyTexCtrl.faceTex[3] = cutNeedTex[0];
		enemyTexCtrl.faceTex[4] = cutNeedTex[0];
		enemyTexCtrl.bodyTex[0] = cutNeedTex[1];
	}

	public virtual void SpawnFriend02()
	{
		friendInstance02 = PoolManager.Pools["Enemy"].Spawn(friendPrefab, new Vector3(1.05f, 0.1981766f, -0.4075786f), Quaternion.identity);
		EnemyTexCtrl enemyTexCtrl = (friendInstance02 as Transform).gameObject.GetComponent(typeof( EnemyTexCtrl )) as EnemyTexCtrl;
		enemyTexCtrl.faceTex[0] = cutNeedTex[0];
		enemyTexCtrl.faceTex[1] = cutNeedTex[0];
		enemyTexCtrl.faceTex[2] = cutNeedTex[0];
		enemyTexCtrl.faceTex[3] = cutNeedTex[0];
		enemyTexCtrl.faceTex[4] = cutNeedTex[0];
		enemyTexCtrl.bodyTex[0] = cutNeedTex[1];
	}

	/// <summary>
	/// Sends the player an auto-move target and a direction value of false; the player's auto-move
	/// completion then reaches WhenAutoMoveOver, which returns control once.
	/// </summary>
	public virtual void PlayerAutoMove01()
	{
		(playerTrans as Transform).gameObject.SendMessage("AutoMoveTarget", new Vector3(0.09202867f, 0.1981766f, -0.2959051f), SendMessageOptions.DontRequireReceiver);
		(playerTrans as Transform).gameObject.SendMessage("AutoMoveTargetDir", false, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Takes control from the player and walks them to x = 3, past the exit line, then loads the
	/// next level after 1 s.
	/// </summary>
	public virtual IEnumerator NextStage()
	{
		movePad.SendMessage("CtrlFalse");
		(playerTrans as Transform).gameObject.SendMessage("CutThruTrue", SendMessageOptions.DontRequireReceiver);
		
		(playerTrans as Transform).gameObject.SendMessage("AutoMoveTarget", new Vector3(3, 0.1981766f, -0.2668747f), SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(1);
		StartCoroutine(LoadLevel());
	}

	public virtual void Dialog17()
	{
		// GameLogic's canDialog setting can switch the dialog off entirely.
		if (gl.canDialog)
		{
			// The bubble is parented to the second cutscene enemy at a small offset and tilted 35°
			// on x, gets message 17, and is returned to the pool after 3 s.
			dialogInstance = PoolManager.Pools["PublicPool"].Spawn(dialogPrefab, cutEnemy02.transform.position + new Vector3(0.0390718f, 0.146823f, 0.0635786f), Quaternion.Euler(35, 0, 0), ( cutEnemy02 as GameObject ).transform);
			( dialogInstance as Transform ).SendMessage( "Msg", 17, SendMessageOptions.DontRequireReceiver );
			( dialogInstance as Transform ).SendMessage( "ZoomL", SendMessageOptions.DontRequireReceiver );
			
			PoolManager.Pools["PublicPool"].Despawn(dialogInstance, 3f);
		}
	}
	
	public virtual void Main()
	{
	}
}
