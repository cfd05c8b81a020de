/*
 * Tests quest data and quest UI: loading and verifying levels through the built main scene, the
 * timing of the tip snapshot animation, the width set by the horizontal list, the error counts of
 * ChallengeData.Verify, and the failure path of the private LoadData. Most tests start from
 * Scene(), which records a first run 48 hours back on 3.6.0, then builds and activates the main
 * scene. The captured console output is read through Log, so logged messages can be checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuestTests : GameTest
{
	/// <summary>
	/// The three levels load in order, verification logs no errors, and Glitter and Stars unlock at
	/// quest levels 1 and 2. A uuid copied from level 0 into level 1 and an empty one in level 2
	/// make VerifyUUIDs keep level 0's uuid and give the others new distinct ids of 22 letters,
	/// digits, underscores or hyphens.
	/// </summary>
	[Fact]
	public void QuestLevelsLoadVerifyRewardsUuids()
	{
		MainScene scene = Scene();
		List<ChallengeData> levels = scene.questData.levels;
		Assert.Equal(new[] { "First Slime", "Pink Glitter", "Starry Butter" }, levels.Select(l => l.levelName));
		Assert.Contains("Levels verification ended with 0 errors.", Log);
		Assert.Equal(1, scene.createData.allProtos["Glitter"].questLevelUnlocking);
		Assert.Equal(2, scene.createData.allDecos["Stars"].questLevelUnlocking);
		string first = levels[0].uuid;
		levels[1].uuid = first;
		levels[2].uuid = "";
		scene.questData.VerifyUUIDs();
		Assert.Equal(first, levels[0].uuid);
		Assert.Equal(3, levels.Select(l => l.uuid).Distinct().Count());
		Assert.All(levels, l => Assert.Matches("^[A-Za-z0-9_-]{22}$", l.uuid));
	}

	[Fact]
	public void QuestTipSnapshot()
	{
		Scene();
		GameObject panel = MainScene.UI<RectTransform>(GameObject.Find("Canvas"), "QuestTipButtonPanel").gameObject;
		panel.transform.localPosition = new Vector3(100, -200, 0);
		RectTransform button = MainScene.UI<RectTransform>(panel, "TipButtonSlime");
		button.localPosition = new Vector3(10, 0, 0);
		button.localScale = new Vector3(0.5f, 0.5f, 1);
		GameObject go = new GameObject("QuestTip");
		go.SetActive(false);
		MainScene.UI<Image>(go, "WhiteBack");
		Image front = MainScene.UI<Image>(go, "WhiteFront");
		RectTransform slime = MainScene.UI<RectTransform>(go, "TipSnapshotSlime");
		CanvasGroup cg = go.AddComponent<CanvasGroup>();
		QuestTipSnapshot tip = go.AddComponent<QuestTipSnapshot>();
		go.SetActive(true);
		GameObject preview = QuestManager.Instance.levelPreview;
		void Steps(int n) { for (int i = 0; i < n; i++) EngineHost.Step(0.1f); }

		// Each step is 0.1 s. Alpha is still 0 at 0.2 s, the delay passed to Show, and reaches 1/3
		// at 0.3 s. By 0.5 s the level preview has given way to the slime. WhiteFront is half
		// faded at 0.8 s and gone at 1.2 s, with the slime at the origin.
		tip.Show(0.2f);
		Steps(2);
		Assert.Equal(0, cg.alpha);
		Steps(1);
		Assert.Equal(1 / 3f, cg.alpha, 3);
		Assert.False(slime.gameObject.activeSelf);
		Assert.True(preview.activeSelf);
		Steps(2);
		Assert.False(preview.activeSelf);
		Assert.True(slime.gameObject.activeSelf);
		Steps(3);
		Assert.Equal(0.5f, front.color.a, 3);
		Steps(4);
		Assert.Equal(0, front.color.a);
		Assert.Equal(Vector2.zero, slime.anchoredPosition);
		// By 2.0 s the tip has deactivated and left the button under its panel.
		Steps(8);
		Assert.False(go.activeSelf);
		Assert.Same(panel.transform, button.parent);
		// 110 is the panel's x of 100 plus the button's x of 10, and the slime takes the button's
		// 0.5 scale.
		Assert.Equal(new Vector2(110, -200), slime.anchoredPosition);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), slime.localScale);
	}

	/// <summary>
	/// The list starts at x -80 and sits at 0 after activation. The scroll width then depends on
	/// which items are active: three items give 470, all four give 610, and the first two alone
	/// give 290.
	/// </summary>
	[Fact]
	public void QuestListWidth()
	{
		GameObject go = new GameObject("Scroll");
		go.SetActive(false);
		RectTransform scroll = go.AddComponent<RectTransform>();
		RectTransform list = MainScene.UI<RectTransform>(go, "List");
		list.anchoredPosition = new Vector2(-80, 5);
		list.gameObject.AddComponent<HorizontalLayoutGroup>().spacing = 10;
		List<GameObject> items = new List<GameObject>();
		foreach (float w in new[] { 100f, 150f, 200f, 300f })
		{
			RectTransform item = MainScene.UI<RectTransform>(list.gameObject, "Item");
			item.sizeDelta = new Vector2(w, 50);
			items.Add(item.gameObject);
		}
		items[3].SetActive(false);
		QuestHorizontalList hl = go.AddComponent<QuestHorizontalList>();
		hl.spaceForTwo = 40;
		go.SetActive(true);
		Assert.Equal(new Vector2(0, 5), list.anchoredPosition);
		hl.FixList();
		Assert.Equal(470, scroll.sizeDelta.x);
		items[3].SetActive(true);
		hl.FixList();
		Assert.Equal(610, scroll.sizeDelta.x);
		items[2].SetActive(false);
		items[3].SetActive(false);
		hl.FixList();
		Assert.Equal(290, scroll.sizeDelta.x);
	}

	/// <summary>
	/// A deco marked childSingleColor that is given colour options yields one error and logs why.
	/// The level full of unknown and mismatched names yields 12 errors.
	/// </summary>
	[Fact]
	public void VerifyCountsErrors()
	{
		Scene();
		CreateData.Instance.allDecos["Stars"].childSingleColor = true;
		// Only Deco2's answer among Deco1's options counts.
		ChallengeData level = new ChallengeData {
			decoOptions = { "Stars" }, decoAnswer = "Stars", decoColorOptions = { "Gold" }, decoColorAnswer = "Gold",
			decoOptions2 = { "Stars" }, decoAnswer2 = "Stars", decoColorOptions2 = { "Gold" }, decoColorAnswer2 = "Gold" };
		Assert.Equal(1, level.Verify());
		Assert.Contains("Deco Stars cannot have deco colors", Log);
		level = new ChallengeData {
			protoOptions = { "Clear", "Slush" }, protoAnswer = "Butter",
			protoColorOptions = { "Red" }, protoColorAnswer = "Pink",
			decoOptions = { "Beads", "Slush" }, decoAnswer = "Stars",
			decoColorOptions = { "Gold", "Red" }, decoColorAnswer = "Silver",
			decoOptions2 = { "Shells" }, decoAnswer2 = "Stars",
			decoColorOptions2 = { "Red" }, decoColorAnswer2 = "Gold" };
		Assert.Equal(12, level.Verify());
		// Answers with no option lists give no errors.
		Assert.Equal(0, new ChallengeData { protoAnswer = "Slush", decoAnswer = "Slush" }.Verify());
		// A misspelt deco answer that is also among its options counts as an invalid deco.
		Assert.Equal(2, new ChallengeData { decoOptions = { "Strs" }, decoAnswer = "Strs", decoOptions2 = { "Shels" }, decoAnswer2 = "Shels" }.Verify());
	}

	/// <summary>
	/// LoadData is private, so it is invoked through reflection with JSON whose version cannot be
	/// read. The previously loaded list must remain as the same instance, and the read error must
	/// appear in the log.
	/// </summary>
	[Fact]
	public void LoadDataKeepsLevelsOnBadVersion()
	{
		QuestData data = Scene().questData;
		List<ChallengeData> levels = data.levels;
		typeof(QuestData).GetMethod("LoadData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(data, new object[] { "{\"version\": \"x\"}" });
		Assert.Same(levels, data.levels);
		Assert.Contains("Error: Cannot Read Quest Levels Data", Log);
	}
}
