/*
 * Swaps the weapon texture on this object's renderer according to the saved "PlayerWeapons"
 * preference.
 */
using System;
using UnityEngine;
[Serializable]
public class LoadWeapons : MonoBehaviour
{
	public virtual void Awake ()
	{
		weaponsRenderer = (Renderer)gameObject.GetComponent(typeof(Renderer));
		// Values other than 1 or 2 leave the material's current texture unchanged.
		weaponsMat = weaponsRenderer.material;
		if ( PlayerPrefs.GetInt ( "PlayerWeapons" ) == 1 ) weaponsMat.mainTexture = (Texture)Resources.Load ( "Weapons/Sword" );
		else if ( PlayerPrefs.GetInt ( "PlayerWeapons" ) == 2 ) weaponsMat.mainTexture = (Texture)Resources.Load ( "Weapons/Laser" );
	}
	
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void Main ()
	{
	}
	
	public LoadWeapons () : base()
	{
	}
	public Renderer weaponsRenderer;
	
	public Material weaponsMat;
}
