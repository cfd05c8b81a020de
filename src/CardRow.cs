/*
 * Groups card elements into a row tagged with an album or create mode. The album row sets each
 * added card's row back-reference to itself, while the create row only stores the card.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardRowData
{
	public List<CreateElement> cards;
	protected AlbumCard.Mode mode;

	public CardRowData()
	{
		mode = AlbumCard.Mode.Album;
		Init();
	}

	public AlbumCard.Mode Mode
	{
		get { return mode; }
	}

	protected void Init()
	{
		cards = new List<CreateElement>();
	}

	public virtual void AddCard(CreateElement card)
	{
		cards.Add(card);
		card.albumRow = this;
	}

}

public class CreateCardRowData : CardRowData
{
	public CreateCardRowData()
	{
		mode = AlbumCard.Mode.Create;
		Init();
	}

	public override void AddCard(CreateElement card)
	{
		cards.Add(card);
	}
}
