/*
 * Mirrors a character's health and ground state into one component and raises the character's
 * starting health from saved upgrade levels. The inspector flags pick a single role, and Awake
 * fetches the matching controller from the same GameObject. Start copies that controller's
 * animation transform here and launches the HpRate coroutine. HpRate reads two saved point values,
 * turns them into one multiplier, waits half a second, then scales the controller's hp and maxHp.
 * Update then copies hp, and for some roles fall and isGround, from the controller every frame, so
 * other code can read one shared shape whatever the role.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Gives every role the same public fields (hp, fall, isGround, thisAnimTrans) so callers need not
/// know which controller type sits on the object.
/// </summary>
[System.Serializable]
public class ShareAttr : MonoBehaviour {

	/// <summary>
	/// Role flags, meant to be set one per object in the inspector. Every method tests them in an
	/// if-else chain, so if several are true only the first one in the chain's order takes effect
	/// and the others are ignored.
	/// </summary>
	public bool player;
	public bool enemy;
	public bool shooterEnemy;	//	ShooterEnemy
	public bool bigEnemy;	//	BigEnemy
	public bool wildEnemy;	//	WildEnemy
	public bool slimeEnemy;	//	SlimeEnemy
	public bool slimeBossEnemy;	//	SlimeBossEnemy
	public bool octopusEnemy;	//	OctopusEnemy
	public bool flyEnemy;	//	FlyEnemy
	public bool flyGunEnemy;	//	FlyGunEnemy
	public bool bombEnemy;	//	BombEnemy
	public bool witchEnemy;	//	WitchEnemy
	public bool zombieEnemy;	//	ZombieEnemy
	public bool bigZombieEnemy;	//	BigZombieEnemy
	public bool maggotEnemy;	//	MaggotEnemy
	public bool snowManEnemy;	//	SnowManEnemy
	public bool spiderEnemy;	//	SpiderEnemy
	public bool boxEnemy;	//	BoxEnemy
	public bool ghostEnemy;	//	GhostEnemy
	public bool friend;

	/// <summary>
	/// Boss roles. These only get hp scaling and hp mirroring below; Start leaves thisAnimTrans at
	/// its inspector value for them.
	/// </summary>
	public bool autoBoss;	//	AutoBoss
	public bool wildBoss;	//	WildBoss
	public bool slimeBoss;	//	SlimeRoyaltyBoss
	public bool goblinBoss;	//	GoblinBoss
	public bool fishBoss;	//	FishBoss
	public bool spiderBoss;	//	SpiderBoss
	public bool iceBoss;	//	IceBoss
	public bool robotBoss;	//	RobotBoss
	public bool deathBoss;	//	DeathBoss
	public bool skullBoss;	//	SkullKingBossHand

	/// <summary>
	/// Further roles outside the enemy and boss groups. Only their hp is mirrored in Update.
	/// </summary>
	public bool shipTent;	//	ShipTent
	public bool seaMonster;	//	SeaMonster

	/// <summary>
	/// Controller references are filled in Awake, and only the one matching the chosen role is set;
	/// all others stay null. Every later use checks for null before reading, so a role flag with no
	/// matching component simply does nothing.
	/// </summary>
	private PlayerCtrl_Touch playerCtrl;

	private EnemyCtrl enemyCtrl;
	private ShooterEnemyCtrl shooterEnemyCtrl;
	private MagicEnemyCtrl01 magicEnemyCtrl;
	private BigEnemyCtrl bigEnemyCtrl;
	private WildEnemyCtrl wildEnemyCtrl;
	private SlimeEnemyCtrl slimeEnemyCtrl;
	private SlimeBossEnemyCtrl slimeBossEnemyCtrl;
	private OctopusEnemyCtrl octopusEnemyCtrl;
	private FlyEnemyCtrl flyEnemyCtrl;
	private FlyGunEnemyCtrl flyGunEnemyCtrl;
	private BombEnemyCtrl bombEnemyCtrl;
	private WitchEnemyCtrl witchEnemyCtrl;
	private ZombieEnemyCtrl zombieEnemyCtrl;
	private BigZombieEnemyCtrl bigZombieEnemyCtrl;
	private MaggotEnemyCtrl maggotEnemyCtrl;
	private SnowManEnemyCtrl snowManEnemyCtrl;
	private SpiderEnemyCtrl spiderEnemyCtrl;
	private BoxEnemyCtrl boxEnemyCtrl;
	private GhostEnemyCtrl ghostEnemyCtrl;
	private FriendCtrl friendCtrl;

	private AutoBossCtrl autoBossCtrl;
	private WildBossCtrl wildBossCtrl;
	private SlimeBossCtrl slimeBossCtrl;
	private GoblinBossCtrl goblinBossCtrl;
	private FishBossCtrl fishBossCtrl;
	private SpiderBossCtrl spiderBossCtrl;
	private RobotBossCtrl robotBossCtrl;
	private IceBossCtrl iceBossCtrl;
	private DeathBossCtrl deathBossCtrl;
	private SkullBossHand skullBossHand;

	private ShipTentCtrl shipTentCtrl;
	private SeaMonsterJointCtrl seaMonsterJointCtrl;

	/// <summary>
	/// Taken from the role's controller in Start when that role has a branch there; otherwise
	/// whatever was assigned in the inspector stays.
	/// </summary>
	public Transform thisAnimTrans;	//	아바타 트랜스폼 위치

	/// <summary>
	/// isGround, fall and hp are output fields rewritten by Update from the controller. Writing to
	/// them from outside has no effect on the controller and is overwritten on the next frame.
	/// </summary>
	public bool isGround;
	public bool fall;
	public int hp;

	/// <summary>
	/// Saved upgrade levels loaded in HpRate; each is 0 when no saved value exists.
	/// </summary>
	private int atkPoint;
	private int magicPoint;
	/// <summary>
	/// Health multiplier built in HpRate. It starts at 1.0, which is what remains when neither
	/// point value lands in a tier.
	/// </summary>
	private float hpRate = 1.0f;

	/// <summary>
	/// Clears every cached reference when the object is destroyed. It only drops references held
	/// here and does not touch the controllers themselves.
	/// </summary>
	public virtual void OnDestroy () {
		thisAnimTrans = null;

		playerCtrl = null;

		enemyCtrl = null;
		shooterEnemyCtrl = null;
		magicEnemyCtrl = null;
		bigEnemyCtrl = null;
		wildEnemyCtrl = null;
		slimeEnemyCtrl = null;
		slimeBossEnemyCtrl = null;
		octopusEnemyCtrl = null;
		flyEnemyCtrl = null;
		flyGunEnemyCtrl = null;
		bombEnemyCtrl = null;
		witchEnemyCtrl = null;
		zombieEnemyCtrl = null;
		bigZombieEnemyCtrl = null;
		maggotEnemyCtrl = null;
		snowManEnemyCtrl = null;
		spiderEnemyCtrl = null;
		boxEnemyCtrl = null;
		ghostEnemyCtrl = null;
		friendCtrl = null;
		
		autoBossCtrl = null;
		wildBossCtrl = null;
		slimeBossCtrl = null;
		goblinBossCtrl = null;
		fishBossCtrl = null;
		spiderBossCtrl = null;
		robotBossCtrl = null;
		iceBossCtrl = null;
		deathBossCtrl = null;
		skullBossHand = null;
		
		shipTentCtrl = null;
		seaMonsterJointCtrl = null;
	}

	// Use this for initialization
	public virtual void Awake () {
		// Component lookups happen in Awake so they are ready before Start reads thisAnimTrans
		// from them. GetComponent returns null when the component is absent, which the null checks
		// elsewhere rely on.
		if(player) {
			playerCtrl = GetComponent(typeof(PlayerCtrl_Touch)) as PlayerCtrl_Touch;
		}else if(enemy) {
			// The plain enemy role looks up two controller types at once; either, both or neither
			// may be present.
			enemyCtrl = GetComponent(typeof(EnemyCtrl)) as EnemyCtrl;
			magicEnemyCtrl = GetComponent(typeof(MagicEnemyCtrl01)) as MagicEnemyCtrl01;
		}else if(shooterEnemy) {
			shooterEnemyCtrl = GetComponent(typeof(ShooterEnemyCtrl)) as ShooterEnemyCtrl;
		}else if(bigEnemy) {
			bigEnemyCtrl = GetComponent(typeof(BigEnemyCtrl)) as BigEnemyCtrl;
		}else if(wildEnemy) {
			wildEnemyCtrl = GetComponent(typeof(WildEnemyCtrl)) as WildEnemyCtrl;
		}else if(slimeEnemy) {
			slimeEnemyCtrl = GetComponent(typeof(SlimeEnemyCtrl)) as SlimeEnemyCtrl;
		}else if(slimeBossEnemy) {
			slimeBossEnemyCtrl = GetComponent(typeof(SlimeBossEnemyCtrl)) as SlimeBossEnemyCtrl;
		}else if(octopusEnemy) {
			octopusEnemyCtrl = GetComponent(typeof(OctopusEnemyCtrl)) as OctopusEnemyCtrl;
		}else if(flyEnemy) {
			flyEnemyCtrl = GetComponent(typeof(FlyEnemyCtrl)) as FlyEnemyCtrl;
		}else if(flyGunEnemy) {
			flyGunEnemyCtrl = GetComponent(typeof(FlyGunEnemyCtrl)) as FlyGunEnemyCtrl;
		}else if(bombEnemy) {
			bombEnemyCtrl = GetComponent(typeof(BombEnemyCtrl)) as BombEnemyCtrl;
		}else if(witchEnemy) {
			witchEnemyCtrl = GetComponent(typeof(WitchEnemyCtrl)) as WitchEnemyCtrl;
		}else if(zombieEnemy) {
			zombieEnemyCtrl = GetComponent(typeof(ZombieEnemyCtrl)) as ZombieEnemyCtrl;
		}else if(bigZombieEnemy) {
			bigZombieEnemyCtrl = GetComponent(typeof(BigZombieEnemyCtrl)) as BigZombieEnemyCtrl;
		}else if(maggotEnemy) {
			maggotEnemyCtrl = GetComponent(typeof(MaggotEnemyCtrl)) as MaggotEnemyCtrl;
		}else if(snowManEnemy) {
			snowManEnemyCtrl = GetComponent(typeof(SnowManEnemyCtrl)) as SnowManEnemyCtrl;
		}else if(spiderEnemy) {
			spiderEnemyCtrl = GetComponent(typeof(SpiderEnemyCtrl)) as SpiderEnemyCtrl;
		}else if(boxEnemy) {
			boxEnemyCtrl = GetComponent(typeof(BoxEnemyCtrl)) as BoxEnemyCtrl;
		}else if(ghostEnemy) {
			ghostEnemyCtrl = GetComponent(typeof(GhostEnemyCtrl)) as GhostEnemyCtrl;
		}else if(friend) {
			friendCtrl = GetComponent(typeof(FriendCtrl)) as FriendCtrl;
		}else if(autoBoss) {
			autoBossCtrl = GetComponent(typeof(AutoBossCtrl)) as AutoBossCtrl;
		}else if(wildBoss) {
			wildBossCtrl = GetComponent(typeof(WildBossCtrl)) as WildBossCtrl;
		}else if(slimeBoss) {
			slimeBossCtrl = GetComponent(typeof(SlimeBossCtrl)) as SlimeBossCtrl;
		}else if(goblinBoss) {
			goblinBossCtrl = GetComponent(typeof(GoblinBossCtrl)) as GoblinBossCtrl;
		}else if(fishBoss) {
			fishBossCtrl = GetComponent(typeof(FishBossCtrl)) as FishBossCtrl;
		}else if(spiderBoss) {
			spiderBossCtrl = GetComponent(typeof(SpiderBossCtrl)) as SpiderBossCtrl;
		}else if(robotBoss) {
			robotBossCtrl = GetComponent(typeof(RobotBossCtrl)) as RobotBossCtrl;
		}else if(iceBoss) {
			iceBossCtrl = GetComponent(typeof(IceBossCtrl)) as IceBossCtrl;
		}else if(deathBoss) {
			deathBossCtrl = GetComponent(typeof(DeathBossCtrl)) as DeathBossCtrl;
		}else if(skullBoss) {
			skullBossHand = GetComponent(typeof(SkullBossHand)) as SkullBossHand;
		}else if(shipTent) {
			shipTentCtrl = GetComponent(typeof(ShipTentCtrl)) as ShipTentCtrl;
		}else if(seaMonster) {
			seaMonsterJointCtrl = GetComponent(typeof(SeaMonsterJointCtrl)) as SeaMonsterJointCtrl;
		}
	}
	
	// Use this for initialization
	public virtual void Start () {
		// Runs after every Awake on the object, so the controller's own thisAnimTrans is normally
		// set by now. Roles without a branch here keep the inspector value.
		if(player) {
			if(playerCtrl != null)	thisAnimTrans = playerCtrl.thisAnimTrans;
		}else if(enemy) {
			if(enemyCtrl != null)	thisAnimTrans = enemyCtrl.thisAnimTrans;
			// When both enemy controllers exist, this second assignment wins, so the magic
			// controller's transform is used.
			if(magicEnemyCtrl != null)	thisAnimTrans = magicEnemyCtrl.thisAnimTrans;
		}else if(shooterEnemy) {
			if(shooterEnemyCtrl != null)	thisAnimTrans = shooterEnemyCtrl.thisAnimTrans;
		}else if(bigEnemy) {
			if(bigEnemyCtrl != null)	thisAnimTrans = bigEnemyCtrl.thisAnimTrans;
		}else if(wildEnemy) {
			if(wildEnemyCtrl != null)	thisAnimTrans = wildEnemyCtrl.thisAnimTrans;
		}else if(slimeEnemy) {
			if(slimeEnemyCtrl != null) thisAnimTrans = slimeEnemyCtrl.thisAnimTrans;
		}else if(slimeBossEnemy) {
			if(slimeBossEnemyCtrl != null)	thisAnimTrans = slimeBossEnemyCtrl.thisAnimTrans;
		}else if(octopusEnemy) {
			if(octopusEnemyCtrl != null)	thisAnimTrans = octopusEnemyCtrl.thisAnimTrans;
		}else if(flyEnemy) {
			if(flyEnemyCtrl != null)	thisAnimTrans = flyEnemyCtrl.thisAnimTrans;
		}else if(flyGunEnemy) {
			if(flyGunEnemyCtrl != null)	thisAnimTrans = flyGunEnemyCtrl.thisAnimTrans;
		}else if(bombEnemy) {
			if(bombEnemyCtrl != null) thisAnimTrans = bombEnemyCtrl.thisAnimTrans;
		}else if(witchEnemy) {
			if(witchEnemyCtrl != null)	thisAnimTrans = witchEnemyCtrl.thisAnimTrans;
		}else if(zombieEnemy) {
			if(zombieEnemyCtrl != null)	thisAnimTrans = zombieEnemyCtrl.thisAnimTrans;
		}else if(bigZombieEnemy) {
			if(bigZombieEnemyCtrl != null)	thisAnimTrans = bigZombieEnemyCtrl.thisAnimTrans;
		}else if(snowManEnemy) {
			if(snowManEnemyCtrl != null)	thisAnimTrans = snowManEnemyCtrl.thisAnimTrans;
		}else if(spiderEnemy) {
			if(spiderEnemyCtrl != null) thisAnimTrans = spiderEnemyCtrl.thisAnimTrans;
		}else if(boxEnemy) {
			if(boxEnemyCtrl != null) thisAnimTrans = boxEnemyCtrl.thisAnimTrans;
		}else if(ghostEnemy) {
			if(ghostEnemyCtrl != null) thisAnimTrans = ghostEnemyCtrl.thisAnimTrans;
		}else if(friend) {
			if(friendCtrl != null)	thisAnimTrans = friendCtrl.thisAnimTrans;
		}
		// Starting the coroutine only from Start means the health scaling runs once per object
		// lifetime, not on re-enable.
		StartCoroutine(HpRate());
	}

	/// <summary>
	/// Builds the multiplier in two passes. The attack pass picks a tier, then the magic pass can
	/// only raise it, never lower it. Example: AtkPoint 17 gives 1.2 and MagicPoint 26 lifts it to
	/// 1.4; with AtkPoint 22 and MagicPoint 12, magic's 1.1 is below 1.3, so 1.3 stays.
	/// </summary>
	public virtual IEnumerator HpRate() {
		// ES2 stores values under string keys; checking Exists first avoids loading a key that was
		// never saved and falls back to 0.
		if (ES2.Exists("AtkPoint")) {
			atkPoint = ES2.Load<int>("AtkPoint");
		}else {
			atkPoint = 0;
		}

		if (ES2.Exists("MagicPoint")) {
			magicPoint = ES2.Load<int>("MagicPoint");
		}else {
			magicPoint = 0;
		}

		// Tiers are five points wide: below 10 gives 1.0, then 10-14, 15-19, 20-24 and 25-29 give
		// 1.1 to 1.4, and 30-35 gives 1.5. A value above 35 matches no branch, so hpRate keeps its
		// current value, which is 1.0 on this first run.
		if (atkPoint < 10) {
			hpRate = 1;
		}else if (atkPoint >= 10 && atkPoint < 15) {
			hpRate = 1.1f;
		}else if (atkPoint >= 15 && atkPoint < 20) {
			hpRate = 1.2f;
		}else if (atkPoint >= 20 && atkPoint < 25) {
			hpRate = 1.3f;
		}else if (atkPoint >= 25 && atkPoint < 30) {
			hpRate = 1.4f;
		}else if (atkPoint >= 30 && atkPoint <= 35) {
			hpRate = 1.5f;
		}

		// Magic values below 10 or above 35 match no branch here, leaving the attack result
		// untouched.
		if (magicPoint >= 10 && magicPoint < 15) {
			if (hpRate < 1.1f) {
				hpRate = 1.1f;
			}
		}else if (magicPoint >= 15 && magicPoint < 20) {
			if (hpRate < 1.2f) {
				hpRate = 1.2f;
			}
		}else if (magicPoint >= 20 && magicPoint < 25) {
			if (hpRate < 1.3f) {
				hpRate = 1.3f;
			}
		}else if (magicPoint >= 25 && magicPoint < 30) {
			if (hpRate < 1.4f) {
				hpRate = 1.4f;
			}
		}else if (magicPoint >= 30 && magicPoint <= 35) {
			if (hpRate < 1.5f) {
				hpRate = 1.5f;
			}
		}
		// The half-second wait comes before any hp is touched, so the scaling is applied to
		// whatever hp and maxHp the controller holds at that moment, including values its own
		// Start set or damage already taken.
		yield return new WaitForSeconds (0.5f);
		
		// Both hp and maxHp are multiplied so the ratio between them stays the same. The int cast
		// truncates: hp 45 at rate 1.1 gives 49.5, stored as 49. Player, friend, skull hand and
		// sea monster roles have no branch and are never scaled.
		if(enemy) {
			if(enemyCtrl != null) {
				// Reads and writes the controller's fields directly; the mirrored hp field on this
				// component is left for Update to refresh.
				enemyCtrl.hp = (int)(enemyCtrl.hp * hpRate);
				enemyCtrl.maxHp = (int)(enemyCtrl.maxHp * hpRate);
			}

			if(magicEnemyCtrl != null) {
				magicEnemyCtrl.hp = (int)(magicEnemyCtrl.hp * hpRate);
				magicEnemyCtrl.maxHp = (int)(magicEnemyCtrl.maxHp * hpRate);
			}
		}else if(shooterEnemy) {
			if(shooterEnemyCtrl != null) {
				shooterEnemyCtrl.hp = (int)(shooterEnemyCtrl.hp * hpRate);
				shooterEnemyCtrl.maxHp = (int)(shooterEnemyCtrl.maxHp * hpRate);
			}
		}else if(bigEnemy) {
			if(bigEnemyCtrl != null) {
				bigEnemyCtrl.hp = (int)(bigEnemyCtrl.hp * hpRate);
				bigEnemyCtrl.maxHp = (int)(bigEnemyCtrl.maxHp * hpRate);
			}
		}else if(wildEnemy) {
			if(wildEnemyCtrl != null) {
				wildEnemyCtrl.hp = (int)(wildEnemyCtrl.hp * hpRate);
				wildEnemyCtrl.maxHp = (int)(wildEnemyCtrl.maxHp * hpRate);
			}
		}else if(slimeEnemy) {
			if(slimeEnemyCtrl != null) {
				slimeEnemyCtrl.hp = (int)(slimeEnemyCtrl.hp * hpRate);
				slimeEnemyCtrl.maxHp = (int)(slimeEnemyCtrl.maxHp * hpRate);
			}
		}else if(slimeBossEnemy) {
			if(slimeBossEnemyCtrl != null) {
				slimeBossEnemyCtrl.hp = (int)(slimeBossEnemyCtrl.hp * hpRate);
				slimeBossEnemyCtrl.maxHp = (int)(slimeBossEnemyCtrl.maxHp * hpRate);
			}
		}else if(octopusEnemy) {
			if(octopusEnemyCtrl != null) {
				octopusEnemyCtrl.hp = (int)(octopusEnemyCtrl.hp * hpRate);
				octopusEnemyCtrl.maxHp = (int)(octopusEnemyCtrl.maxHp * hpRate);
			}
		}else if(flyEnemy) {
			if(flyEnemyCtrl != null) {
				flyEnemyCtrl.hp = (int)(flyEnemyCtrl.hp * hpRate);
				flyEnemyCtrl.maxHp = (int)(flyEnemyCtrl.maxHp * hpRate);
			}
		}else if(flyGunEnemy) {
			if(flyGunEnemyCtrl != null) {
				flyGunEnemyCtrl.hp = (int)(flyGunEnemyCtrl.hp * hpRate);
				flyGunEnemyCtrl.maxHp = (int)(flyGunEnemyCtrl.maxHp * hpRate);
			}
		}else if(bombEnemy) {
			if(bombEnemyCtrl != null) {
				bombEnemyCtrl.hp = (int)(bombEnemyCtrl.hp * hpRate);
				bombEnemyCtrl.maxHp = (int)(bombEnemyCtrl.maxHp * hpRate);
			}
		}else if(witchEnemy) {
			if(witchEnemyCtrl != null) {
				witchEnemyCtrl.hp = (int)(witchEnemyCtrl.hp * hpRate);
				witchEnemyCtrl.maxHp = (int)(witchEnemyCtrl.maxHp * hpRate);
			}
		}else if(zombieEnemy) {
			if(zombieEnemyCtrl != null) {
				zombieEnemyCtrl.hp = (int)(zombieEnemyCtrl.hp * hpRate);
				zombieEnemyCtrl.maxHp = (int)(zombieEnemyCtrl.maxHp * hpRate);
			}
		}else if(bigZombieEnemy) {
			if(bigZombieEnemyCtrl != null) {
				bigZombieEnemyCtrl.hp = (int)(bigZombieEnemyCtrl.hp * hpRate);
				bigZombieEnemyCtrl.maxHp = (int)(bigZombieEnemyCtrl.maxHp * hpRate);
			}
		}else if(maggotEnemy) {
			// Only hp is scaled for this role, so its maxHp keeps the unscaled value.
			if(maggotEnemyCtrl != null) {
				maggotEnemyCtrl.hp = (int)(maggotEnemyCtrl.hp * hpRate);
			}
		}else if(snowManEnemy) {
			if(snowManEnemyCtrl != null) {
				snowManEnemyCtrl.hp = (int)(snowManEnemyCtrl.hp * hpRate);
				snowManEnemyCtrl.maxHp = (int)(snowManEnemyCtrl.maxHp * hpRate);
			}
		}else if(spiderEnemy) {
			if(spiderEnemyCtrl != null) {
				spiderEnemyCtrl.hp = (int)(spiderEnemyCtrl.hp * hpRate);
				spiderEnemyCtrl.maxHp = (int)(spiderEnemyCtrl.maxHp * hpRate);
			}
		}else if(boxEnemy) {
			if(boxEnemyCtrl != null) {
				boxEnemyCtrl.hp = (int)(boxEnemyCtrl.hp * hpRate);
				boxEnemyCtrl.maxHp = (int)(boxEnemyCtrl.maxHp * hpRate);
			}
		}else if(ghostEnemy) {
			if(ghostEnemyCtrl != null) {
				ghostEnemyCtrl.hp = (int)(ghostEnemyCtrl.hp * hpRate);
				ghostEnemyCtrl.maxHp = (int)(ghostEnemyCtrl.maxHp * hpRate);
			}
		}else if(autoBoss) {
			if(autoBossCtrl != null) {
				autoBossCtrl.hp = (int)(autoBossCtrl.hp * hpRate);
				autoBossCtrl.maxHp = (int)(autoBossCtrl.maxHp * hpRate);
			}
		}else if(wildBoss) {
			if(wildBossCtrl != null) {
				wildBossCtrl.hp = (int)(wildBossCtrl.hp * hpRate);
				wildBossCtrl.maxHp = (int)(wildBossCtrl.maxHp * hpRate);
			}
		}else if(slimeBoss) {
			if(slimeBossCtrl != null) {
				slimeBossCtrl.hp = (int)(slimeBossCtrl.hp * hpRate);
				slimeBossCtrl.maxHp = (int)(slimeBossCtrl.maxHp * hpRate);
			}
		}else if(goblinBoss) {
			if(goblinBossCtrl != null) {
				goblinBossCtrl.hp = (int)(goblinBossCtrl.hp * hpRate);
				goblinBossCtrl.maxHp = (int)(goblinBossCtrl.maxHp * hpRate);
			}
		}else if(fishBoss) {
			if(fishBossCtrl != null) {
				fishBossCtrl.hp = (int)(fishBossCtrl.hp * hpRate);
				fishBossCtrl.maxHp = (int)(fishBossCtrl.maxHp * hpRate);
			}
		}else if(spiderBoss) {
			if(spiderBossCtrl != null) {
				spiderBossCtrl.hp = (int)(spiderBossCtrl.hp * hpRate);
				spiderBossCtrl.maxHp = (int)(spiderBossCtrl.maxHp * hpRate);
			}
		}else if(robotBoss) {
			if(robotBossCtrl != null) {
				robotBossCtrl.hp = (int)(robotBossCtrl.hp * hpRate);
				robotBossCtrl.maxHp = (int)(robotBossCtrl.maxHp * hpRate);
			}
		}else if(iceBoss) {
			if(iceBossCtrl != null) {
				iceBossCtrl.hp = (int)(iceBossCtrl.hp * hpRate);
				iceBossCtrl.maxHp = (int)(iceBossCtrl.maxHp * hpRate);
			}
		}else if(deathBoss) {
			if(deathBossCtrl != null) {
				deathBossCtrl.hp = (int)(deathBossCtrl.hp * hpRate);
				deathBossCtrl.maxHp = (int)(deathBossCtrl.maxHp * hpRate);
			}
		}else if(shipTent) {
			// Only hp is scaled for this role.
			if(shipTentCtrl != null) shipTentCtrl.hp = (int)(shipTentCtrl.hp * hpRate);
		}
	}

	// Update is called once per frame
	public virtual void Update () {
		// Copies state from the controller every frame, so the public fields lag the controller by
		// at most one frame, depending on script update order. Roles that only copy hp leave fall
		// and isGround at whatever they last held.
		if(player) {
			if(playerCtrl != null) {
				// The player's health is read from the controller's hL member rather than from an
				// hp field on the controller itself.
				hp = playerCtrl.hL.hp;
				fall = playerCtrl.fall;
				isGround = playerCtrl.isGround;
			}
		}else if(enemy) {
			if(enemyCtrl != null) {
				hp = enemyCtrl.hp;
				fall = enemyCtrl.fall;
				isGround = enemyCtrl.isGround;
			}
			// As in Start, when both enemy controllers exist this block runs second and its values
			// overwrite those copied from EnemyCtrl.
			if(magicEnemyCtrl != null) {
				hp = magicEnemyCtrl.hp;
				fall = magicEnemyCtrl.fall;
				isGround = magicEnemyCtrl.isGround;
			}
		}else if(shooterEnemy) {
			if(shooterEnemyCtrl != null) {
				hp = shooterEnemyCtrl.hp;
				fall = shooterEnemyCtrl.fall;
				isGround = shooterEnemyCtrl.isGround;
			}
		}else if(bigEnemy) {
			if(bigEnemyCtrl != null) {
				hp = bigEnemyCtrl.hp;
				fall = bigEnemyCtrl.fall;
				isGround = bigEnemyCtrl.isGround;
			}
		}else if(wildEnemy) {
			if(wildEnemyCtrl != null) {
				hp = wildEnemyCtrl.hp;
				fall = wildEnemyCtrl.fall;
				isGround = wildEnemyCtrl.isGround;
			}
		}else if(slimeEnemy) {
			// From here, several roles copy only hp; their fall and isGround stay at their
			// inspector or previous values.
			if(slimeEnemyCtrl != null)	hp = slimeEnemyCtrl.hp;
		}else if(slimeBossEnemy) {
			if(slimeBossEnemyCtrl != null)	hp = slimeBossEnemyCtrl.hp;
		}else if(octopusEnemy) {
			if(octopusEnemyCtrl != null) {
				hp = octopusEnemyCtrl.hp;
				fall = octopusEnemyCtrl.fall;
				isGround = octopusEnemyCtrl.isGround;
			}
		}else if(flyEnemy) {
			if(flyEnemyCtrl != null) {
				hp = flyEnemyCtrl.hp;
				fall = flyEnemyCtrl.fall;
				isGround = flyEnemyCtrl.isGround;
			}
		}else if(flyGunEnemy) {
			if(flyGunEnemyCtrl != null) {
				hp = flyGunEnemyCtrl.hp;
				fall = flyGunEnemyCtrl.fall;
				isGround = flyGunEnemyCtrl.isGround;
			}
		}else if(bombEnemy) {
			if(bombEnemyCtrl != null) {
				hp = bombEnemyCtrl.hp;
				fall = bombEnemyCtrl.fall;
				isGround = bombEnemyCtrl.isGround;
			}
		}else if(witchEnemy) {
			if(witchEnemyCtrl != null) {
				hp = witchEnemyCtrl.hp;
				fall = witchEnemyCtrl.fall;
				isGround = witchEnemyCtrl.isGround;
			}
		}else if(zombieEnemy) {
			if(zombieEnemyCtrl != null)	hp = zombieEnemyCtrl.hp;
		}else if(bigZombieEnemy) {
			if(bigZombieEnemyCtrl != null)	hp = bigZombieEnemyCtrl.hp;
		}else if(maggotEnemy) {
			if(maggotEnemyCtrl != null)	hp = maggotEnemyCtrl.hp;
		}else if(snowManEnemy) {
			if(snowManEnemyCtrl != null)	hp = snowManEnemyCtrl.hp;
		}else if(spiderEnemy) {
			if(spiderEnemyCtrl != null)	hp = spiderEnemyCtrl.hp;
		}else if(boxEnemy) {
			if(boxEnemyCtrl != null)	hp = boxEnemyCtrl.hp;
		}else if(ghostEnemy) {
			if(ghostEnemyCtrl != null) hp = ghostEnemyCtrl.hp;
		}else if(friend) {
			if(friendCtrl != null) {
				hp = friendCtrl.hp;
				fall = friendCtrl.fall;
				isGround = friendCtrl.isGround;
			}
		}else if(autoBoss) {
			// Boss roles mirror hp only.
			if(autoBossCtrl != null)	hp = autoBossCtrl.hp;
		}else if(wildBoss) {
			if(wildBossCtrl != null)	hp = wildBossCtrl.hp;
		}else if(slimeBoss) {
			if(slimeBossCtrl != null)	hp = slimeBossCtrl.hp;
		}else if(goblinBoss) {
			if(goblinBossCtrl != null)	hp = goblinBossCtrl.hp;
		}else if(fishBoss) {
			if(fishBossCtrl != null)	hp = fishBossCtrl.hp;
		}else if(spiderBoss) {
			if(spiderBossCtrl != null)	hp = spiderBossCtrl.hp;
		}else if(robotBoss) {
			if(robotBossCtrl != null)	hp = robotBossCtrl.hp;
		}else if(iceBoss) {
			if(iceBossCtrl != null)	hp = iceBossCtrl.hp;
		}else if(deathBoss) {
			if(deathBossCtrl != null)	hp = deathBossCtrl.hp;
		}else if(skullBoss) {
			if(skullBossHand != null) hp = skullBossHand.hp;
		}else if(shipTent) {
			if(shipTentCtrl != null) hp = shipTentCtrl.hp;
		}else if(seaMonster) {
			if(seaMonsterJointCtrl != null) hp = seaMonsterJointCtrl.hp;
		}
	}
}
