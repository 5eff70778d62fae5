/*
 * Shows a sibling MagicEnemyCtrl01's hp as two bars: one set to the current fraction, the other
 * easing down after it.
 */
using UnityEngine;

[System.Serializable]
public class EnemyBarCtrl : MonoBehaviour
{
	public tk2dUIProgressBar	hpBar01;
	public tk2dUIProgressBar	hpBar02;
	int	hp;
	int	maxHp;
	MagicEnemyCtrl01	magicEnemyCtrl01;

	public virtual void Awake ()
	{
	}

	public virtual void Start ()
	{
		GetHp_EnemyCtrlMagic();
	}

	public virtual void Update ()
	{
		hp = magicEnemyCtrl01.hp;
		hpBar01.Value = hp*1f/maxHp;
		if(hpBar02.Value > hpBar01.Value)
			hpBar02.Value = Mathf.Lerp(hpBar02.Value, hpBar01.Value, Time.deltaTime*5.5f);
	}

	public virtual void GetHp_EnemyCtrlMagic ()
	{
		magicEnemyCtrl01 = (MagicEnemyCtrl01)GetComponent(typeof(MagicEnemyCtrl01));
		hp = magicEnemyCtrl01.hp;
		// Max hp is the hp read at Start, so the bars begin full.
		maxHp = hp;
	}

	public virtual void Main ()
	{
	}

}
