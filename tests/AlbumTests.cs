/*
 * Checks how album cards, the zoom view, card rows and canister holders show game data and react
 * to taps. Most tests take the card, locked card, zoom view and creator from a scene built by the
 * inherited Scene helper, find named children through Part, and compare texts, colors, alphas,
 * sprites and recorded animator triggers after calls to Set, Zoom or the pointer handlers. When an
 * element changes after Set, such as IsNew or IsLockedInAlbum, the card shows it after a short
 * Frames call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AlbumTests : GameTest
{
	/// <summary>
	/// Looks up a descendant of the card's object by name through GameUtils.DeepChild and returns
	/// its component of type T.
	/// </summary>
	static T Part<T>(AlbumCard card, string name) where T : Component => GameUtils.DeepChild<T>(card.gameObject, name);

	[Fact]
	public void AlbumCardDisplay()
	{
		MainScene scene = Scene();
		AlbumCard card = scene.card;
		Text title = Part<Text>(card, "AssetTypeTitle");
		Image header = Part<Image>(card, "HeaderBG");
		CreateElementProto glitter = scene.createData.allProtos["Glitter"];
		// The line break in the button label becomes a single space in AssetName.
		glitter.buttonLabel = "Glitter" + Environment.NewLine + "Slime";
		card.Set(glitter);
		Assert.Equal("史莱姆", title.text);
		Assert.Equal("Glitter Slime", Part<Text>(card, "AssetName").text);
		Assert.Equal(card.protoHeaderColor, header.color);
		CanvasGroup glow = Part<CanvasGroup>(card, "GlowAfterGacha");
		Assert.Equal(0, glow.alpha);
		glitter.IsNew = true;
		// Setting IsNew after Set still lights the glow within 0.1 s, so the card follows its
		// element on later frames.
		Frames(0.1f);
		Assert.Equal(1, glow.alpha);

		CreateElementColor pink = scene.createData.allProtoColors["Pink"];
		pink.buttonColor = new Color(1, 0.4f, 0.7f);
		card.Set(pink);
		Assert.Equal("史莱姆颜色", title.text);
		Assert.Equal(card.colorHeaderColor, header.color);
		Assert.Equal(pink.buttonColor, Part<Image>(card, "ColorBottle").color);

		card.SetCoins(250);
		Assert.Equal("Coins", title.text);
		Assert.Equal(card.coinsHeaderColor, header.color);
		// Unset hides the whole card by setting its own CanvasGroup alpha to 0.
		card.Unset();
		Assert.Equal(0, card.GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void CardTap()
	{
		MainScene scene = Scene();
		CreateElementProto glitter = scene.createData.allProtos["Glitter"];
		glitter.IsNew = true;
		scene.card.Set(glitter);
		// Zooming clears IsNew and opens the zoom view on the same element object.
		scene.card.Zoom();
		Assert.False(glitter.IsNew);
		Assert.True(scene.zoom.gameObject.activeSelf);
		Assert.Same(glitter, scene.zoom.zoomedCard.Element);

		CreateElementDeco beads = scene.createData.allDecos["Beads"];
		beads.IsLockedInAlbum = true;
		scene.lockedCard.Set(beads);
		// Zooming a locked card leaves the zoom view on its earlier element. Instead it shows a
		// notification, logs an analytics event with type=child for a deco, and fires one animator
		// trigger.
		scene.lockedCard.Zoom();
		Assert.Same(glitter, scene.zoom.zoomedCard.Element);
		Assert.Equal("通过打开包装获得新物品", scene.slimer.notificationText.text);
		Assert.Contains("Analytics event 相册卡锁定请点击 {type=child, name=Beads}", Log);
		Assert.Equal(new[] { "请点击" }, Part<Animator>(scene.lockedCard, "CardTransform").triggers);
	}

	[Fact]
	public void CardPressAnimation()
	{
		AlbumCard card = Scene().card;
		Animator anim = Part<Animator>(card, "CardTransform");
		card.OnPointerDown(null);
		Assert.True(anim.GetBool("Down"));
		card.OnPointerUp(null);
		Assert.False(anim.GetBool("Down"));
		// Pointer exit releases the press just as pointer up does.
		card.OnPointerDown(null);
		card.OnPointerExit(null);
		Assert.False(anim.GetBool("Down"));
		card.DisableZoom();
		// After DisableZoom a press no longer sets Down.
		card.OnPointerDown(null);
		Assert.False(anim.GetBool("Down"));
	}

	[Fact]
	public void AlbumRows()
	{
		CreateElementProto proto = new CreateElementProto();
		CardRowData album = new CardRowData();
		CreateCardRowData create = new CreateCardRowData();
		album.AddCard(proto);
		create.AddCard(proto);
		Assert.Equal(new[] { proto }, album.cards);
		Assert.Equal(new[] { proto }, create.cards);
		// Adding the proto to the create row does not change albumRow, which stays the album row
		// it was first added to.
		Assert.Same(album, proto.albumRow);
		Assert.Equal(AlbumCard.Mode.Create, create.Mode);
	}

	[Fact]
	public void CanisterDisplay()
	{
		MainScene scene = Scene();
		GameObject go = new GameObject("Holder");
		// The object is inactive while components are added, so the placeholder is destroyed only
		// once the holder is activated. After that it compares equal to null.
		go.SetActive(false);
		Canister placeholder = MainScene.Child(go, "Placeholder").AddComponent<Canister>();
		CanisterHolder holder = go.AddComponent<CanisterHolder>();
		go.SetActive(true);
		Assert.True(placeholder == null);

		Canister dc = holder.Set(scene.slimer);
		Assert.Equal("Marble", dc.GetComponent<Text>().text);
		Assert.Same(scene.slimer.GetSlimeIconTexture(), dc.GetComponent<Renderer>().material.mainTexture);
		// An empty id keeps the current canister object and only changes its label.
		Assert.Same(dc, holder.Set(null, "Other", ""));
		Assert.Equal("Other", dc.GetComponent<Text>().text);

		scene.createData.canisters.Add(new CreateElementCanister { id = "gold", prefab = scene.createData.canisters[0].prefab });
		// A different id swaps in a new canister from the create data, and the old one compares
		// equal to null.
		Canister gold = holder.Set(null, "Gold", "gold");
		Assert.True(dc == null);
		Assert.Equal("gold", holder.CanisterID);
		holder.label = "Shiny";
		Assert.Equal("Shiny", gold.GetComponent<Text>().text);
		holder.SetTrigger("Open");
		holder.Play(Canister.AnimType.Shake);
		// Triggers are recorded in call order, and Play sends the AnimType name as a trigger.
		Assert.Equal(new[] { "Open", "Shake" }, gold.GetComponent<Animator>().triggers);
	}

	[Fact]
	public void TierBadgeChoice()
	{
		AlbumCard card = Scene().card;
		Sprite low = new Sprite(), high = new Sprite(), top = new Sprite();
		card.tierIcons = new List<Sprite> { low, null, high, top };
		Image badge = Part<Image>(card, "TierImage");
		CanvasGroup bg = Part<CanvasGroup>(card, "TierBG");
		// Cost 500 hides the tier background. Costs 1500 and 9000 pick entries 2 and 3 of
		// tierIcons.
		card.Set(new CreateElementProto { cost = 500 });
		Assert.Equal(0, bg.alpha);
		card.Set(new CreateElementProto { cost = 1500 });
		Assert.Same(high, badge.sprite);
		card.Set(new CreateElementProto { cost = 9000 });
		Assert.Same(top, badge.sprite);
		// No tier matches: the badge stays.
		card.tierIcons.RemoveAt(3);
		// Cost 0 sets the low sprite. After that, cost 9000 finds no fourth entry, so the sprite
		// stays low and the background stays shown.
		card.Set(new CreateElementProto { cost = 0 });
		card.Set(new CreateElementProto { cost = 9000 });
		Assert.Same(low, badge.sprite);
		Assert.Equal(1, bg.alpha);
	}

	[Fact]
	public void LockedCardLook()
	{
		MainScene scene = Scene();
		AlbumCard card = scene.lockedCard;
		Image header = Part<Image>(card, "HeaderBG");
		Image image = Part<Image>(card, "AssetImage");
		CanvasGroup overlay = Part<CanvasGroup>(card, "CardOverlay");
		CreateElementDeco beads = scene.createData.allDecos["Beads"];
		beads.IsLockedInAlbum = true;
		card.Set(beads);
		Assert.Equal(card.lockedHeaderColor, header.color);
		Assert.Equal(card.grayedImageColor, image.color);
		Assert.Equal(1, overlay.alpha);
		beads.IsLockedInAlbum = false;
		// Unlocking the deco restores the deco header, white image color and a hidden overlay
		// within 0.1 s.
		Frames(0.1f);
		Assert.Equal(card.decoHeaderColor, header.color);
		Assert.Equal(Color.white, image.color);
		Assert.Equal(0, overlay.alpha);
	}

	[Fact]
	public void CreateModeHandsElementToCreator()
	{
		MainScene scene = Scene();
		AlbumCard card = scene.card;
		card.mode = AlbumCard.Mode.Create;
		CreateData data = scene.createData;
		CreateElement[] elements = { data.allProtos["Butter"], data.allDecos["Stars"], data.allProtoColors["Blue"] };
		foreach (CreateElement element in elements)
		{
			// In Create mode Zoom hands the element to the creator instead of opening the zoom
			// view. Protos and colors replace the current one, and decos are added to a list.
			card.Set(element);
			card.Zoom();
		}
		Assert.Same(elements[0], scene.creator.proto);
		Assert.Equal(new[] { elements[1] }, scene.creator.decos);
		Assert.Same(elements[2], scene.creator.color);
		card.Set(data.canisters[0]);
		// A canister is none of the three kinds, and Zoom throws ArgumentException.
		Assert.Throws<ArgumentException>(() => card.Zoom());
	}
}
