/*
 * Holds the player's hit points and drives three layered bars. hpBar shows hp directly, hpBar02
 * trails behind it as hp falls, and hpBar03 and its sprite mirror hpBar02 and flash while YieldHp
 * runs. Awake derives maxHp from the saved defence points plus the selected pet's attribute and
 * loads saved hp. Start applies the outfit multiplier, finds the bars and primes them. Update
 * redraws and clamps hp each frame. ProgressHp02, SaveHp, HpMax and SpawnHealthPotionEfx are
 * public entry points into this state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

[Serializable]
public class HpLogic : UnityEngine.MonoBehaviour
{
	private int defPoint;
	private int petsIndex;
	/// <summary>
	/// The shared WeaponsAttr array for the current pet. Only element 2 is read here, as extra
	/// defence points.
	/// </summary>
	private int[] petsAttr;
	public int maxHp;
	public int hp;
	public int oldHp;
	public tk2dUIProgressBar hpBar;
	public tk2dUIProgressBar hpBar02;
	public tk2dUIProgressBar hpBar03;
	public tk2dClippedSprite hpBar03Sprite;
	public UnityEngine.Renderer hpBar03SpriteRender;
	/// <summary>
	/// This starts false, so hpBar02 does not slide down until a YieldHp run has finished.
	/// </summary>
	private bool canHp02;
	private PlayerCtrl_Touch playerCtrl;
	private UnityEngine.Transform thisTrans;
	private UnityEngine.Transform potionRayPrefab;
	private UnityEngine.Transform potionRayInstance;
	private UnityEngine.Transform potionParPrefab;
	private UnityEngine.Transform potionParInstance;
	public bool rideMode;
	private bool spawnEfx;
	private float parAlpha;
	private float glowAlpha;
	private float time;
	private float time02;
	private float oldRayX;
	private float oldParX;

	public virtual void OnDestroy()
	{
		hpBar = null;
		hpBar02 = null;
		hpBar03 = null;
		hpBar03Sprite = null;
		hpBar03SpriteRender = null;
		thisTrans = null;
		potionRayPrefab = null;
		potionRayInstance = null;
		potionParPrefab = null;
		potionParInstance = null;
	}

	public virtual void Awake()
	{
		thisTrans = (UnityEngine.Transform)GetComponent(typeof(UnityEngine.Transform));
		if (ES2.Exists("DefPoint"))
		{
			defPoint = ES2.Load<int>("DefPoint");
		}
		else
		{
			defPoint = 0;
		}
		if (ES2.Exists("CurPetsIndex"))
		{
			petsIndex = ES2.Load<int>("CurPetsIndex");
		}
		else
		{
			petsIndex = 0;
		}
		// Indices 1 to 7 and 9 to 15 select their own arrays. Index 8, 0 and any other value fall
		// through to p0.
		if (petsIndex == 1)
		{
			petsAttr = WeaponsAttr.p1;
		}
		else
		{
			if (petsIndex == 2)
			{
				petsAttr = WeaponsAttr.p2;
			}
			else
			{
				if (petsIndex == 3)
				{
					petsAttr = WeaponsAttr.p3;
				}
				else
				{
					if (petsIndex == 4)
					{
						petsAttr = WeaponsAttr.p4;
					}
					else
					{
						if (petsIndex == 5)
						{
							petsAttr = WeaponsAttr.p5;
						}
						else
						{
							if (petsIndex == 6)
							{
								petsAttr = WeaponsAttr.p6;
							}
							else
							{
								if (petsIndex == 7)
								{
									petsAttr = WeaponsAttr.p7;
								}
								else
								{
									if (petsIndex == 9)
									{
										petsAttr = WeaponsAttr.p9;
									}
									else
									{
										if (petsIndex == 10)
										{
											petsAttr = WeaponsAttr.p10;
										}
										else
										{
											if (petsIndex == 11)
											{
												petsAttr = WeaponsAttr.p11;
											}
											else
											{
												if (petsIndex == 12)
												{
													petsAttr = WeaponsAttr.p12;
												}
												else
												{
													if (petsIndex == 13)
													{
														petsAttr = WeaponsAttr.p13;
													}
													else
													{
														if (petsIndex == 14)
														{
															petsAttr = WeaponsAttr.p14;
														}
														else
														{
															if (petsIndex == 15)
															{
																petsAttr = WeaponsAttr.p15;
															}
															else
															{
																petsAttr = WeaponsAttr.p0;
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// For example, 4 saved points plus a pet value of 2 gives 6, and maxHp = 5*6 + 80 = 110.
		defPoint += petsAttr[2];
		maxHp = 5 * defPoint + 80;
		// A saved hp is kept as is even if it exceeds the maxHp computed later. Update clamps it
		// down.
		if (ES2.Exists("Hp"))
		{
			hp = ES2.Load<int>("Hp");
		}
		else
		{
			hp = maxHp;
		}
	}

	public virtual void Start()
	{
		playerCtrl = (PlayerCtrl_Touch)GetComponent(typeof(PlayerCtrl_Touch));
		if (playerCtrl != null)
		{
			// The outfit multiplier runs after Awake, so an hp that was not saved is set again
			// below; the cast truncates: 110 * 0.7 = 77.
			if (playerCtrl.outfit == 4)
			{
				// For example, 110 * 1.2 = 132.
				maxHp = (int)(maxHp * 1.2f);
			}
			else
			{
				if (playerCtrl.outfit == 11)
				{
					maxHp = (int)(maxHp * 0.7f);
				}
			}
		}
		if (!ES2.Exists("Hp"))
		{
			hp = maxHp;
		}
		potionRayPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["PotionRay"];
		potionParPrefab = PathologicalGames.PoolManager.Pools["PublicPool"].prefabs["PotionPar"];
		hpBar = (tk2dUIProgressBar)UnityEngine.GameObject.FindWithTag("HpBar").GetComponent(typeof(tk2dUIProgressBar));
		hpBar02 = (tk2dUIProgressBar)UnityEngine.GameObject.FindWithTag("HpBar02").GetComponent(typeof(tk2dUIProgressBar));
		hpBar03 = (tk2dUIProgressBar)UnityEngine.GameObject.FindWithTag("HpBar03").GetComponent(typeof(tk2dUIProgressBar));
		hpBar03Sprite = (tk2dClippedSprite)UnityEngine.GameObject.FindWithTag("HpBar03Sprite").GetComponent(typeof(tk2dClippedSprite));
		hpBar03SpriteRender = (UnityEngine.Renderer)hpBar03Sprite.gameObject.GetComponent(typeof(UnityEngine.Renderer));
		// Multiplying by 1.0f forces float division, so 55 of 110 gives 0.5 instead of integer 0.
		hpBar.Value = hp * 1.0f / maxHp;
		// The trailing bar starts just under the main bar, matching the target Update lerps it
		// toward.
		hpBar02.Value = hpBar.Value - 0.003f;
		hpBar03SpriteRender.enabled = false;
	}

	public virtual void Update()
	{
		// hpBar is only rewritten when hp changes. Because oldHp starts at 0, a starting hp of 0
		// relies on Start's initial value.
		if (hp != oldHp)
		{
			hpBar.Value = hp * 1.0f / maxHp;
			oldHp = hp;
		}
		// The trailing bar eases toward the main bar at a rate of 5.5 times the frame time,
		// showing recently lost hp.
		if (hpBar02.Value > hpBar.Value && canHp02)
		{
			hpBar02.Value = UnityEngine.Mathf.Lerp(hpBar02.Value, hpBar.Value - 0.003f, UnityEngine.Time.deltaTime * 5.5f);
		}
		// On healing, the trailing bar jumps straight up to the main bar.
		if (hpBar02.Value < hpBar.Value)
		{
			hpBar02.Value = hpBar.Value;
		}
		if (hpBar03.Value != hpBar02.Value)
		{
			hpBar03.Value = hpBar02.Value;
		}
		// The alpha falls 5 per second, so a 0.3 flash set by YieldHp fades out in about 0.06
		// seconds.
		if (hpBar03Sprite.color.a > 0)
		{
			float _a = hpBar03Sprite.color.a - 5 * UnityEngine.Time.deltaTime;
			UnityEngine.Color _c = hpBar03Sprite.color;
			_c.a = _a;
			hpBar03Sprite.color = _c;
		}
		// The clamp runs after the bar was drawn. Any out-of-range value shows for one frame, and
		// the next frame redraws because hp no longer equals oldHp.
		if (hp > maxHp)
		{
			hp = maxHp;
		}
		if (hp < 0)
		{
			hp = 0;
		}
		if (spawnEfx)
		{
			healthPotionEfx();
			parAlpha -= UnityEngine.Time.deltaTime * 0.3f;
			glowAlpha -= UnityEngine.Time.deltaTime * 0.3f;
		}
	}

	public virtual IEnumerator YieldHp()
	{
		// The trailing bar is frozen while three 0.3-alpha pulses, 0.06 seconds apart, blink the
		// hpBar03 sprite. After 0.35 seconds in total it may slide again and the sprite is hidden.
		canHp02 = false;
		hpBar03SpriteRender.enabled = true;
		UnityEngine.Color _c = hpBar03Sprite.color;
		_c.a = 0.3f;
		hpBar03Sprite.color = _c;
		yield return new UnityEngine.WaitForSeconds(0.06f);
		UnityEngine.Color _c02 = hpBar03Sprite.color;
		_c02.a = 0.3f;
		hpBar03Sprite.color = _c02;
		yield return new UnityEngine.WaitForSeconds(0.06f);
		UnityEngine.Color _c03 = hpBar03Sprite.color;
		_c03.a = 0.3f;
		hpBar03Sprite.color = _c03;
		yield return new UnityEngine.WaitForSeconds(0.23f);
		canHp02 = true;
		hpBar03SpriteRender.enabled = false;
	}

	public virtual void ProgressHp02()
	{
		// The coroutine is started by name so it can be stopped by name. Each repeated hit
		// restarts the flash and the freeze.
		StopCoroutine("YieldHp");
		StartCoroutine("YieldHp");
	}

	public virtual void SaveHp()
	{
		// Zero hp is never stored. Saving after death stores maxHp instead, so the next load
		// starts full.
		if (hp > 0)
		{
			ES2.Save<int>(hp, "Hp");
		}
		else
		{
			ES2.Save<int>(maxHp, "Hp");
		}
	}

	public virtual IEnumerator SpawnHealthPotionEfx()
	{
		parAlpha = 0.8f;
		glowAlpha = 0.2f;
		spawnEfx = true;
		// Update calls healthPotionEfx every frame for these 1.3 seconds.
		yield return new UnityEngine.WaitForSeconds(1.3f);
		spawnEfx = false;
	}

	public virtual void healthPotionEfx()
	{
		time += UnityEngine.Time.deltaTime;
		time02 += UnityEngine.Time.deltaTime;
		if (time >= UnityEngine.Random.Range(0.1f, 0.15f))
		{
			// This is a random horizontal offset of up to 0.06 either way from the player.
			float _Y = UnityEngine.Random.Range(0.06f, -0.06f);
			// An offset within 0.015 of the previous one is rejected without resetting the timer,
			// so the spawn is retried next frame.
			if (UnityEngine.Mathf.Abs(_Y - oldRayX) >= 0.015f)
			{
				oldRayX = _Y;
				// In ride mode, effects are shifted 0.07 to the left.
				if (rideMode)
				{
					potionRayInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(potionRayPrefab, new UnityEngine.Vector3(thisTrans.position.x - 0.07f + _Y, thisTrans.position.y + 0.05f, thisTrans.position.z - 0.02f), UnityEngine.Quaternion.Euler(35, 0, 0));
				}
				else
				{
					potionRayInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(potionRayPrefab, new UnityEngine.Vector3(thisTrans.position.x + _Y, thisTrans.position.y + 0.05f, thisTrans.position.z - 0.02f), UnityEngine.Quaternion.Euler(35, 0, 0));
				}
				time = 0;
			}
		}
		// Particles use a shorter threshold range and a random height from 0.03 to 0.2 above the
		// player.
		if (time02 >= UnityEngine.Random.Range(0.1f, 0.12f))
		{
			float _Y = UnityEngine.Random.Range(0.06f, -0.06f);
			if (UnityEngine.Mathf.Abs(_Y - oldParX) >= 0.015f)
			{
				oldParX = _Y;
				if (rideMode)
				{
					potionParInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(potionParPrefab, new UnityEngine.Vector3(thisTrans.position.x - 0.07f + _Y, thisTrans.position.y + UnityEngine.Random.Range(0.03f, 0.2f), thisTrans.position.z - 0.02f), UnityEngine.Quaternion.Euler(35, 0, 0));
				}
				else
				{
					potionParInstance = PathologicalGames.PoolManager.Pools["PublicPool"].Spawn(potionParPrefab, new UnityEngine.Vector3(thisTrans.position.x + _Y, thisTrans.position.y + UnityEngine.Random.Range(0.03f, 0.2f), thisTrans.position.z - 0.02f), UnityEngine.Quaternion.Euler(35, 0, 0));
				}
				time02 = 0;
			}
		}
	}

	public virtual void HpMax()
	{
		hp = maxHp;
	}

	public virtual void Main()
	{
	}
}
