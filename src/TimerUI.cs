/*
 * Counts down a minutes, seconds and hundredths display while timer is on. TimerTrue and
 * TimerFalse switch the count and the tick sound, and Update calls Timer each frame. At zero it
 * stops and sends timeOutMsgName to timeOutMsgObj.
 */
using UnityEngine;

[System.Serializable]
public class TimerUI : MonoBehaviour 
{
	public tk2dTextMesh minuteText;
	public tk2dTextMesh secText;
	public tk2dTextMesh msecText;
	public tk2dTextMesh sgin01Text;
	public tk2dTextMesh sgin02Text;
	public int min;
	public int sec;
	/// <summary>
	/// Hundredths start at 0, so the first Timer call borrows a second at once.
	/// </summary>
	private int msec;
	private bool timer;
	public GameObject timeRoot;
	public GameObject timeOutMsgObj;
	public string timeOutMsgName;
	private GameLogic gl;
	public bool tickSfx;
	public bool voiceSfx;
	private AudioObject sfxObj;
	private int lastSec;	
	private int bombTimeTrophy;
	
	void Awake () 
	{
		gl = (GameLogic) GameObject.FindWithTag("GameLogic").GetComponent(typeof(GameLogic));
	}
	
	// Use this for initialization
	void Start () 
	{
		if (msec >= 10)
			msecText.text = msec.ToString();
		else
			msecText.text = "0" + msec.ToString();
		if (sec >= 10)
			secText.text = sec.ToString();
		else
			secText.text = "0" + sec.ToString();
		if (min >= 10)
			minuteText.text = min.ToString();
		else
			minuteText.text = "0" + min.ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (timer == true)
		{
			Timer();
		}
	}
	
	public void Timer()
	{
		// The int cast drops the fraction each frame: at 60 fps, 99 - 1.67 becomes 97.
		msec = (int) (msec - Time.deltaTime*100);
		
		if (msec <= 0)
		{
			if (min > 0 || sec > 0)
			{
				msec = 99;
				if (sec > 0)
				{
					sec = sec - 1 ;
				}
				else
				{
					min = min - 1;
					sec = 59;
				}
			}
			else
			{
				// The message goes out only while timer is still true, and the fields are zeroed
				// because msec may be negative.
				if (timer == true)
                {
                   timer = false;
                   timeOutMsgObj.SendMessage(timeOutMsgName,SendMessageOptions.DontRequireReceiver);
                }
				if (min != 0)
					min = 0;
				if (sec != 0)	
					sec = 0;
				if (msec != 0)
					msec = 0;
			}
		}
		
		if (msec >= 10)
			msecText.text = msec.ToString();
		else
			msecText.text = "0" + msec.ToString();
		if (sec >= 10)
			secText.text = sec.ToString();
		else
			secText.text = "0" + sec.ToString();
		if (min >= 10)
			minuteText.text = min.ToString();
		else
			minuteText.text = "0" + min.ToString();
		
		// Under ten seconds the text turns red. The clip named one above the new seconds value
		// plays once per change, so reaching 4 plays "5".
		if (min < 1 && sec < 10)
		{
			msecText.color = Color.red;
			secText.color = Color.red;
			minuteText.color = Color.red;
			sgin01Text.color = Color.red;
			sgin02Text.color = Color.red;
					
			if (voiceSfx == true && lastSec != sec)
			{
				lastSec = sec;
				AudioController.Play((sec + 1).ToString());
			}
		}
	}
	
	public void TimerTrue()
	{
		timer = true;
		
		if (tickSfx == true)
			sfxObj = AudioController.Play("Tick");
	}
	
	public void TimerFalse()
	{
		timer = false;
		
		if (tickSfx == true)
		{
			if (sfxObj != null)
				sfxObj.Stop();
			
			sfxObj = null;
		}
	}
	
	public void BombTimeTrophy()
	{
		// Awards only with a minute or at least 14 seconds left, and only if the saved flag is not
		// already 1.
		if (min > 0 || sec >= 14)
		{
			if (ES2.Exists("BombTimeTrophy"))
				bombTimeTrophy = ES2.Load<int>("BombTimeTrophy");
			else
				bombTimeTrophy = 0;
		
			if (bombTimeTrophy != 1)
			{
				bombTimeTrophy = 1;
				ES2.Save(bombTimeTrophy,"BombTimeTrophy");
				gl.ShowTrophyHint(6);
			}
		}
	}
	
	public void TimerShow()
	{
		timeRoot.SetActiveRecursively(true);
	}
	
	public void TimerHide()
	{
		timeRoot.SetActiveRecursively(false);
	}	
}
