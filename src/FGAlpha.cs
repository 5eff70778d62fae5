/*
 * Fades this object's material toward partial transparency while the Player-tagged object is
 * within 0.2 units of it on the x axis, and back toward opaque otherwise. Update moves the alpha
 * field and LateUpdate writes it into the material's "_Tint" colour each frame. Alpha starts at 0,
 * so the object first fades in.
 */
using System;
[Serializable]
public class FGAlpha : UnityEngine.MonoBehaviour
{
	UnityEngine.Transform thisTrans;
	UnityEngine.Transform targetTrans;
	UnityEngine.Renderer render;
	UnityEngine.Material mat;
	public FGAlpha()
	{
		
	}

	public virtual void Awake()
	{
		thisTrans = (((UnityEngine.Transform)(this).GetComponent(typeof(UnityEngine.Transform))) as UnityEngine.Transform);
		render = (((UnityEngine.Renderer)(this).GetComponent(typeof(UnityEngine.Renderer))) as UnityEngine.Renderer);
		mat = render.material;
	}

	public virtual void Start()
	{
		targetTrans = (((UnityEngine.Transform)(UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(UnityEngine.Transform)))) as UnityEngine.Transform);
	}

	float alpha;
	public virtual void Update()
	{
		// Inside the band, alpha falls at 3 per second until it reaches 0.3 or just below it,
		// because the check comes before the step. The return skips the fade-in. Example: from 1.0
		// it takes about 0.23 s.
		if (targetTrans.position.x > thisTrans.position.x - 0.2f)
		{
			if (targetTrans.position.x < thisTrans.position.x + 0.2f)
			{
				if (alpha > 0.3f)
				{
					alpha -= UnityEngine.Time.deltaTime * 3;
				}
				return;
			}
		}
		if (alpha < 1)
		{
			alpha += UnityEngine.Time.deltaTime * 3;
		}
	}

	public virtual void LateUpdate()
	{
		mat.SetColor("_Tint", new UnityEngine.Color(1, 1, 1, alpha));
	}

	public virtual void Main()
	{
		
	}
}
