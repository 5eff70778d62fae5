/*
 * Starts the "LightWave" animation at a random point in its cycle, so separate copies begin out of
 * phase with each other.
 */
using System;
[Serializable]
public class LightWave : UnityEngine.MonoBehaviour
{
	UnityEngine.Animation thisAnim;
	public LightWave()
	{
		
	}

	public virtual void Awake()
	{
		thisAnim = (((UnityEngine.Animation)(this).GetComponent(typeof(UnityEngine.Animation))) as UnityEngine.Animation);
	}

	public virtual void Start()
	{
		thisAnim.Play("LightWave");
		thisAnim["LightWave"].normalizedTime = UnityEngine.Random.value;
	}

	public virtual void Update()
	{
		
	}

	public virtual void Main()
	{
		
	}
}
