/*
 * Tests the UI layout components in isolation. Each test builds bare GameObjects through small
 * helpers and sets the statics those components read: safe area, economics mode, InfoPanel.height
 * and ResizeBySafeAreaTop.DEBUG. It then steps the engine or calls a component directly and
 * compares the resulting offsets or sizes. Statics changed here are reset by the GameTest
 * constructor before the next test.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LayoutTests : GameTest
{
	/// <summary>
	/// Anchors stretch across the full width and from minY to maxY vertically, so with minY equal
	/// to maxY the height comes only from h.
	/// </summary>
	static RectTransform Panel(string name, float minY, float maxY, float h, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		RectTransform rt = go.AddComponent<RectTransform>();
		rt.anchorMin = new Vector2(0, minY);
		rt.anchorMax = new Vector2(1, maxY);
		rt.sizeDelta = new Vector2(0, h);
		return rt;
	}

	/// <summary>
	/// Builds a 200-high panel anchored from minY up to the top and gives it the component with
	/// infoVisibleMode set to mode.
	/// </summary>
	static LowerByTransformHeight Lowered(float minY, Economics.Mode mode)
	{
		LowerByTransformHeight l = Panel("P", minY, 1, 200).gameObject.AddComponent<LowerByTransformHeight>();
		l.infoVisibleMode = mode;
		return l;
	}

	/// <summary>
	/// Packs the bottom and top offsets into one "min max" string, so one assertion checks both
	/// edges.
	/// </summary>
	static string Y(Component c)
	{
		RectTransform rt = (RectTransform)c.transform;
		return rt.offsetMin.y + " " + rt.offsetMax.y;
	}

	/// <summary>
	/// One step with a 1870-high safe area, Coins mode, an Info panel and a lowered panel expecting
	/// Coins gives offsets -250 and -50. The 120-high row sizes its children 120 by 120.
	/// </summary>
	[Fact]
	public void LayoutHelpers()
	{
		Screen.safeArea = new Rect(0, 0, 1080, 1870);
		Economics.EconomicsMode = Economics.Mode.Coins;
		Panel("Info", 1, 1, 100).gameObject.AddComponent<InfoPanel>();
		LowerByTransformHeight top = Lowered(1, Economics.Mode.Coins);
		RectTransform row = Panel("Row", 0, 0, 120);
		ResizeChildrenByHeight resize = row.gameObject.AddComponent<ResizeChildrenByHeight>();
		RectTransform a = Panel("A", 0, 0, 0, row), b = Panel("B", 0, 0, 0, row);
		GameObject source = new GameObject("Source");
		CopyPosition copy = new GameObject("Copy").AddComponent<CopyPosition>();
		copy.source = source.transform;
		copy.copyY = false;
		EngineHost.Step(0.1f);
		Assert.Equal("-250 -50", Y(top));
		Assert.Equal(new Vector2(120, 120), b.sizeDelta);

		// Lowered from the kept offsets each time, never twice.
		top.gameObject.SetActive(false);
		top.gameObject.SetActive(true);
		Assert.Equal("-250 -50", Y(top));
		// With maxSize 100, the 150-high row's children stop at 100 by 100 instead of following
		// the row height.
		resize.maxSize = 100;
		row.sizeDelta = new Vector2(0, 150);
		// copyY is false, so the copy takes x and z from (1, 2, 3) but keeps y at 0.
		source.transform.position = new Vector3(1, 2, 3);
		EngineHost.Step(0.1f);
		Assert.Equal(new Vector2(100, 100), a.sizeDelta);
		Assert.Equal(new Vector3(1, 0, 3), copy.transform.position);
	}

	/// <summary>
	/// The game runs in Coins while each panel names Energy, with info height 100 and DEBUG on. A
	/// top-anchored panel gets -180/20, and StickToTopIfNoInfo holds its top offset at 100.
	/// </summary>
	[Fact]
	public void LowerByInfoAndSafeArea()
	{
		InfoPanel.height = 100;
		ResizeBySafeAreaTop.DEBUG = true;
		Economics.EconomicsMode = Economics.Mode.Coins;
		LowerByTransformHeight top = Lowered(1, Economics.Mode.Energy);
		LowerByTransformHeight stick = Lowered(1, Economics.Mode.Energy);
		stick.StickToTopIfNoInfo = true;
		LowerByTransformHeight stretched = Lowered(0, Economics.Mode.Energy);
		LowerByTransformHeight keep = Lowered(1, Economics.Mode.Energy);
		keep.DontChangeIfInfo = true;
		EngineHost.Step(0.1f);
		Assert.Equal("-180 20", Y(top));
		Assert.Equal("-180 100", Y(stick));

		// Fix is called directly instead of stepping the engine, and gives -100/-80 for the panel
		// anchored from 0 and -100/100 for the one with DontChangeIfInfo.
		Economics.EconomicsMode = Economics.Mode.Energy;
		stretched.Fix();
		keep.Fix();
		Assert.Equal("-100 -80", Y(stretched));
		Assert.Equal("-100 100", Y(keep));
	}

	/// <summary>
	/// After one step, the gacha panel and the album zoom are their types' Instances and are both
	/// inactive.
	/// </summary>
	[Fact]
	public void StartUpActivation()
	{
		MainScene scene = MainScene.Build();
		scene.Activate();
		GameObject canvas = GameObject.Find("Canvas");
		GameObject late = MainScene.Child(canvas, "Late");
		// Answered from the Canvas index until Start.
		Assert.Null(GameUtils.FindDeepChild(canvas, "Late"));
		EngineHost.Step(0.1f);
		Assert.Same(late, GameUtils.FindDeepChild(canvas, "Late"));
		GameObject gacha = GameUtils.FindDeepChild(canvas, "GachaInfoPanel");
		Assert.Same(gacha.GetComponent<GachaInfoPanel>(), GachaInfoPanel.Instance);
		Assert.Same(scene.zoom, AlbumCardZoom.Instance);
		Assert.False(gacha.activeSelf);
		Assert.False(scene.zoom.gameObject.activeSelf);
	}

	/// <summary>
	/// The leaf sits under an inactive root and is itself inactive. Activating the host still makes
	/// its MusicManager the Instance, and afterwards root and leaf are inactive again while mid
	/// stays active.
	/// </summary>
	[Fact]
	public void MustInitRestoresActiveFlags()
	{
		GameObject root = new GameObject("Root");
		root.SetActive(false);
		GameObject mid = MainScene.Child(root, "Mid");
		GameObject leaf = MainScene.Child(mid, "Leaf");
		leaf.SetActive(false);
		MusicManager music = leaf.AddComponent<MusicManager>();
		GameObject host = new GameObject("MustInit");
		host.SetActive(false);
		host.AddComponent<MustInit>().mustAwake = new List<GameObject> { leaf };
		host.SetActive(true);
		Assert.Same(music, MusicManager.Instance);
		Assert.False(root.activeSelf);
		Assert.True(mid.activeSelf);
		Assert.False(leaf.activeSelf);
	}
}
