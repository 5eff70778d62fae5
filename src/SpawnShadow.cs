/*
 * Keeps a pooled flat shadow under an object. Awake looks up which of several enemy controllers
 * are attached, then Start or OnSpawned takes a shadow from PublicPool, and Update makes it follow
 * the object every frame. For most controller types the shadow sits at that controller's
 * groundHeight, shrinks as the object rises and turns toward its shadowRot. A few types get a
 * fixed size instead. Hide and Show toggle the shadow's renderer, while DeSpawn and Spawn give the
 * shadow back to the pool or take a new one.
 */
using System;
using UnityEngine;
using PathologicalGames;
using SmoothMoves;
//生成 shadow，有角色身上有相应control 脚本，则缩放比例受其 影响
[Serializable]
public class SpawnShadow : MonoBehaviour
{
	/// <summary>
	/// Pool prefab named Shadow, looked up from PublicPool the first time a shadow is spawned.
	/// </summary>
	private Transform shadowPrefab;

	/// <summary>
	/// The shadow this object currently holds. It is null before any spawn and after DeSpawn, and
	/// Update, Hide and Show do nothing while it is null.
	/// </summary>
	private Transform shadowInstance;

	/// <summary>
	/// The controller references are filled in Awake and stay null when that component is absent.
	/// These null checks decide how the shadow is placed and sized.
	/// </summary>
	private EnemyCtrl enemyCtrl;

	private MagicEnemyCtrl01 magicEnemyCtrl01;

	private ShooterEnemyCtrl shooterEnemyCtrl;

	private ShieldEnemyCtrl shieldEnemyCtrl;

	private BombEnemyCtrl bombEnemyCtrl;

	private WildEnemyCtrl wildEnemyCtrl;

	private FlyEnemyCtrl flyEnemyCtrl;

	private FlyGunEnemyCtrl flyGunEnemyCtrl;

	private BigEnemyCtrl bigEnemyCtrl;

	private CutEnemyCtrl cutEnemyCtrl;

	private WildBossCtrl wildBossCtrl;

	private ZombieEnemyCtrl zombieEnemyCtrl;

	private BoxEnemyCtrl boxEnemyCtrl;

	private SnowManEnemyCtrl snowManEnemyCtrl;

	/// <summary>
	/// Cached transform of this object, the anchor for the shadow's x and z.
	/// </summary>
	private Transform thisTrans;

	/// <summary>
	/// Set by OnSpawned and cleared by DeSpawn. Start reads it so that an object whose OnSpawned
	/// has already made a shadow does not get a second one.
	/// </summary>
	private bool isSpawned;

	public virtual void Awake()
	{
		this.thisTrans = (this.GetComponent (typeof(Transform)) as Transform);
		// Looks each component up by its type name. The as cast leaves the field null when no such
		// component is attached.
		this.enemyCtrl = (this.GetComponent ("EnemyCtrl") as EnemyCtrl);
		this.magicEnemyCtrl01 = (this.GetComponent ("MagicEnemyCtrl01") as MagicEnemyCtrl01);
		this.shooterEnemyCtrl = (this.GetComponent ("ShooterEnemyCtrl") as ShooterEnemyCtrl);
		this.shieldEnemyCtrl = (this.GetComponent ("ShieldEnemyCtrl") as ShieldEnemyCtrl);
		this.bombEnemyCtrl = (this.GetComponent ("BombEnemyCtrl") as BombEnemyCtrl);
		this.bigEnemyCtrl = (this.GetComponent ("BigEnemyCtrl") as BigEnemyCtrl);
		this.cutEnemyCtrl = (this.GetComponent ("CutEnemyCtrl") as CutEnemyCtrl);
		this.wildEnemyCtrl = (this.GetComponent ("WildEnemyCtrl") as WildEnemyCtrl);
		this.flyEnemyCtrl = (this.GetComponent ("FlyEnemyCtrl") as FlyEnemyCtrl);
		this.flyGunEnemyCtrl = (this.GetComponent ("FlyGunEnemyCtrl") as FlyGunEnemyCtrl);
		this.wildBossCtrl = (this.GetComponent ("WildBossCtrl") as WildBossCtrl);
		this.zombieEnemyCtrl = (this.GetComponent ("ZombieEnemyCtrl") as ZombieEnemyCtrl);
		this.boxEnemyCtrl = (this.GetComponent ("BoxEnemyCtrl") as BoxEnemyCtrl);
		this.snowManEnemyCtrl = (this.GetComponent ("SnowManEnemyCtrl") as SnowManEnemyCtrl);
	}

	public virtual void Start()
	{
		// Skipped when OnSpawned has already run and spawned a shadow.
		if (!this.isSpawned) {
			if (this.shadowPrefab == null) {
				this.shadowPrefab = PoolManager.Pools ["PublicPool"].prefabs ["Shadow"];
			}
			// Spawned at the object's position offset by -0.004 on x and 0.008 on z, and rotated
			// 90 degrees about x so it lies flat. Update keeps the same x and z offsets.
			this.shadowInstance = PoolManager.Pools ["PublicPool"].Spawn (
				this.shadowPrefab, 
				this.thisTrans.position + new Vector3 (-0.004f, 0f, 0.008f), 
				Quaternion.Euler (90f, 0f, 0f));
			// Enables the renderer, since a shadow turned off with Hide goes back to the pool
			// disabled and may be handed out again.
			this.Show ();
			// These checks are not exclusive. When several controllers exist, the later check
			// wins, so the fixed CutEnemyCtrl height overrides the others. With none of them, the
			// shadow keeps the object's own y.
			if (this.enemyCtrl != null) {
				this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
					this.enemyCtrl.groundHeight, 
					this.shadowInstance.position.z);
			}
			if (this.bigEnemyCtrl != null) {
				this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
					this.bigEnemyCtrl.groundHeight, 
					this.shadowInstance.position.z);
			}
			if (this.shooterEnemyCtrl != null) {
				this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
					this.shooterEnemyCtrl.groundHeight, 
					this.shadowInstance.position.z);
			}
			if (this.cutEnemyCtrl != null) {
				this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
					0.1981766f, 
					this.shadowInstance.position.z);
			}
		}
	}

	/// <summary>
	/// Each frame, x and z follow the object. Then the first non-null controller in the chain below
	/// decides the shadow's height, scale and rotation, and every controller after it is ignored.
	/// </summary>
	public virtual void Update()
	{
		if (this.shadowInstance != null) {
			// Builds a whole new vector because position returns a struct copy whose single
			// component can't be assigned. The -0.004 x offset matches the spawn offset.
			this.shadowInstance.position = new Vector3 (this.thisTrans.position.x - 0.004f, 
				this.shadowInstance.position.y, 
				this.shadowInstance.position.z);
			// z follows the object plus 0.008. The zombie, box and snowman branches later drop
			// this offset.
			this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
				this.shadowInstance.position.y, 
				this.thisTrans.position.z + 0.008f);
			// EnemyCtrl has first priority, even when another checked controller is also attached.
			if (this.enemyCtrl != null) {
				this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
					this.enemyCtrl.groundHeight, 
					this.shadowInstance.position.z);
				// Scale falls linearly with height: ratio = (groundHeight + 0.3 - y) / 0.3, and
				// scale = 0.6 + ratio * 0.4. With groundHeight 0, y 0 gives 1.0, y 0.15 gives 0.8
				// and y 0.3 gives 0.6, and higher y keeps shrinking it. x and y get the same
				// value.
				this.shadowInstance.localScale = new Vector3 (0.6f + (this.enemyCtrl.groundHeight + 0.3f - 
					this.thisTrans.position.y) / (this.enemyCtrl.groundHeight + 0.3f - this.enemyCtrl.groundHeight) * 
					0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
				this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
					0.6f + (this.enemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.enemyCtrl.groundHeight + 0.3f - this.enemyCtrl.groundHeight) * 0.4f, 
					this.shadowInstance.localScale.z);
				// Eases toward a flat shadow turned shadowRot degrees about z. With t = deltaTime
				// * 10, a 60 fps frame covers about a sixth of the remaining angle.
				this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.enemyCtrl.shadowRot), Time.deltaTime * 10f);
			} else {
				// The magic, shield, bomb, shooter, wild and fly branches repeat the EnemyCtrl
				// formula, using their own groundHeight and shadowRot.
				if (this.magicEnemyCtrl01 != null) {
					this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
						this.magicEnemyCtrl01.groundHeight, 
						this.shadowInstance.position.z);
					this.shadowInstance.localScale = new Vector3 (0.6f + (this.magicEnemyCtrl01.groundHeight + 0.3f - 
						this.thisTrans.position.y) / (this.magicEnemyCtrl01.groundHeight + 0.3f - this.magicEnemyCtrl01.groundHeight) * 
						0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
					this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
						0.6f + (this.magicEnemyCtrl01.groundHeight + 0.3f - this.thisTrans.position.y) / (this.magicEnemyCtrl01.groundHeight + 0.3f - this.magicEnemyCtrl01.groundHeight) * 0.4f, 
						this.shadowInstance.localScale.z);
					this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.magicEnemyCtrl01.shadowRot), Time.deltaTime * 10f);
				} else {
					if (this.shieldEnemyCtrl != null) {
						this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
							this.shieldEnemyCtrl.groundHeight, 
							this.shadowInstance.position.z);
						this.shadowInstance.localScale = new Vector3 (0.6f + (this.shieldEnemyCtrl.groundHeight + 0.3f - 
							this.thisTrans.position.y) / (this.shieldEnemyCtrl.groundHeight + 0.3f - this.shieldEnemyCtrl.groundHeight) * 
							0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
						this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
							0.6f + (this.shieldEnemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.shieldEnemyCtrl.groundHeight + 0.3f - this.shieldEnemyCtrl.groundHeight) * 0.4f, 
							this.shadowInstance.localScale.z);
						this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.shieldEnemyCtrl.shadowRot), Time.deltaTime * 10f);
					} else {
						if (this.bombEnemyCtrl != null) {
							this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
								this.bombEnemyCtrl.groundHeight, 
								this.shadowInstance.position.z);
							this.shadowInstance.localScale = new Vector3 (0.6f + (this.bombEnemyCtrl.groundHeight + 0.3f - 
								this.thisTrans.position.y) / (this.bombEnemyCtrl.groundHeight + 0.3f - this.bombEnemyCtrl.groundHeight) * 
								0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
							this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
								0.6f + (this.bombEnemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.bombEnemyCtrl.groundHeight + 0.3f - this.bombEnemyCtrl.groundHeight) * 0.4f, 
								this.shadowInstance.localScale.z);
							this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.bombEnemyCtrl.shadowRot), Time.deltaTime * 10f);
						} else {
							if (this.shooterEnemyCtrl != null) {
								this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
									this.shooterEnemyCtrl.groundHeight, 
									this.shadowInstance.position.z);
								this.shadowInstance.localScale = new Vector3 (0.6f + (this.shooterEnemyCtrl.groundHeight + 0.3f - 
									this.thisTrans.position.y) / (this.shooterEnemyCtrl.groundHeight + 0.3f - this.shooterEnemyCtrl.groundHeight) * 
									0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
								this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
									0.6f + (this.shooterEnemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.shooterEnemyCtrl.groundHeight + 0.3f - this.shooterEnemyCtrl.groundHeight) * 0.4f, 
									this.shadowInstance.localScale.z);
								this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.shooterEnemyCtrl.shadowRot), Time.deltaTime * 10f);
							} else {
								if (this.bigEnemyCtrl != null) {
									this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
										this.bigEnemyCtrl.groundHeight, 
										this.shadowInstance.position.z);
									// BigEnemyCtrl uses a larger curve, 0.9 + ratio * 0.5, so the
									// scale is 1.4 on the ground and 0.9 at 0.3 above it.
									this.shadowInstance.localScale = new Vector3 (0.9f + (this.bigEnemyCtrl.groundHeight + 0.3f - 
										this.thisTrans.position.y) / (this.bigEnemyCtrl.groundHeight + 0.3f - this.bigEnemyCtrl.groundHeight) * 
										0.5f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
									this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
										0.9f + (this.bigEnemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.bigEnemyCtrl.groundHeight + 0.3f - this.bigEnemyCtrl.groundHeight) * 0.5f, 
										this.shadowInstance.localScale.z);
									this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.bigEnemyCtrl.shadowRot), Time.deltaTime * 10f);
								} else {
									if (this.wildEnemyCtrl != null) {
										this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
											this.wildEnemyCtrl.groundHeight, 
											this.shadowInstance.position.z);
										this.shadowInstance.localScale = new Vector3 (0.6f + (this.wildEnemyCtrl.groundHeight + 0.3f - 
											this.thisTrans.position.y) / (this.wildEnemyCtrl.groundHeight + 0.3f - this.wildEnemyCtrl.groundHeight) * 
											0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
										this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
											0.6f + (this.wildEnemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.wildEnemyCtrl.groundHeight + 0.3f - this.wildEnemyCtrl.groundHeight) * 0.4f, 
											this.shadowInstance.localScale.z);
										this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.wildEnemyCtrl.shadowRot), Time.deltaTime * 10f);
									} else {
										if (this.flyEnemyCtrl != null) {
											this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
												this.flyEnemyCtrl.groundHeight, 
												this.shadowInstance.position.z);
											this.shadowInstance.localScale = new Vector3 (0.6f + (this.flyEnemyCtrl.groundHeight + 0.3f - 
												this.thisTrans.position.y) / (this.flyEnemyCtrl.groundHeight + 0.3f - this.flyEnemyCtrl.groundHeight) * 
												0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
											this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
												0.6f + (this.flyEnemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.flyEnemyCtrl.groundHeight + 0.3f - this.flyEnemyCtrl.groundHeight) * 0.4f, 
												this.shadowInstance.localScale.z);
											this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.flyEnemyCtrl.shadowRot), Time.deltaTime * 10f);
										} else {
											if (this.flyGunEnemyCtrl != null) {
												this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
													this.flyGunEnemyCtrl.groundHeight, 
													this.shadowInstance.position.z);
												// FlyGunEnemyCtrl uses 0.7 + ratio * 0.6, giving 1.3
												// on the ground and 0.7 at 0.3 above it.
												this.shadowInstance.localScale = new Vector3 (0.7f + (this.flyGunEnemyCtrl.groundHeight + 0.3f - 
													this.thisTrans.position.y) / (this.flyGunEnemyCtrl.groundHeight + 0.3f - this.flyGunEnemyCtrl.groundHeight) * 
													0.6f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
												this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
													0.7f + (this.flyGunEnemyCtrl.groundHeight + 0.3f - this.thisTrans.position.y) / (this.flyGunEnemyCtrl.groundHeight + 0.3f - this.flyGunEnemyCtrl.groundHeight) * 0.6f, 
													this.shadowInstance.localScale.z);
												this.shadowInstance.rotation = Quaternion.Slerp (this.shadowInstance.rotation, Quaternion.Euler (90f, 0f, this.flyGunEnemyCtrl.shadowRot), Time.deltaTime * 10f);
											} else {
												// WildBossCtrl gets a fixed size and no height or
												// rotation update, so the shadow keeps the y it was
												// spawned with.
												if (this.wildBossCtrl != null) {
													// Exact float compare. Once x holds this value it
													// matches on later frames, so both writes happen
													// only when x differs, and a changed y alone is not
													// restored.
													if (this.shadowInstance.localScale.x != 2.220102f) {
														this.shadowInstance.localScale = new Vector3 (2.220102f, 
															this.shadowInstance.localScale.y, 
															this.shadowInstance.localScale.z);
														this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
															1.623931f, 
															this.shadowInstance.localScale.z);
													}
												} else {										
													// Zombie, box and snowman shadows get a fixed
													// uniform scale of 1, 1.33 or 0.86. They keep their
													// current height and rotation, and z is set to the
													// object's z without the 0.008 offset.
													if (this.zombieEnemyCtrl != null) {
														if (this.shadowInstance.localScale.x != 1f) {
															this.shadowInstance.localScale = new Vector3 (1f, 
																this.shadowInstance.localScale.y, 
																this.shadowInstance.localScale.z);
															this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
																1f, 
																this.shadowInstance.localScale.z);
														}
														this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
															this.shadowInstance.position.y, 
															this.thisTrans.position.z);
													} else {
														if (this.boxEnemyCtrl != null) {
															if (this.shadowInstance.localScale.x != 1.33f) {
																this.shadowInstance.localScale = new Vector3 (1.33f, 
																	this.shadowInstance.localScale.y, 
																	this.shadowInstance.localScale.z);
																this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
																	1.33f, 
																	this.shadowInstance.localScale.z);
															}
															this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
																this.shadowInstance.position.y, 
																this.thisTrans.position.z);
														} else {
															if (this.snowManEnemyCtrl != null) {
																if (this.shadowInstance.localScale.x != 0.86f) {
																	this.shadowInstance.localScale = new Vector3 (0.86f, 
																		this.shadowInstance.localScale.y, 
																		this.shadowInstance.localScale.z);
																	this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
																		0.86f, 
																		this.shadowInstance.localScale.z);
																}
																this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
																	this.shadowInstance.position.y, 
																	this.thisTrans.position.z);
															} else {
																// Fallback for objects without any controller
																// checked above, including one that has only
																// CutEnemyCtrl. The curve behaves as if the ground
																// were at y 0.2: y 0.2 gives 1.0 and y 0.4 gives
																// 0.6. Height is not changed here.
																this.shadowInstance.localScale = new Vector3 (0.6f + (0.4f - 
																	this.thisTrans.position.y) / 0.2f * 
																	0.4f, this.shadowInstance.localScale.y, this.shadowInstance.localScale.z);
																this.shadowInstance.localScale = new Vector3 (this.shadowInstance.localScale.x, 
																	0.6f + (0.4f - this.thisTrans.position.y) / 0.2f * 0.4f, 
																	this.shadowInstance.localScale.z);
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
	}

	/// <summary>
	/// Sets isSpawned so a later Start skips its own spawn. It then takes a shadow and sets its
	/// height with the same last-wins checks as Start. Unlike Start, it does not call Show.
	/// </summary>
	public virtual void OnSpawned()
	{
		this.isSpawned = true;
		if (this.shadowPrefab == null) {
			this.shadowPrefab = PoolManager.Pools ["PublicPool"].prefabs ["Shadow"];
		}
		this.shadowInstance = PoolManager.Pools ["PublicPool"].Spawn (
			this.shadowPrefab, 
			this.thisTrans.position + new Vector3 (-0.004f, 0f, 0.008f), 
			Quaternion.Euler (90f, 0f, 0f));
		if (this.enemyCtrl != null) {
			this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
				this.enemyCtrl.groundHeight, 
				this.shadowInstance.position.z);
		}
		if (this.bigEnemyCtrl != null) {
			this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
				this.bigEnemyCtrl.groundHeight, 
				this.shadowInstance.position.z);
		}
		if (this.shooterEnemyCtrl != null) {
			this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
				this.shooterEnemyCtrl.groundHeight, 
				this.shadowInstance.position.z);
		}
		if (this.cutEnemyCtrl != null) {
			this.shadowInstance.position = new Vector3 (this.shadowInstance.position.x, 
				0.1981766f, 
				this.shadowInstance.position.z);
		}
	}

	/// <summary>
	/// Only disables the renderer. The shadow stays spawned, and Update keeps moving it.
	/// </summary>
	public virtual void Hide()
	{
		if (this.shadowInstance != null) {
			(this.shadowInstance.GetComponent (typeof(Renderer)) as Renderer).enabled = false;
		}
	}

	/// <summary>
	/// Turns the renderer back on after Hide. Does nothing while no shadow is held.
	/// </summary>
	public virtual void Show()
	{
		if (this.shadowInstance != null) {
			(this.shadowInstance.GetComponent (typeof(Renderer)) as Renderer).enabled = true;
		}
	}

	/// <summary>
	/// Gives the shadow back to PublicPool and clears the reference, which stops Update from moving
	/// it and makes Hide and Show do nothing. isSpawned becomes false, so a later Start would spawn
	/// a new shadow.
	/// </summary>
	public virtual void DeSpawn()
	{
		this.isSpawned = false;
		if (this.shadowInstance != null) {
			PoolManager.Pools ["PublicPool"].Despawn (this.shadowInstance);
			this.shadowInstance = null;
		}
	}

	/// <summary>
	/// Takes a new shadow and shows it, without touching isSpawned or setting a height. Update
	/// applies the controller height from the next frame.
	/// </summary>
	public virtual void Spawn()
	{
		if (this.shadowPrefab == null) {
			this.shadowPrefab = PoolManager.Pools ["PublicPool"].prefabs ["Shadow"];
		}
		this.shadowInstance = PoolManager.Pools ["PublicPool"].Spawn (
			this.shadowPrefab, 
			this.thisTrans.position + new Vector3 (-0.004f, 0f, 0.008f), 
			Quaternion.Euler (90f, 0f, 0f));
		this.Show ();
	}
}
