/*
 * Tracks the player's experience and level and plays the level-up effects. Awake builds the
 * per-level requirement table and loads saved progress with ES2. Start caches the bar renderer and
 * the pooled effect prefabs. Update redraws the bar when curExp changes, saves on a timer, and
 * performs a level-up once curExp reaches the current requirement. curExp is a public field that
 * nothing here adds to; this component only reads and consumes it. A level-up starts SpawnEfx,
 * whose flags make Update drive LevelUpEfx and LevelUpTextStar every frame until the coroutine
 * clears them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[Serializable]
public class ExpLogic : UnityEngine.MonoBehaviour
{
	public UnityEngine.Renderer expBarRender;
	public int limitLevel;
	public int totleExp;
	public int curExp;
	/// <summary>
	/// The curExp value last drawn into the bar. It starts at 0, so Update only redraws once curExp
	/// differs from that value.
	/// </summary>
	private int oldExp;
	public int playerLevel;
	/// <summary>
	/// Indexed by level. Each entry is the curExp needed to leave that level, and the same value
	/// scales the bar fill.
	/// </summary>
	public float[] levelNeedExp;
	/// <summary>
	/// Accumulates frame time while below limitLevel. When it reaches saveInterval, Update resets
	/// it and calls Save.
	/// </summary>
	public float saveTime;
	public float saveInterval;
	private tk2dTextMesh levelText;
	private GameLogic gl;
	private UnityEngine.Transform levelUpParPrefab;
	private UnityEngine.Transform levelUpParInstance;
	private UnityEngine.Transform levelUpParInstance02;
	private UnityEngine.Transform levelUpParInstance03;
	private UnityEngine.Transform levelUpEffortPrefab;
	private UnityEngine.Transform levelUpEffortInstance;
	private UnityEngine.Transform levelUpEffortInstance02;
	private UnityEngine.Transform levelUpEffortInstance03;
	private UnityEngine.Transform levelUpRayPrefab;
	private UnityEngine.Transform levelUpRayInstance;
	private UnityEngine.Transform magicGlowPrefab;
	private UnityEngine.Transform magicGlowInstance;
	private UnityEngine.Transform levelUpTextPrefab;
	private UnityEngine.Transform levelUpTextInstance;
	private UnityEngine.Transform levelUpStarPrefab;
	private UnityEngine.Transform levelUpStarInstance;
	private UnityEngine.Transform thisTrans;
	private float time;
	private float time02;
	private float time03;
	private float time04;
	private float time05;
	private float starTime;
	/// <summary>
	/// Set by SpawnEfx and cleared by it 2.6 seconds later. While it is true, Update spawns effects
	/// and fades the three alpha values.
	/// </summary>
	private bool spawnEfx;
	private bool spawnStar;
	private int playerLevel20Trophy;
	private int playerLevel40Trophy;
	/// <summary>
	/// These alphas start at the values set in SpawnEfx and drop each frame, so particles spawned
	/// later in the effect are fainter.
	/// </summary>
	private float parAlpha;
	private float glowAlpha;
	private float effortAlpha;

	/// <summary>
	/// Drops the cached scene and pool references when the component is destroyed.
	/// </summary>
	public virtual void OnDestroy()
	{
		expBarRender = null;
		gl = null;
		levelUpParPrefab = null;
		levelUpParInstance = null;
		levelUpParInstance02 = null;
		levelUpParInstance03 = null;
		levelUpEffortPrefab = null;
		levelUpEffortInstance = null;
		levelUpEffortInstance02 = null;
		levelUpEffortInstance03 = null;
		levelUpRayPrefab = null;
		levelUpRayInstance = null;
		magicGlowPrefab = null;
		magicGlowInstance = null;
		levelUpTextPrefab = null;
		levelUpTextInstance = null;
		levelUpStarPrefab = null;
		levelUpStarInstance = null;
		thisTrans = null;
	}

	public virtual void Awake()
	{
		// There are 41 slots, so the index equals the level for levels 1 to 40. Slot 0 stays 0.
		levelNeedExp = new float[41];
		for (int _i = 1; _i <= 40; _i++)
		{
			if (_i == 1)
			{
				levelNeedExp[_i] = 200;
			}
			else if (_i == 2)
			{
				levelNeedExp[_i] = 380;
			}
			else if (_i == 3)
			{
				levelNeedExp[_i] = 550;
			}
			else if (_i > 30)
			{
				// Levels 31 to 40 copy the previous entry, so they all need the same amount as
				// level 30.
				levelNeedExp[_i] = levelNeedExp[_i - 1];
			}
			else
			{
				// Each step grows by 30 plus twice the previous level. Level 4 needs 550 + 30 +
				// 2*3 = 586, and level 5 needs 586 + 30 + 2*4 = 624.
				levelNeedExp[_i] = levelNeedExp[_i - 1] + 30 + 2 * (_i - 1);
			}
		}
		// Each saved key falls back to a fresh-game default (level 1, zero experience, hints not
		// yet shown) when it is absent.
		if (ES2.Exists("PlayerLevel"))
		{
			playerLevel = ES2.Load<int>("PlayerLevel");
		}
		else
		{
			playerLevel = 1;
		}
		if (ES2.Exists("TotleExp"))
		{
			totleExp = ES2.Load<int>("TotleExp");
		}
		else
		{
			totleExp = 0;
		}
		if (ES2.Exists("CurExp"))
		{
			curExp = ES2.Load<int>("CurExp");
		}
		else
		{
			curExp = 0;
		}
		if (ES2.Exists("PlayerLevel20Trophy"))
		{
			playerLevel20Trophy = ES2.Load<int>("PlayerLevel20Trophy");
		}
		else
		{
			playerLevel20Trophy = 0;
		}
		if (ES2.Exists("PlayerLevel40Trophy"))
		{
			playerLevel40Trophy = ES2.Load<int>("PlayerLevel40Trophy");
		}
		else
		{
			playerLevel40Trophy = 0;
		}
		gl = (GameLogic)UnityEngine.GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
		levelText = (tk2dTextMesh)UnityEngine.GameObject.Find("LevelText").GetComponent(typeof(tk2dTextMesh));
		// The level text is written here so it is right from the first frame. After that it
		// changes only on a level-up.
		levelText.text = playerLevel.ToString();
	}

	public virtual void Start()
	{
		thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		expBarRender = (UnityEngine.Renderer)UnityEngine.GameObject.FindWithTag("ExpBar").GetComponent(typeof(UnityEngine.Renderer));
		// curExp is an int and the table holds floats, so the division is floating point. With 100
		// of 200 the cutoff is 0.977 - 0.5*0.977 = 0.4885, and a full bar gives 0.
		expBarRender.material.SetFloat("_Cutoff", 0.977f - curExp / levelNeedExp[playerLevel] * 0.977f);
		levelUpParPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpPar"];
		levelUpEffortPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpEffort"];
		levelUpRayPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpRay"];
		magicGlowPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["MagicGlow"];
		levelUpTextPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpText"];
		levelUpStarPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["LevelUpStar"];
		// Update checks level 40 only at the moment of a level-up. This check catches a saved
		// level of 40 or more whose hint flag was never stored.
		if (playerLevel >= 40 && playerLevel40Trophy != 1)
		{
			playerLevel40Trophy = 1;
			ES2.Save<int>(1, "PlayerLevel40Trophy");
			gl.ShowTrophyHint(32);
		}
	}

	public virtual void Update()
	{
		if (spawnEfx)
		{
			LevelUpEfx();
			parAlpha -= UnityEngine.Time.deltaTime * 0.3f;
			glowAlpha -= UnityEngine.Time.deltaTime * 0.15f;
			effortAlpha -= UnityEngine.Time.deltaTime * 0.3f;
		}
		if (spawnStar)
		{
			LevelUpTextStar();
		}
		// At or above limitLevel there is no bar redraw, no timed save and no level-up.
		if (playerLevel < limitLevel)
		{
			if (curExp != oldExp)
			{
				expBarRender.material.SetFloat("_Cutoff", 0.977f - curExp / levelNeedExp[playerLevel] * 0.977f);
				oldExp = curExp;
			}
			saveTime += UnityEngine.Time.deltaTime;
			if (saveTime >= saveInterval)
			{
				saveTime = 0;
				Save();
			}
			// Only one level is gained per frame, and the surplus carries over. For example, 250
			// at level 1 becomes 50 at level 2, and a larger surplus levels again on the next
			// frame.
			if (curExp >= levelNeedExp[playerLevel])
			{
				curExp = (int)(curExp - levelNeedExp[playerLevel]);
				playerLevel += 1;
				StartCoroutine(SpawnEfx());
				int _temp;
				int _temp2;
				// A missing key counts as 2 before the +2, so the first level-up stores 4 for each
				// point counter.
				if (ES2.Exists("StatsPoint"))
				{
					_temp = ES2.Load<int>("StatsPoint");
				}
				else
				{
					_temp = 2;
				}
				_temp += 2;
				if (ES2.Exists("CurLvPoint"))
				{
					_temp2 = ES2.Load<int>("CurLvPoint");
				}
				else
				{
					_temp2 = 2;
				}
				_temp2 += 2;
				ES2.Save<int>(_temp, "StatsPoint");
				ES2.Save<int>(_temp2, "CurLvPoint");
				// Level and experience are saved at once rather than waiting for the timed Save,
				// which never stores the level.
				ES2.Save<int>(playerLevel, "PlayerLevel");
				ES2.Save<int>(curExp, "CurExp");
				ES2.Save<int>(totleExp, "TotleExp");
				levelText.text = playerLevel.ToString();
				if (playerLevel >= 20)
				{
					if (playerLevel20Trophy != 1)
					{
						playerLevel20Trophy = 1;
						ES2.Save<int>(1, "PlayerLevel20Trophy");
						gl.ShowTrophyHint(31);
					}
				}
				if (playerLevel >= 40 && playerLevel40Trophy != 1)
				{
					playerLevel40Trophy = 1;
					ES2.Save<int>(1, "PlayerLevel40Trophy");
					gl.ShowTrophyHint(32);
				}
				// This is an else chain, so when several of these GameLogic levels are equal, only
				// the first matching hint coroutine starts.
				if (playerLevel == gl.lv_Charge)
				{
					StartCoroutine(gl.ChargeLevelHint());
				}
				else
				{
					if (playerLevel == gl.lv_Whirl)
					{
						StartCoroutine(gl.WhirlLevelHint());
					}
					else
					{
						if (playerLevel == gl.lv_Super)
						{
							StartCoroutine(gl.SuperLevelHint());
						}
					}
				}
			}
		}
		// At the cap, any experience added is thrown away every frame.
		if (playerLevel == limitLevel)
		{
			curExp = 0;
		}
	}

	/// <summary>
	/// Writes only the two experience values. The level is saved by the level-up path alone.
	/// </summary>
	public virtual void Save()
	{
		ES2.Save<int>(curExp, "CurExp");
		ES2.Save<int>(totleExp, "TotleExp");
	}

	/// <summary>
	/// Timeline: stars spawn for 2.2 seconds and the other effects for 2.6 seconds. By then
	/// parAlpha has fallen to about 0.8 - 0.3*2.6 = 0.02.
	/// </summary>
	public virtual IEnumerator SpawnEfx()
	{
		parAlpha = 0.8f;
		effortAlpha = 1;
		glowAlpha = 0.6f;
		spawnEfx = true;
		spawnStar = true;
		AudioController.Play("LevelUp");
		levelUpTextInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpTextPrefab, thisTrans.position + new UnityEngine.Vector3(0, 0.222f, 0.1f), UnityEngine.Quaternion.Euler(35, 0, 0), thisTrans);
		// The despawn is scheduled for 2.6 seconds, the same moment the coroutine clears spawnEfx.
		PathologicalGames.PoolManager.Pools["PublicPool"].Despawn(levelUpTextInstance, 2.6f);
		yield return new UnityEngine.WaitForSeconds(2.2f);
		spawnStar = false;
		yield return new UnityEngine.WaitForSeconds(0.4f);
		spawnEfx = false;
	}

	public virtual void LevelUpEfx()
	{
		// Five independent timers let each effect type spawn on its own cadence.
		time += UnityEngine.Time.deltaTime;
		time02 += UnityEngine.Time.deltaTime;
		time03 += UnityEngine.Time.deltaTime;
		time04 += UnityEngine.Time.deltaTime;
		time05 += UnityEngine.Time.deltaTime;
		// A new random threshold is drawn every frame, so the spacing varies between spawns and is
		// not a fixed period.
		if (time >= UnityEngine.Random.Range(0.1f, 0.15f))
		{
			levelUpEffortInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpEffortPrefab, thisTrans.position + new UnityEngine.Vector3(0, -0.05f, 0.1f), UnityEngine.Quaternion.Euler(35, 0, UnityEngine.Random.Range(55, -55)));
			levelUpEffortInstance.gameObject.SendMessage("SetAlpha", effortAlpha, UnityEngine.SendMessageOptions.DontRequireReceiver);
			time = 0;
		}
		// This timer spawns a particle and an extra effort sprite together, each given its current
		// alpha.
		if (time02 >= UnityEngine.Random.Range(0.1f, 0.15f))
		{
			levelUpParInstance02 = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpParPrefab, thisTrans.position + new UnityEngine.Vector3(0, -0.05f, 0.1f), UnityEngine.Quaternion.Euler(35, 0, UnityEngine.Random.Range(55, -55)));
			levelUpParInstance02.gameObject.SendMessage("SetAlpha", parAlpha, UnityEngine.SendMessageOptions.DontRequireReceiver);
			levelUpEffortInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpEffortPrefab, thisTrans.position + new UnityEngine.Vector3(0, -0.05f, 0.1f), UnityEngine.Quaternion.Euler(35, 0, UnityEngine.Random.Range(55, -55)));
			levelUpEffortInstance.gameObject.SendMessage("SetAlpha", effortAlpha, UnityEngine.SendMessageOptions.DontRequireReceiver);
			time02 = 0;
		}
		if (time03 >= UnityEngine.Random.Range(0.1f, 0.15f))
		{
			levelUpEffortInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpEffortPrefab, thisTrans.position + new UnityEngine.Vector3(0, -0.05f, 0.1f), UnityEngine.Quaternion.Euler(35, 0, UnityEngine.Random.Range(55, -55)));
			levelUpEffortInstance.gameObject.SendMessage("SetAlpha", effortAlpha, UnityEngine.SendMessageOptions.DontRequireReceiver);
			time03 = 0;
		}
		if (time04 >= UnityEngine.Random.Range(0.08f, 0.1f))
		{
			// The glow appears at a random point slightly above and in front of the player.
			magicGlowInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(magicGlowPrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(0.1f, -0.1f), thisTrans.position.y + UnityEngine.Random.Range(0.14f, 0.2f), thisTrans.position.z - 0.05f), UnityEngine.Quaternion.Euler(35, 0, 0));
			// The glow messages are sent only when the pool returned an instance. The other spawns
			// here send theirs without this check.
			if (magicGlowInstance != null)
			{
				magicGlowInstance.SendMessage("FireColor", UnityEngine.SendMessageOptions.DontRequireReceiver);
				magicGlowInstance.gameObject.SendMessage("SetAlpha", glowAlpha, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			time04 = 0;
		}
		if (time05 >= UnityEngine.Random.Range(0.1f, 0.15f))
		{
			levelUpRayInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpRayPrefab, new UnityEngine.Vector3(thisTrans.position.x + UnityEngine.Random.Range(0.05f, -0.05f), thisTrans.position.y, thisTrans.position.z + UnityEngine.Random.Range(0.1f, -0.02f)), UnityEngine.Quaternion.Euler(35, 0, 0));
			levelUpRayInstance.gameObject.SendMessage("SetAlpha", parAlpha, UnityEngine.SendMessageOptions.DontRequireReceiver);
			time05 = 0;
		}
	}

	public virtual void LevelUpTextStar()
	{
		starTime += UnityEngine.Time.deltaTime;
		// Stars are parented to the player so they follow it while the effect lasts.
		if (starTime >= UnityEngine.Random.Range(0.2f, 0.3f))
		{
			levelUpStarInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(levelUpStarPrefab, thisTrans.position + new UnityEngine.Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(0.216f, 0.265f), 0.08f), UnityEngine.Quaternion.Euler(35, 0, 0), thisTrans);
			starTime = 0;
		}
	}

	public virtual void Main()
	{
	}
}
