using UnityEngine;

/// <summary>
/// Drags the card rows of the map's panels: the skill row while MapLogic.skillDrag, the weapon row
/// while weaponsDrag, the pet row while petsDrag once choosePets is set (by MapLogic, when the pets
/// panel has slid in). A touch that moves less than the detector's minDragDistance is a tap and
/// leaves the row; a drag moves the row on x with the finger, and on release the row settles on the
/// card nearest the panel's button, which is then told that card's index.
/// </summary>
[System.Serializable]
public class DragUI : MonoBehaviour
{
	public bool choosePets;

	// World units the row moves for each pixel the finger moves.
	public float dragSpeed = 0.01f;

	private MapLogic mapLogic;

	private bool pressed;

	private bool dragging;

	private float startX;

	private float lastX;

	public virtual void Awake()
	{
		mapLogic = (MapLogic)GameObject.FindWithTag("GameLogic").GetComponent(typeof(MapLogic));
	}

	public virtual void Update()
	{
		Component[] cards = OpenRow();
		if (cards == null || cards.Length == 0 || cards[0].transform.parent == null || Input.touchCount == 0)
		{
			if (dragging && cards != null && cards.Length > 0) Settle(cards);
			pressed = false;
			dragging = false;
			return;
		}
		Touch touch = Input.touches[0];
		float x = touch.position.x;
		if (!pressed)
		{
			pressed = true;
			startX = x;
			lastX = x;
		}
		if (!dragging && Mathf.Abs(x - startX) >= mapLogic.detector.minDragDistance)
		{
			dragging = true;
			lastX = startX;
		}
		if (dragging)
		{
			Transform row = cards[0].transform.parent;
			Vector3 pos = row.localPosition;
			pos.x += (x - lastX) * dragSpeed;
			row.localPosition = pos;
		}
		lastX = x;
		if (touch.phase == TouchPhase.Ended)
		{
			if (dragging) Settle(cards);
			pressed = false;
			dragging = false;
		}
	}

	/// <summary>
	/// The cards of the open panel's row, or null when no row is open.
	/// </summary>
	public virtual Component[] OpenRow()
	{
		if (mapLogic.skillDrag) return mapLogic.cards;
		if (mapLogic.weaponsDrag) return mapLogic.weapons;
		if (mapLogic.petsDrag && choosePets) return mapLogic.pets;
		return null;
	}

	/// <summary>
	/// Brings the card nearest the panel's button under it and selects that card's index.
	/// </summary>
	public virtual void Settle(Component[] cards)
	{
		Transform button = Button(cards[0]);
		int nearest = 0;
		for (int i = 1; i < cards.Length; i++)
		{
			if (Mathf.Abs(cards[i].transform.position.x - button.position.x) < Mathf.Abs(cards[nearest].transform.position.x - button.position.x))
			{
				nearest = i;
			}
		}
		Transform row = cards[0].transform.parent;
		Vector3 pos = row.position;
		pos.x += button.position.x - cards[nearest].transform.position.x;
		row.position = pos;
		Select(cards[nearest]);
	}

	public virtual Transform Button(Component card)
	{
		if (card is Map_SkillCard) return ((Map_SkillCard)card).trainButtonTrans;
		if (card is Map_WeaponsCard) return ((Map_WeaponsCard)card).equipButtonTrans;
		return ((Map_PetsCard)card).buyButtonTrans;
	}

	/// <summary>
	/// Tells the panel's button the chosen card, as each button does for its first card on Start.
	/// </summary>
	public virtual void Select(Component card)
	{
		if (card is Map_SkillCard)
		{
			int index = ((Map_SkillCard)card).index;
			Map_TrainSkillButton_tk2d train = (Map_TrainSkillButton_tk2d)Button(card).GetComponent(typeof(Map_TrainSkillButton_tk2d));
			train.TrainEnabled(index);
			train.UpdateSkillInfo(index);
			train.UpdateSkillInfo02(index);
		}
		else if (card is Map_WeaponsCard)
		{
			int index = ((Map_WeaponsCard)card).index;
			Map_EquipButton_tk2d equip = (Map_EquipButton_tk2d)Button(card).GetComponent(typeof(Map_EquipButton_tk2d));
			equip.EquipEnabled(index);
			equip.UpdateWeaponsInfo(index);
		}
		else
		{
			int index = ((Map_PetsCard)card).index;
			Map_BuyPetButton_tk2d buy = (Map_BuyPetButton_tk2d)Button(card).GetComponent(typeof(Map_BuyPetButton_tk2d));
			buy.CheckEquipEnabled(index);
			buy.UpdatePetsInfo(index);
		}
	}
}
