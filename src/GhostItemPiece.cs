using System;
using UnityEngine;

/// <summary>
/// A piece of a broken ghost item ("GhostItemPiece" in GamePool, spawned by GhostItem.Break): a debris
/// piece like Stage32_Piece (launch, bounce, Gravity01-03, back to GamePool), whose Item01Piece01-06 pick
/// the sprite of that name.
/// </summary>
[Serializable]
public class GhostItemPiece : Stage32_Piece
{
	public virtual void Item01Piece01()
	{
		PieceSprite("Item01Piece01");
	}

	public virtual void Item01Piece02()
	{
		PieceSprite("Item01Piece02");
	}

	public virtual void Item01Piece03()
	{
		PieceSprite("Item01Piece03");
	}

	public virtual void Item01Piece04()
	{
		PieceSprite("Item01Piece04");
	}

	public virtual void Item01Piece05()
	{
		PieceSprite("Item01Piece05");
	}

	public virtual void Item01Piece06()
	{
		PieceSprite("Item01Piece06");
	}

	public virtual void PieceSprite(string spriteName)
	{
		tk2dSprite sprite = (tk2dSprite)pieceTrans.gameObject.GetComponent(typeof(tk2dSprite));
		sprite.spriteId = sprite.GetSpriteIdByName(spriteName);
	}
}
