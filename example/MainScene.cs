// The game's main scene, as its scene file would hold it. Like Unity loading a scene, the host
// builds each root inactive, sets the inspector fields, then activates the roots so that Awake
// sees them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the scene's built objects for the host to read; Build makes and wires them all while they
/// are inactive, and Activate must then be called once to wake them.
/// </summary>
public class MainScene
{
	public Slimer slimer;
	public AdManager ads;
	public MusicManager music;
	public QuestData questData;
	public CreateData createData;
	public SlimeCreator creator;
	public AlbumCard card;
	public AlbumCard lockedCard;
	public AlbumCardZoom zoom;
	public RectTransform bottomPanel;

	/// <summary>
	/// The top-level objects in creation order; Activate turns them on in this order, so their
	/// Awake calls run in it too.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>
	/// Starting inactive keeps Awake from running until the caller has set the fields it reads.
	/// </summary>
	GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// The child keeps its own active flag on, so it wakes together with its root.
	/// </summary>
	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform);
		return go;
	}

	/// <summary>
	/// Adds a RectTransform before T so the object sits in the UI layout, and returns T; callers
	/// reach the object through its gameObject.
	/// </summary>
	public static T UI<T>(GameObject parent, string name) where T : Component
	{
		GameObject go = Child(parent, name);
		go.AddComponent<RectTransform>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// An album card with the children that AlbumCard.Init looks up.
	/// </summary>
	public static AlbumCard BuildCard(GameObject parent, string name)
	{
		GameObject go = UI<CanvasGroup>(parent, name).gameObject;
		go.AddComponent<Button>();
		go.AddComponent<Image>();
		GameObject anim = UI<Animator>(go, "CardTransform").gameObject;
		UI<Shadow>(anim, "CardOutline");
		GameObject header = UI<Image>(anim, "HeaderBG").gameObject;
		UI<Text>(header, "AssetTypeTitle");
		UI<Text>(anim, "AssetName");
		UI<Image>(anim, "AssetImage").gameObject.AddComponent<CanvasGroup>();
		UI<Image>(anim, "ColorBottle").gameObject.AddComponent<CanvasGroup>();
		UI<Image>(UI<CanvasGroup>(anim, "TierBG").gameObject, "TierImage");
		UI<CanvasGroup>(anim, "GlowAfterGacha");
		UI<CanvasGroup>(anim, "CardOverlay").gameObject.SetActive(false);
		// AlbumCard is added after every child exists, and under the still inactive Canvas its
		// Awake waits for Activate.
		return go.AddComponent<AlbumCard>();
	}

	/// <summary>
	/// Fills the fields an inspector entry holds; new T() runs the subtype's constructor, which
	/// sets the element's Type, and questLevelUnlocking keeps its -1.
	/// </summary>
	static T Element<T>(string name, string label, int cost) where T : CreateElement, new()
	{
		T element = new T();
		element.name = name;
		element.buttonLabel = label;
		element.cost = cost;
		return element;
	}

	public static MainScene Build()
	{
		MainScene scene = new MainScene();

		// The holder is not a root, so Activate never turns it on and the template canister never
		// wakes; CreateCanister clones it instead.
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject canisterPrefab = Child(prefabs, "Canister");
		canisterPrefab.AddComponent<Animator>();
		canisterPrefab.AddComponent<Text>();
		canisterPrefab.AddComponent<Renderer>().material = new Material(Shader.Find("Standard"));
		canisterPrefab.AddComponent<Canister>();

		// CreateData's lists must be filled before its Awake turns them into the name dictionaries
		// that Program reads.
		scene.createData = scene.Root("CreateData").AddComponent<CreateData>();
		scene.createData.protos = new List<CreateElementProto> {
			Element<CreateElementProto>("Clear", "Clear", 0),
			Element<CreateElementProto>("Glitter", "Glitter", 1500),
			Element<CreateElementProto>("Butter", "Butter", 3000),
		};
		scene.createData.protoColors = new List<CreateElementColor> {
			Element<CreateElementColor>("Pink", "Pink", 0),
			Element<CreateElementColor>("Blue", "Blue", 0),
		};
		scene.createData.decos = new List<CreateElementDeco> {
			Element<CreateElementDeco>("Stars", "Stars", 500),
			Element<CreateElementDeco>("Beads", "Beads", 1000),
		};
		scene.createData.decoColors = new List<CreateElementColor> {
			Element<CreateElementColor>("Gold", "Gold", 0),
			Element<CreateElementColor>("Silver", "Silver", 0),
		};
		CreateElementCanister canister = Element<CreateElementCanister>("Default", "Default", 0);
		// The Slimer below gets the same id, so a canister made from its canisterID finds this
		// entry.
		canister.id = CreateElementCanister.DEFAULT_CANISTER;
		canister.prefab = canisterPrefab;
		scene.createData.canisters = new List<CreateElementCanister> { canister };

		scene.questData = scene.Root("QuestData").AddComponent<QuestData>();
		// The editor's import of the levels file.
		scene.questData.LoadLocal();
		GameObject questManager = scene.Root("QuestManager");
		questManager.AddComponent<QuestManager>().levelPreview = Child(questManager, "LevelPreview");

		scene.music = scene.Root("MusicManager").AddComponent<MusicManager>();
		// MusicManager's Awake adds one AudioSource per track, so tracks must be listed before
		// activation; FadeTo picks tracks by this id.
		scene.music.tracks.Add(new Track { id = "theme", clip = Resources.Load<AudioClip>("Audio/Theme") });

		scene.creator = scene.Root("SlimeCreator").AddComponent<SlimeCreator>();

		GameObject canvas = scene.Root("Canvas");
		canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
		canvas.AddComponent<Canvas>();
		scene.bottomPanel = UI<RectTransform>(canvas, "BottomPanel");
		scene.bottomPanel.anchorMin = new Vector2(0, 0);
		scene.bottomPanel.anchorMax = new Vector2(1, 0);
		scene.bottomPanel.sizeDelta = new Vector2(0, 300);
		// With the default centre pivot, a 300 high panel at y 150 has its bottom edge at
		// offsetMin.y 0; Slimer records that 0 at Awake, and ResizePanels adds the banner height
		// to it, e.g. 0 + 150.
		scene.bottomPanel.anchoredPosition = new Vector2(0, 150);
		scene.card = BuildCard(canvas, "AlbumCard");
		scene.lockedCard = BuildCard(canvas, "AlbumCardLocked");
		GameObject zoomView = UI<RectTransform>(canvas, "AlbumCardZoom").gameObject;
		scene.zoom = zoomView.AddComponent<AlbumCardZoom>();
		// The zoom view carries its own card, which ZoomIn fills from the tapped card and makes
		// unzoomable.
		scene.zoom.zoomedCard = BuildCard(zoomView, "ZoomedCard");
		GameObject gacha = UI<RectTransform>(canvas, "GachaInfoPanel").gameObject;
		gacha.AddComponent<GachaInfoPanel>().envelopeIcon = UI<Image>(gacha, "EnvelopeIcon");
		gacha.AddComponent<CanvasGroup>();
		// Closed panels wait inactive in the scene; MustInit gives them their Awake at start.
		zoomView.SetActive(false);
		gacha.SetActive(false);
		Text notificationText = UI<Text>(canvas, "Notification");
		// The notification starts hidden; Slimer's ShowNotification turns it on.
		notificationText.gameObject.SetActive(false);

		GameObject main = scene.Root("Slimer");
		scene.slimer = main.AddComponent<Slimer>();
		scene.ads = main.AddComponent<AdManager>();
		scene.slimer.slimeGraphics = Child(main, "SlimeGraphics");
		Renderer slimeRenderer = scene.slimer.slimeGraphics.AddComponent<Renderer>();
		slimeRenderer.material = new Material(Shader.Find("Standard"));
		slimeRenderer.material.mainTexture = Resources.Load<Texture>("Textures/Marble");
		scene.slimer.notification = notificationText.gameObject;
		scene.slimer.notificationText = notificationText;
		scene.slimer.notificationIcon = UI<Image>(notificationText.gameObject, "Icon");
		// Slimer's Awake reads this panel's offsetMin, so its layout above must be final before
		// activation.
		scene.slimer.bottomPanels.Add(scene.bottomPanel);
		scene.slimer.displayLabel = "Marble";
		scene.slimer.canisterID = CreateElementCanister.DEFAULT_CANISTER;

		MustInit mustInit = scene.Root("MustInit").AddComponent<MustInit>();
		// MustInit is the last root, so these panels exist and are wired when it wakes.
		mustInit.mustAwake = new List<GameObject> { zoomView, gacha };
		return scene;
	}

	/// <summary>
	/// Each root's Awake runs as it is turned on here, so state set in an earlier root's Awake is
	/// there for the roots after it.
	/// </summary>
	public void Activate()
	{
		foreach (GameObject root in roots)
		{
			root.SetActive(true);
		}
	}
}
