/*
 * Shows one collectible on a UI card, either a create element (proto, child or color) or a coin
 * amount, and routes a click to the album zoom view or to the slime creator depending on mode.
 * Init finds the card's child parts by name once, and every public setter calls it, so a card can
 * be filled before Awake has run. Refresh draws the type styling and the tier icon, then lets
 * UpdateByLock override them with gray styling for locked elements. Update compares the element's
 * dirty code with the one stored by the last Refresh and redraws on change. The pointer handlers
 * drive the animator's "Down" flag only while the card's Button is enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class AlbumCard : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler {
	public enum Mode
	{
		Album,
		Create
	}

	public Sprite coinIcon;

	protected CreateElement createElement;

	protected Text AssetName;
	protected Text AssetTypeTitle;
	protected Image AssetImage;
	protected Image TierImage;
	protected Image ColorBottle;
	
	protected Image HeaderBG;
	protected CanvasGroup canvasGroup;

	protected Shadow cardOutlineShadow;
	protected CanvasGroup CardOverlay;
	protected CanvasGroup TierBG;
	protected CanvasGroup GlowAfterGacha;
	protected CanvasGroup AssetImageCG;
	protected CanvasGroup ColorBottleCG;

	protected Animator CardTransformAnim;

	/// <summary>
	/// Not serialized, so each card starts in Album mode and only code can switch it to Create.
	/// </summary>
	[NonSerialized]
	public AlbumCard.Mode mode = AlbumCard.Mode.Album;

	public Color protoHeaderColor = new Color(0.0f, 1.0f, 0.0f);
	public Color decoHeaderColor = new Color(1.0f, 0.1f, 0.3f);
	public Color colorHeaderColor = new Color(0.2f, 0.5f, 1f);
	public Color coinsHeaderColor = new Color(0.0f, 1.0f, 1.0f);
	public Color lockedHeaderColor = new Color(0.5f, 0.5f, 0.5f);

	public Color grayedImageColor = new Color(0f, 0f, 0f, 0.7f);

	public List<Sprite> tierIcons = new List<Sprite>();
	/// <summary>
	/// Upper cost bound for each tier index; with these values a cost of 1500 fails 0 and 1000 and
	/// stops at 3000, giving tierIcons[2].
	/// </summary>
	public List<int> tierMaxCost = new List<int>(){0, 1000, 3000};

	protected bool ready;
	/// <summary>
	/// Code returned by the element's GetDirtyCode at the last Refresh; Update passes it back to
	/// IsDirty to decide whether to redraw.
	/// </summary>
	private int dirtyCode = -1;

	protected int coinsCount;

	public CreateElement Element { get { return createElement; } }
	public int Coins { get { return coinsCount; } }

	public void Awake()
	{
		Init();
	}

	protected void Init()
	{
		// The guard makes repeated calls from Awake and from each setter cheap and keeps the first
		// lookup.
		if (ready) { return; }
		AssetName = GameUtils.DeepChild<Text>(gameObject, "AssetName");
		AssetTypeTitle = GameUtils.DeepChild<Text>(gameObject, "AssetTypeTitle");
		AssetImage = GameUtils.DeepChild<Image>(gameObject, "AssetImage");
		TierImage = GameUtils.DeepChild<Image>(gameObject, "TierImage");
		ColorBottle = GameUtils.DeepChild<Image>(gameObject, "ColorBottle");
		HeaderBG = GameUtils.DeepChild<Image>(gameObject, "HeaderBG");
		canvasGroup = GetComponent<CanvasGroup>();

		cardOutlineShadow = GameUtils.DeepChild<Shadow>(gameObject, "CardOutline");
		CardOverlay = GameUtils.DeepChild<CanvasGroup>(gameObject, "CardOverlay");
		// The overlay object is kept active, and its visibility is set through its CanvasGroup
		// instead.
		CardOverlay.gameObject.SetActive(true);
		GameUtils.Enable(CardOverlay, false);
		TierBG = GameUtils.DeepChild<CanvasGroup>(gameObject, "TierBG");
		GlowAfterGacha = GameUtils.DeepChild<CanvasGroup>(gameObject, "GlowAfterGacha");
		GameUtils.Enable(GlowAfterGacha, false);
		// AssetImage and ColorBottle must each carry a CanvasGroup, because Refresh shows one and
		// hides the other through it.
		AssetImageCG = AssetImage.GetComponent<CanvasGroup>();
		AssetImageCG.gameObject.SetActive(true);
		ColorBottleCG = ColorBottle.GetComponent<CanvasGroup>();
		ColorBottleCG.gameObject.SetActive(true);

		CardTransformAnim = GameUtils.DeepChild<Animator>(gameObject, "CardTransform");

		ready = true;
	}

	/// <summary>
	/// Disable the button preventing any further zoom in events!
	/// </summary>
	public void DisableZoom(){
		GetComponent<Button>().enabled = false;
		GetComponent<Image>().enabled = false;
	}

	/// <summary>
	/// Zoom into the element in album mode, or hand it to the creator in create mode
	/// </summary>
	public void Zoom()
	{
		// Coin cards and unset cards hold no element, so a click on them does nothing.
		if (Element == null)
		{
			return;
		}

		// A locked element shows a notification, plays a trigger, logs an analytics event with its
		// type and name, and returns without clearing IsNew.
		if (Element.IsLockedInAlbum) {
			Slimer.Instance.ShowNotification("通过打开包装获得新物品", false, GachaInfoPanel.Instance.GetEnvelopeIcon(), 1f);
			CardTransformAnim.SetTrigger("请点击");
			string eventType = "相册卡锁定请点击";
			Dictionary<string, object> eventParams = new Dictionary<string, object>{
				{"type", Element.Type.ToString()},
				{"name", Element.name}
			};
			Slimer.AnalyticsEvent(eventType, eventParams);
			return;
		}

		// Any unlocked element loses its new flag here, in either mode.
		Element.IsNew = false;
		
		if (mode == Mode.Album)
		{
			AlbumCardZoom.Instance.ZoomIn(this);
		}
		else if (createElement is CreateElementProto)
		{
			SlimeCreator.Instance.OnCreateProto(createElement);
		}
		else if (createElement is CreateElementDeco)
		{
			SlimeCreator.Instance.OnCreateChildren(createElement);
		}
		else if (createElement is CreateElementColor)
		{
			SlimeCreator.Instance.OnCreateColor(createElement);
		}
		else
		{
			throw new ArgumentException("Invalid createElement type: " + createElement.Type);
		}
	}

	public void Show()
	{
		canvasGroup.alpha = 1.0f;
	}

	public void Hide()
	{
		canvasGroup.alpha = 0.0f;
	}

	// Update is called once per frame
	void Update ()
	{
		// Refresh stores a fresh dirty code, so this redraws only after the element reports a
		// change.
		if (createElement != null && createElement.IsDirty(dirtyCode))
		{
			Refresh(createElement);
		}
	}
	
	#region Stats


	/// <summary>
	/// Clearing the element stops Update polling and makes Zoom return early for coin cards.
	/// </summary>
	public void SetCoins(int coinsCount)
	{
		Init();
		this.coinsCount = coinsCount;
		createElement = null;
		
		AssetTypeTitle.text = "Coins";
		HeaderBG.color = coinsHeaderColor;
		AssetName.text = coinsCount.ToString();
		GameUtils.Enable(GlowAfterGacha, false);
		GameUtils.Enable(TierBG, false);
		GameUtils.Enable(AssetImageCG, true);
		GameUtils.Enable(ColorBottleCG, false);
		AssetImage.sprite = coinIcon;
		// Clears what a locked element left on a reused card.
		cardOutlineShadow.enabled = true;
		AssetImage.color = Color.white;
		GameUtils.Enable(CardOverlay, false);
		Show();
	}
	
	/// <summary>
	/// Hides the card through alpha only; the object stays active.
	/// </summary>
	public void Unset()
	{
		Init();
		createElement = null;
		Hide();
	}
	
	/// <summary>
	/// Set the card to describe the specified element = Assume we've passed in a non-null element
	/// </summary>
	public void Set(CreateElement element)
	{
		Init();
		Show();
		Refresh(element);
	}

	public void Refresh(CreateElement element)
	{
		Init();
		// Element cards report zero coins through Coins.
		coinsCount = 0;
		createElement = element;
		

		// Line breaks in the label become spaces so the name is shown on one line.
		AssetName.text = element.buttonLabel.Replace(Environment.NewLine, " ");

		// Proto and child share the image path and differ only in title and header color; a type
		// that is neither this nor color keeps whatever image and header the card last showed.
		if (createElement.Type == CreateElement.ElemType.proto || createElement.Type == CreateElement.ElemType.child)
		{
			GameUtils.Enable(AssetImageCG, true);
			GameUtils.Enable(ColorBottleCG, false);
			AssetImage.sprite = createElement.buttonImage;
			if (createElement.Type == CreateElement.ElemType.proto) {
				AssetTypeTitle.text = "史莱姆";
				HeaderBG.color = protoHeaderColor;
			} else {
				AssetTypeTitle.text = "装饰";
				HeaderBG.color = decoHeaderColor;
			}			
		}
		else if (createElement.Type == CreateElement.ElemType.color)
		{
			// Assumes every element of color type is a CreateElementColor.
			ColorBottle.color = ((CreateElementColor)createElement).buttonColor;
			GameUtils.Enable(AssetImageCG, false);
			GameUtils.Enable(ColorBottleCG, true);
			AssetTypeTitle.text = "史莱姆颜色";
			HeaderBG.color = colorHeaderColor;
		}

		// Takes the first tier whose bound covers the cost; an icon index past the end of
		// tierMaxCost matches any cost, so an extra icon acts as the top tier.
		for (int i = 0; i < tierIcons.Count; i++)
		{
			if (tierMaxCost.Count <= i || element.cost <= tierMaxCost[i])
			{
				// A null icon for the chosen tier hides the tier background.
				GameUtils.Enable(TierBG, tierIcons[i] != null);
				TierImage.sprite = tierIcons[i];
				break;
			}
		}

		GameUtils.Enable(GlowAfterGacha, createElement.IsNew);

		// Runs after the type styling so the gray locked header overrides the type color.
		UpdateByLock();

		dirtyCode = createElement.GetDirtyCode();
	}

	#endregion


	#region Lock

	/// <summary>
	/// The unlocked branch resets everything the locked branch changes, because one card can show a
	/// locked element and then an unlocked one.
	/// </summary>
	private void UpdateByLock()
	{
		if (createElement == null) { return; }
		if (createElement.IsLockedInAlbum)
		{
			cardOutlineShadow.enabled = false;
			HeaderBG.color = lockedHeaderColor;
			AssetImage.color = grayedImageColor;
			TierImage.color = grayedImageColor;
			GameUtils.Enable(CardOverlay, true);
		}
		else
		{
			cardOutlineShadow.enabled = true;
			if (createElement.Type == CreateElement.ElemType.proto)
			{
				HeaderBG.color = protoHeaderColor;
			}
			else if (createElement.Type == CreateElement.ElemType.child)
			{
				HeaderBG.color = decoHeaderColor;
			}
			else if (createElement.Type == CreateElement.ElemType.color)
			{
				HeaderBG.color = colorHeaderColor;
			}
			AssetImage.color = Color.white;
			TierImage.color = Color.white;
			GameUtils.Enable(CardOverlay, false);
		}
	}

	#endregion

	#region Button Functions

	public void OnPointerDown(PointerEventData eventData)
	{
		if (GetComponent<Button>().enabled) {//disabled button when another card is zoomed so won't animate anymore
			CardTransformAnim.SetBool("Down", true);
		}
	}

	/// <summary>
	/// Leaving the card and releasing both clear the flag, so dragging off ends the pressed pose.
	/// </summary>
	public void OnPointerExit(PointerEventData eventData)
	{
		if (GetComponent<Button>().enabled) {//disabled button when another card is zoomed so won't animate anymore
			CardTransformAnim.SetBool("Down", false);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (GetComponent<Button>().enabled) {//disabled button when another card is zoomed so won't animate anymore
			CardTransformAnim.SetBool("Down", false);
		}
	}
	#endregion
}
