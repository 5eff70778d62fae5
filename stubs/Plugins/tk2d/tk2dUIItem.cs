// Stands in for 2D Toolkit's tk2dUIItem: a touchable UI item. Nothing touches it here: the host (the
// Player or a test) presses, releases or clicks it with SimulateDown, SimulateUp, SimulateClick, which
// raise OnDown, OnUp, OnClick for the handlers the game registered, and, as the package does, send a click to
// the method that the scene names (SendMessageOnClickMethodName) on its target object (sendMessageTarget).
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown;
	public event Action OnUp;
	public event Action OnClick;
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";

	public void SimulateDown()
	{
		if (OnDown != null)
		{
			OnDown();
		}
	}

	public void SimulateUp()
	{
		if (OnUp != null)
		{
			OnUp();
		}
	}

	// A full tap: down, up, then click, in the order the package raises them.
	public void SimulateClick()
	{
		SimulateDown();
		SimulateUp();
		if (OnClick != null)
		{
			OnClick();
		}
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "")
		{
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, SendMessageOptions.DontRequireReceiver);
		}
	}
}
