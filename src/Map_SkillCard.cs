/*
 * Declares the serialized fields of a skill card: renderers and text meshes that the card's logic
 * switches on and off, the lock object and its animation, and spacing and speed values set in the
 * inspector. OnDestroy drops the held references when the component is destroyed.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public partial class Map_SkillCard : MonoBehaviour 
{
	public Renderer iconRender;
	public Renderer nameRender;
	
	public Transform trainButtonTrans;
	
	public GameObject lockObj;
	public Animation lockAnim;
	
	/// <summary>
	/// Fetched in Awake from trainButtonTrans; it holds the skill levels, point values and tip
	/// counters that the card reads and writes.
	/// </summary>
	private Map_TrainSkillButton_tk2d trainButton;
	
	private Transform thisTrans;
	private Animation thisAnim;
	
	public float scaleSpeed;
	public float depthSpeed;
	
	public int index;
	public float unit;
	
	public bool enabledTip;
	private bool canTipL = true;
	private bool canTipR = true;
	
	
	public Renderer noRender;
	public Renderer lvTextRender;
	
	public tk2dTextMesh curLvText;
	public Renderer curLvTextRender;
	
	public Renderer slashRender;
	
	public tk2dTextMesh maxLvText;
	public Renderer maxLvRender;
	
	
	public tk2dTextMesh lvPointText;
	public Renderer lvPointRender;
	
	public Renderer numPanelRender;
	public Renderer panel02Render;
	public Renderer panel03Render;
	
	public Renderer maxTextRender;
	
	
	/// <summary>
	/// Runs when Unity destroys the component; setting these fields to null releases the references
	/// the card held.
	/// </summary>
	public void OnDestroy()
	{
		iconRender = null;
		nameRender = null;
		trainButtonTrans = null;
		lockObj = null;
		lockAnim = null;
		trainButton = null;
		thisTrans = null;
		thisAnim = null;
		noRender = null;
		lvTextRender = null;
		curLvText = null;
		curLvTextRender = null;
		slashRender = null;
		maxLvText = null;
		maxLvRender = null;
		lvPointText = null;
		lvPointRender = null;
		panel02Render = null;
		panel03Render = null;
		maxTextRender = null;
	}
	
}
