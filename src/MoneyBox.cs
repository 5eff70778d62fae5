/*
 * Runs a breakable box that reacts to StageAtk hits. An enemy box vanishes on the first hit and
 * spawns a pooled enemy. The other kinds count hits, flash and shake until hitNum reaches maxHit,
 * then open, drop pooled loot or a weapon pickup and notify the GameLogic object by SendMessage.
 * Flash, the iTween callback UpdateChangeColor and LateUpdate share changeColor and canColor to
 * tint the material. After opening, Twink blinks the box and ends in Hide, and Show or ShowNoSmoke
 * make it visible again and reset the hit count.
 */
using System;
using System.Collections;
using Boo.Lang;
using PathologicalGames;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MoneyBox : MonoBehaviour
{
	/// <summary>
	/// The kind flags are checked in StageAtk in the order enemyBox, bossBox, trapBox; the first
	/// one set wins, and with none set the box is an ordinary loot box.
	/// </summary>
	public bool enemyBox;

	public bool bossBox;

	public bool bigBox;

	public bool trapBox;

	/// <summary>
	/// The boss flags only matter for boss boxes and are tested in this declaration order, so if
	/// several are set only the first true one is used.
	/// </summary>
	public bool autoBoss;

	public bool wildBoss;

	public bool fishBoss;

	public bool spiderBoss;

	public bool robotBoss;

	public bool iceBoss;

	public bool deathBoss;

	public bool skullBoss;

	/// <summary>
	/// Hits needed to open the box, chosen in Start: 4 for a big box, otherwise 2 or 3.
	/// </summary>
	private int maxHit;

	public tk2dSprite boxSprite;

	public tk2dSpriteAnimator boxAnim;

	public Renderer render;

	public Renderer shadowRender;

	public Color flashColor;

	public Color initialColor;

	public iTween.EaseType flashEasetype;

	public float flashTime;

	private Animation shakeAnim;

	private Transform thisTrans;

	/// <summary>
	/// Hits taken so far; it is reset to 0 only by Show and ShowNoSmoke, not when the box opens.
	/// </summary>
	private int hitNum;

	/// <summary>
	/// While true, LateUpdate copies changeColor into the material each frame; Flash_CanColor sets
	/// and clears it.
	/// </summary>
	private bool canColor;

	/// <summary>
	/// Latest colour pushed by the iTween ValueTo through UpdateChangeColor.
	/// </summary>
	private Color changeColor;

	private GameObject gl;

	private AudioController publicAudio;

	private Transform flashPrefab;

	/// <summary>
	/// The instance fields below each hold only the most recent spawn and are overwritten by the
	/// next one.
	/// </summary>
	private Transform flashInstance;

	private Transform flashPrefabNew;

	private Transform flashInstanceNew;

	private Transform foodPrefab;

	private Transform foodInstance;

	private Transform bijouPrefab;

	private Transform bijouInstance;

	private Transform coinPrefab;

	private Transform coinInstance;

	private Transform weaponsItemPrefab;

	private Transform weaponsItemInstance;

	private Transform enemyPrefab;

	private Transform enemyInstance;

	private Transform smokePrefab;

	private Transform smokeInstance;

	/// <summary>
	/// Drops references held by this component when it is destroyed.
	/// </summary>
	public virtual void OnDestroy()
	{
		boxAnim = null;
		shakeAnim = null;
		thisTrans = null;
		publicAudio = null;
	}

	/// <summary>
	/// Needs scene objects tagged PublicAudio and GameLogic and an assigned boxAnim whose object
	/// has an Animation; if any is missing, a lookup here or a later use of it throws.
	/// </summary>
	public virtual void Awake()
	{
		publicAudio = (AudioController)GameObject.FindWithTag("PublicAudio").GetComponent(typeof(AudioController));
		gl = GameObject.FindWithTag("GameLogic");
		thisTrans = (Transform)GetComponent(typeof(Transform));
		shakeAnim = (Animation)boxAnim.GetComponent(typeof(Animation));
	}

	/// <summary>
	/// Looks up pooled prefabs once, which requires the PublicPool and PrePool pools to already
	/// hold these names. Random.Range with ints excludes the upper bound, so a normal box needs 2
	/// or 3 hits.
	/// </summary>
	public virtual void Start()
	{
		coinPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemCoin"];
		bijouPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemBijou"];
		foodPrefab = PoolManager.Pools["PublicPool"].prefabs["ItemFood"];
		weaponsItemPrefab = PoolManager.Pools["PrePool"].prefabs["WeaponsItem"];
		flashPrefab = PoolManager.Pools["PublicPool"].prefabs["AtkFlash"];
		flashPrefabNew = PoolManager.Pools["PublicPool"].prefabs["AtkFlashNew"];
		if (bigBox)
		{
			maxHit = 4;
		}
		else
		{
			maxHit = UnityEngine.Random.Range(2, 4);
		}
	}

	/// <summary>
	/// Runs after Update so the tint set by the tween is applied every frame of the flash window.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (canColor)
		{
			render.material.SetColor("_Color", changeColor);
		}
	}

	/// <summary>
	/// Entry point for damage; the damage value is not used, and every hit plays the same sound
	/// first.
	/// </summary>
	public virtual void StageAtk(float damage)
	{
        AudioController.Play("HitShield");
        // An enemy box opens on the first hit: it hides, spawns the enemy one frame later and
        // reports a BoxBreak.
        if (enemyBox)
		{
			Hide();
			StartCoroutine(SpawnEnemy());
			gl.SendMessage("BoxBreak", SendMessageOptions.DontRequireReceiver);
			AudioController.Play("BoxOpenEmpty");
            AudioController.Play("BoxSmoke");
        }
		else if (bossBox)
		{
			hitNum++;
			Flash();
			// A short hit flash is spawned just above the box and returned to the pool after 0.16
			// seconds.
			flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 0, 0));
			if ((UnityEngine.Object)flashInstanceNew != (UnityEngine.Object)null)
			{
				PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
			}
			flashInstanceNew = null;
			// Stopping before playing restarts the shake clip from its start even if it is still
			// running.
			shakeAnim.Stop("MoneyBoxShake");
			shakeAnim.Play("MoneyBoxShake");
			if (hitNum >= maxHit)
			{
				shakeAnim.Stop("MoneyBoxShake");
				shakeAnim.Stop("MoneyBoxShake02");
				shakeAnim.Play("MoneyBoxShake02");
				// Opening sequence shared by all countable kinds: switch to the second shake, play
				// the opening sprite animation and move the object to layer 14, the same layer
				// Hide uses.
				boxAnim.Play("MoneyBox");
				AudioController.Play("BoxOpenBig");
				gameObject.layer = 14;
				// A big boss box also drops its boss's weapon or outfit hint, then 10 loot items;
				// a big box with no boss flag still gets 10 items.
				if (bigBox)
				{
					if (autoBoss)
					{
						AutoBossItem();
						StartCoroutine(BoxItem(10));
					}
					else if (wildBoss)
					{
						WildBossItem();
						StartCoroutine(BoxItem(10));
					}
					else if (fishBoss)
					{
						FishBossItem();
						StartCoroutine(BoxItem(10));
					}
					else if (spiderBoss)
					{
						SpiderBossItem();
						StartCoroutine(BoxItem(10));
					}
					else if (robotBoss)
					{
						RobotBossItem();
						StartCoroutine(BoxItem(10));
					}
					else if (iceBoss)
					{
						IceBossItem();
						StartCoroutine(BoxItem(10));
					}
					else if (deathBoss)
					{
						DeathBossItem();
						StartCoroutine(BoxItem(10));
					}
					else if (skullBoss)
					{
						SkullBossItem();
						StartCoroutine(BoxItem(10));
					}
					else
					{
						StartCoroutine(BoxItem(10));
					}
				}
				else if (autoBoss)
				{
					StartCoroutine(BoxItem(8));
				}
				else if (wildBoss)
				{
					StartCoroutine(BoxItem(8));
				}
				else if (fishBoss)
				{
					StartCoroutine(BoxItem(10));
				}
				else if (spiderBoss)
				{
					StartCoroutine(BoxItem(8));
				}
				else if (robotBoss)
				{
					StartCoroutine(BoxItem(8));
				}
				else if (iceBoss)
				{
					StartCoroutine(BoxItem(8));
				}
				else if (deathBoss)
				{
					StartCoroutine(BoxItem(8));
				}
				else if (skullBoss)
				{
					StartCoroutine(BoxItem(8));
				}
				else
				{
					StartCoroutine(BoxItem(8));
				}
				// Every opened boss box reports BossBoxClearAdd, whichever branch chose its loot.
				gl.SendMessage("BossBoxClearAdd", SendMessageOptions.DontRequireReceiver);
				StartCoroutine(Twink());
			}
		}
		else if (trapBox)
		{
			hitNum++;
			Flash();
			flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 0, 0));
			if ((UnityEngine.Object)flashInstanceNew != (UnityEngine.Object)null)
			{
				PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
			}
			flashInstanceNew = null;
			shakeAnim.Stop("MoneyBoxShake");
			shakeAnim.Play("MoneyBoxShake");
			if (hitNum >= maxHit)
			{
				shakeAnim.Stop("MoneyBoxShake");
				shakeAnim.Stop("MoneyBoxShake02");
				shakeAnim.Play("MoneyBoxShake02");
				boxAnim.Play("MoneyBox");
				AudioController.Play("BoxOpenEmpty");
				gameObject.layer = 14;
				gl.SendMessage("TrapBoxBreak", SendMessageOptions.DontRequireReceiver);
				StartCoroutine(Twink());
			}
		}
		else
		{
			hitNum++;
			Flash();
			flashInstanceNew = PoolManager.Pools["PublicPool"].Spawn(flashPrefabNew, thisTrans.position + new Vector3(0, 0.05f, 0), Quaternion.Euler(0, 0, 0));
			if ((UnityEngine.Object)flashInstanceNew != (UnityEngine.Object)null)
			{
				PoolManager.Pools["PublicPool"].Despawn(flashInstanceNew, 0.16f);
			}
			flashInstanceNew = null;
			shakeAnim.Stop("MoneyBoxShake");
			shakeAnim.Play("MoneyBoxShake");
			if (hitNum >= maxHit)
			{
				shakeAnim.Stop("MoneyBoxShake");
				shakeAnim.Stop("MoneyBoxShake02");
				shakeAnim.Play("MoneyBoxShake02");
				boxAnim.Play("MoneyBox");
				AudioController.Play("BoxOpen");
				gameObject.layer = 14;
				// An ordinary box drops 3, 4 or 5 items, since the integer upper bound is
				// exclusive.
				int a = UnityEngine.Random.Range(3, 6);
				StartCoroutine(BoxItem(a));
				gl.SendMessage("BoxBreak", SendMessageOptions.DontRequireReceiver);
				StartCoroutine(Twink());
			}
		}
	}

	/// <summary>
	/// Spawns num loot items, one every 0.075 seconds, so 8 items take about 0.6 seconds. Each roll
	/// of Random.value picks the item: below 0.4 a coin, 0.4 to 0.9 a bijou, above 0.9 food,
	/// roughly 40, 50 and 10 percent.
	/// </summary>
	public virtual IEnumerator BoxItem(int num)
	{
		int i = 0;
		while (i < num)
		{
			float value = UnityEngine.Random.value;
			if (value >= 0.4f)
			{
				if (value <= 0.9f)
				{
					// All loot appears at the same offset, slightly above the box and toward the
					// camera side on z.
					bijouInstance = PoolManager.Pools["PublicPool"].Spawn(bijouPrefab, thisTrans.position + new Vector3(0, 0.08f, -0.08f), Quaternion.Euler(0, 0, 0));
				}
				else
				{
					foodInstance = PoolManager.Pools["PublicPool"].Spawn(foodPrefab, thisTrans.position + new Vector3(0, 0.08f, -0.08f), Quaternion.Euler(0, 0, 0));
				}
			}
			else
			{
				coinInstance = PoolManager.Pools["PublicPool"].Spawn(coinPrefab, thisTrans.position + new Vector3(0, 0.08f, -0.08f), Quaternion.Euler(0, 0, 0));
			}
			yield return new WaitForSeconds(0.075f);
			i++;
		}
	}

	public virtual void AutoBossItem()
	{
		// A missing save key counts as 0; when the value is 0, GameLogic is told to show outfit
		// hint 1. This boss gives no weapon.
		int a = ((!ES2.Exists("Outfit1")) ? 0 : ES2.Load<int>("Outfit1"));
		if (a == 0)
		{
			gl.SendMessage("OutfitHint", 1, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void WildBossItem()
	{
		// The boss weapon methods share one pattern: an index into this array is drawn with the
		// exclusive upper bound, so every element can be picked.
		int[] array = new int[7] { 3, 4, 6, 7, 9, 11, 12 };
		int index = UnityEngine.Random.Range(0, Extensions.get_length(array));
		// The pickup is placed at the box's x and z but at a fixed height, not the box's y.
		weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTrans.position.x, 0.1981766f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
		float value = UnityEngine.Random.value;
		// Half the time the pickup gets a random entry from the array, otherwise this boss's fixed
		// index.
		if (value < 0.5f)
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", array[index], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", 13, SendMessageOptions.DontRequireReceiver);
		}
		// The reference is cleared right after setup, so the box does not keep the spawned pickup.
		weaponsItemInstance = null;
	}

	public virtual void GoblinBossItem()
	{
	}

	public virtual void FishBossItem()
	{
		int[] array = new int[4] { 10, 15, 16, 18 };
		int index = UnityEngine.Random.Range(0, Extensions.get_length(array));
		weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTrans.position.x, 0.1981766f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
		float value = UnityEngine.Random.value;
		if (value < 0.5f)
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", array[index], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", 17, SendMessageOptions.DontRequireReceiver);
		}
		weaponsItemInstance = null;
		// As in AutoBossItem, the outfit hint is sent only while the matching save value is absent
		// or 0.
		int a = ((!ES2.Exists("Outfit11")) ? 0 : ES2.Load<int>("Outfit11"));
		if (a == 0)
		{
			gl.SendMessage("OutfitHint", 11, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void SpiderBossItem()
	{
		int[] array = new int[4] { 14, 15, 16, 18 };
		int index = UnityEngine.Random.Range(0, Extensions.get_length(array));
		weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTrans.position.x, 0.1981766f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
		float value = UnityEngine.Random.value;
		if (value < 0.5f)
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", array[index], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", 38, SendMessageOptions.DontRequireReceiver);
		}
		weaponsItemInstance = null;
		int a = ((!ES2.Exists("Outfit2")) ? 0 : ES2.Load<int>("Outfit2"));
		if (a == 0)
		{
			gl.SendMessage("OutfitHint", 2, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void RobotBossItem()
	{
		int[] array = new int[5] { 19, 21, 24, 40, 45 };
		int index = UnityEngine.Random.Range(0, Extensions.get_length(array));
		weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTrans.position.x, 0.1981766f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
		float value = UnityEngine.Random.value;
		if (value < 0.5f)
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", array[index], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", 41, SendMessageOptions.DontRequireReceiver);
		}
		weaponsItemInstance = null;
		int a = ((!ES2.Exists("Outfit9")) ? 0 : ES2.Load<int>("Outfit9"));
		if (a == 0)
		{
			gl.SendMessage("OutfitHint", 9, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void IceBossItem()
	{
		int[] array = new int[3] { 29, 32, 43 };
		int index = UnityEngine.Random.Range(0, Extensions.get_length(array));
		weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTrans.position.x, 0.1981766f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
		float value = UnityEngine.Random.value;
		if (value < 0.5f)
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", array[index], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", 39, SendMessageOptions.DontRequireReceiver);
		}
		weaponsItemInstance = null;
		int a = ((!ES2.Exists("Outfit8")) ? 0 : ES2.Load<int>("Outfit8"));
		if (a == 0)
		{
			gl.SendMessage("OutfitHint", 8, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void DeathBossItem()
	{
		int[] array = new int[3] { 26, 31, 33 };
		int index = UnityEngine.Random.Range(0, Extensions.get_length(array));
		weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTrans.position.x, 0.1981766f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
		float value = UnityEngine.Random.value;
		if (value < 0.5f)
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", array[index], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", 22, SendMessageOptions.DontRequireReceiver);
		}
		weaponsItemInstance = null;
		int a = ((!ES2.Exists("Outfit6")) ? 0 : ES2.Load<int>("Outfit6"));
		if (a == 0)
		{
			gl.SendMessage("OutfitHint", 6, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void SkullBossItem()
	{
		int[] array = new int[4] { 21, 23, 40, 42 };
		int index = UnityEngine.Random.Range(0, Extensions.get_length(array));
		weaponsItemInstance = PoolManager.Pools["PrePool"].Spawn(weaponsItemPrefab, new Vector3(thisTrans.position.x, 0.1981766f, thisTrans.position.z), Quaternion.Euler(0, 0, 0));
		float value = UnityEngine.Random.value;
		if (value < 0.5f)
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", array[index], SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			weaponsItemInstance.SendMessage("SetWeaponsIndex", 35, SendMessageOptions.DontRequireReceiver);
		}
		weaponsItemInstance = null;
		int a = ((!ES2.Exists("Outfit4")) ? 0 : ES2.Load<int>("Outfit4"));
		if (a == 0)
		{
			gl.SendMessage("OutfitHint", 4, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Plays the generic hit sound; StageAtk does not call it.
	/// </summary>
	public virtual void SoundFX()
	{
		AudioController.Play("Hit");
	}

	/// <summary>
	/// Keeps LateUpdate applying the tint 0.1 seconds past the tween length, so the final colour,
	/// initialColor, is written before tinting stops.
	/// </summary>
	public virtual IEnumerator Flash_CanColor()
	{
		canColor = true;
		yield return new WaitForSeconds(flashTime + 0.1f);
		canColor = false;
	}

	/// <summary>
	/// Each hit restarts the flash. The string forms of StopCoroutine and StartCoroutine are paired
	/// because StopCoroutine by name only stops a coroutine started by name. iTween.Stop removes
	/// the previous tween so only one ValueTo writes changeColor.
	/// </summary>
	public virtual void Flash()
	{
		StopCoroutine("Flash_CanColor");
		StartCoroutine("Flash_CanColor");
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hash
		{
			{ "from", flashColor },
			{ "to", initialColor },
			{ "time", flashTime },
			{ "onupdate", "UpdateChangeColor" },
			{ "easetype", flashEasetype }
		});
	}

	/// <summary>
	/// iTween callback named in Flash's onupdate; it receives each step of the colour tween.
	/// </summary>
	public virtual void UpdateChangeColor(Color newColor)
	{
		changeColor = newColor;
	}

	/// <summary>
	/// Restores the box with a smoke puff. The smoke prefab is cached on first use, and each step
	/// waits one frame. A coin flip makes the x scale negative to mirror the smoke, and a big box
	/// gets larger smoke.
	/// </summary>
	public virtual IEnumerator Show()
	{
		if ((UnityEngine.Object)smokePrefab == (UnityEngine.Object)null)
		{
			smokePrefab = PoolManager.Pools["PublicPool"].prefabs["BreakItemSmoke"];
		}
		yield return null;
		AudioController.Play("BoxSmoke");
		smokeInstance = PoolManager.Pools["PublicPool"].Spawn(smokePrefab, new Vector3(thisTrans.position.x, thisTrans.position.y + 0.03f, thisTrans.position.z), Quaternion.Euler(35, 0, 0));
		float value = UnityEngine.Random.value;
		if (value > 0.5f)
		{
			if (bigBox)
			{
				smokeInstance.localScale = new Vector3(0.0015f, 0.0015f, 0.0015f);
			}
			else
			{
				smokeInstance.localScale = new Vector3(0.0012f, 0.0012f, 0.0012f);
			}
		}
		else if (bigBox)
		{
			smokeInstance.localScale = new Vector3(-0.0015f, 0.0015f, 0.0015f);
		}
		else
		{
			smokeInstance.localScale = new Vector3(-0.0012f, 0.0012f, 0.0012f);
		}
		yield return null;
		// Layer 15 is the layer this box uses while it can be hit; Hide and the opening code
		// switch it to 14.
		gameObject.layer = 15;
		if (bigBox)
		{
			boxSprite.spriteId = boxSprite.GetSpriteIdByName("BigMoneyBox_0001");
		}
		else
		{
			boxSprite.spriteId = boxSprite.GetSpriteIdByName("MoneyBox_0001");
		}
		render.enabled = true;
		shadowRender.enabled = true;
		// Resetting the counter here is what lets a shown box take a full maxHit hits again.
		hitNum = 0;
	}

	/// <summary>
	/// Same restore as the end of Show, immediate and without smoke or sound.
	/// </summary>
	public virtual void ShowNoSmoke()
	{
		gameObject.layer = 15;
		if (bigBox)
		{
			boxSprite.spriteId = boxSprite.GetSpriteIdByName("BigMoneyBox_0001");
		}
		else
		{
			boxSprite.spriteId = boxSprite.GetSpriteIdByName("MoneyBox_0001");
		}
		render.enabled = true;
		shadowRender.enabled = true;
		hitNum = 0;
	}

	/// <summary>
	/// Hides the sprite and its shadow and moves the box to layer 14, but leaves hitNum as it is.
	/// </summary>
	public virtual void Hide()
	{
		gameObject.layer = 14;
		render.enabled = false;
		shadowRender.enabled = false;
	}

	/// <summary>
	/// Caches the enemy prefab on first use and spawns it one frame later at the box position,
	/// using the Enemy pool.
	/// </summary>
	public virtual IEnumerator SpawnEnemy()
	{
		if ((UnityEngine.Object)enemyPrefab == (UnityEngine.Object)null)
		{
			enemyPrefab = PoolManager.Pools["Enemy"].prefabs["BoxEnemy"];
		}
		yield return null;
		enemyInstance = PoolManager.Pools["Enemy"].Spawn(enemyPrefab, thisTrans.position, Quaternion.identity);
	}

	/// <summary>
	/// Blinks the opened box, then hides it. After 2.5 seconds it toggles only the sprite renderer
	/// with gaps shrinking from 0.11 to 0.03 seconds. The total delay is about 3.39 seconds before
	/// Hide. The shadow stays on until Hide.
	/// </summary>
	public virtual IEnumerator Twink()
	{
		yield return new WaitForSeconds(2.5f);
		render.enabled = false;
		yield return new WaitForSeconds(0.11f);
		render.enabled = true;
		yield return new WaitForSeconds(0.093f);
		render.enabled = false;
		yield return new WaitForSeconds(0.08f);
		render.enabled = true;
		yield return new WaitForSeconds(0.07f);
		render.enabled = false;
		yield return new WaitForSeconds(0.06f);
		render.enabled = true;
		yield return new WaitForSeconds(0.05f);
		render.enabled = false;
		yield return new WaitForSeconds(0.04f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		render.enabled = false;
		yield return new WaitForSeconds(0.03f);
		render.enabled = true;
		yield return new WaitForSeconds(0.03f);
		Hide();
	}
}
