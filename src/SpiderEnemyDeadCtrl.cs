using UnityEngine;
using System.Collections;
using PathologicalGames;

// The spider's body ("SpiderEnemyDead" in the "Enemy" pool). SpiderEnemyCtrl.SpiderDead spawns it
// with hp 1 in place of the spider, which has left its slot and is counted out as a kill once it
// is back in the pool; then it sends IsGround, StartHurt, FlipL or FlipR and the killing
// ProcessHpAir. The body is knocked away from the side it was flipped to, falls, blinks and goes
// back to the pool.
[System.Serializable]
public class SpiderEnemyDeadCtrl : MonoBehaviour
{
	public int hp;

	public float groundHeight = 0.1981766f;

	public Renderer animRender;

	private float fallX;

	public virtual void IsGround()
	{
		transform.position = new Vector3(transform.position.x, groundHeight, transform.position.z);
	}

	public virtual void FlipL()
	{
		fallX = 0.3f;
	}

	public virtual void FlipR()
	{
		fallX = -0.3f;
	}

	public virtual void ProcessHpAir(int damage)
	{
		if(hp > 0)
			hp -= damage;
		if(hp <= 0)
		{
			StopCoroutine("FallDead");
			StartCoroutine("FallDead");
		}
	}

	public virtual IEnumerator FallDead()
	{
		gameObject.layer = 14;
		for(float t = 0; t < 0.6f; t += Time.deltaTime)
		{
			transform.Translate(new Vector3(fallX, 0, 0) * Time.deltaTime);
			yield return null;
		}
		for(int i = 0; i < 8; i++)
		{
			animRender.enabled = !animRender.enabled;
			yield return new WaitForSeconds(0.06f);
		}
		animRender.enabled = true;
		PoolManager.Pools["Enemy"].Despawn(transform);
	}
}
