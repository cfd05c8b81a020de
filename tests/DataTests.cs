/*
 * Checks the save-data classes, A/B test setup, section timing, music fades and debug dialog one
 * at a time, mostly without a full scene. Data classes are built from live engine objects and
 * applied to fresh ones, so each test compares before and after values. ProductTester's private
 * InitTest is reached through reflection to check which setups it rejects.
 */
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static UnityEngine.LightType;

public class DataTests : GameTest
{
	[Fact]
	public void ProductABTests()
	{
		// Prefs are set first so these tests read fixed groups, which shows up in the summary as
		// Ads-1 and Coins-0.
		PlayerPrefs.SetInt("IncreasedAds01", 1);
		PlayerPrefs.SetInt("AndroidCoins", 0);
		new GameObject("Slimer").AddComponent<Slimer>();
		string summary = ProductTester.Instance.GetTestSummaryString();
		Assert.StartsWith("Ads-1,Coins-0,", summary);
		Assert.EndsWith(",Dummy-" + PlayerPrefs.GetInt("Dummy", 9), summary);
		// No test is given group 2.
		Assert.DoesNotContain("-2", summary);
	}

	[Fact]
	public void ProductTesterBadSetups()
	{
		PlayerPrefs.SetInt("IncreasedAds01", 2);
		ProductTester tester = new ProductTester(new[] { ProdTestType.SlimeStart, ProdTestType.Dummy });
		// The parameterless tester throws while IncreasedAds01 holds 2.
		Assert.Throws<ApplicationException>(() => new ProductTester());
		Assert.Equal(0, tester.Test(ProdTestType.IncreasedAds01));
		Assert.Matches("^SlStart-[01],Dummy-[01]$", tester.GetTestSummaryString());
		tester.ActivateAll();
		Assert.Equal(1, PlayerPrefs.GetInt("IncreasedAds01"));
		// ActivateAll writes 1 for IncreasedAds01, yet Test still gives 0 because this tester was
		// built without that test.
		Assert.Equal(0, tester.Test(ProdTestType.IncreasedAds01));

		MethodInfo init = typeof(ProductTester).GetMethod("InitTest", BindingFlags.NonPublic | BindingFlags.Instance);
		// DoNotWrapExceptions lets the ArgumentException from InitTest reach Assert.Throws
		// directly rather than inside a TargetInvocationException. The two trailing floats are
		// passed as 0.
		Func<int, string, float, string> bad = (type, name, p) => Assert.Throws<ArgumentException>(() =>
			init.Invoke(tester, BindingFlags.DoNotWrapExceptions, null, new object[] { (ProdTestType)type, name, p, 0f, 0f }, null)).Message;
		Assert.StartsWith("Duplicate test", bad((int)ProdTestType.Dummy, "New", 1));
		Assert.StartsWith("Duplicate short", bad(99, "Ads", 1));
		Assert.StartsWith("Negative", bad(99, "New", -1));
		// A rejected setup writes no pref for its test id.
		Assert.False(PlayerPrefs.HasKey("99"));
	}

	[Fact]
	public void RemoteFlag()
	{
		UnityABTestData flag = new UnityABTestData("NewShop", "Shop", true);
		Assert.Equal("Shop-0", flag.TestSummary);
		// Update returns the flag's value, true from the default, but IsLoaded stays false until a
		// remote value exists.
		Assert.True(flag.Update());
		Assert.Equal("Shop-1", flag.TestSummary);
		Assert.False(flag.IsLoaded);
		RemoteSettings.Set("NewShop", false);
		Assert.False(flag.Update());
		Assert.False(flag.Value);
		Assert.True(flag.IsLoaded);
	}

	[Fact]
	public void SectionTiming()
	{
		AppTimer timer = AppTimer.Instance;
		timer.ResetAll();
		timer.Start(TimerSection.Other);
		Thread.Sleep(100);
		// Starting a new section ends the running one, so Other covers about the first 100 ms.
		timer.Start(TimerSection.Pipes);
		Thread.Sleep(300);
		timer.StopAll();
		var data = timer.GetAnalyticsData();
		Assert.InRange((float)data["Other"], 0.09f, 0.35f);
		Assert.InRange((float)data["Pipes"], 0.29f, 5f);
		Thread.Sleep(50);
		// StopAll freezes the values, so the later sleep adds nothing.
		Assert.Equal(data["Pipes"], timer.GetAnalyticsData()["Pipes"]);
		timer.ResetAll();
		Assert.Equal(0f, timer.GetAnalyticsData()["Pipes"]);
	}

	[Fact]
	public void SlimeSaveData()
	{
		Renderer slime = new GameObject("Slime").AddComponent<Renderer>();
		Material asset = Resources.Load<Material>("Materials/SlimeGloss");
		slime.sharedMaterial = asset;
		Material mat = slime.material;
		mat.color = Color.white;
		mat.mainTexture = Resources.Load<Texture>("Textures/Marble");
		mat.SetFloat("_GlossMapScale", 0.7f);
		// The round trip keeps color, texture and gloss, with _GlossMapScale read back as
		// _Shininess. The shared asset keeps its own color because renderer.material gave a
		// separate copy.
		Material back = new MaterialData(mat).GetMaterial();
		Assert.Equal(Color.white, back.color);
		Assert.Equal("Marble", back.mainTexture.name);
		Assert.Equal(0.7f, back.GetFloat("_Shininess"));
		Assert.NotEqual(Color.white, asset.color);

		AudioSource sound = slime.gameObject.AddComponent<AudioSource>();
		sound.clip = Resources.Load<AudioClip>("Audio/Squish");
		Light light = slime.gameObject.AddComponent<Light>();
		light.intensity = 3;
		GameObject loaded = new GameObject("Loaded");
		new AudioSourceData(sound).Apply(loaded.AddComponent<AudioSource>());
		new LightData(light).Apply(loaded.AddComponent<Light>());
		Assert.Equal("Squish", loaded.GetComponent<AudioSource>().clip.name);
		Assert.Equal(3f, loaded.GetComponent<Light>().intensity);

		DecoElement deco = new DecoElement(new DecoElementData { childObject = "Star", childMaterials = new[] { new MaterialData(mat), null } });
		Assert.Equal("Star", deco.childObject.name);
		Assert.Equal(Color.white, deco.childMaterials[0].color);
		// A null material entry stays null, and childScale defaults to 1.
		Assert.Null(deco.childMaterials[1]);
		Assert.Equal(1f, deco.childScale);
	}

	static Light Converted(LightType from, LightType to, float z, float intensity, Quaternion? rotation = null)
	{
		Light l = new GameObject("Light").AddComponent<Light>();
		l.type = from;
		l.intensity = intensity;
		l.transform.localPosition = new Vector3(0, 0, z);
		l.transform.localRotation = rotation ?? Quaternion.identity;
		// The data is captured before the type changes, so Apply sees a light whose type differs
		// from the saved one.
		LightData data = new LightData(l);
		l.type = to;
		data.Apply(l);
		return l;
	}

	[Fact]
	public void LightDataConversions()
	{
		Light dir = Converted(Point, Directional, 8, 2);
		Assert.Equal(1f, dir.intensity);
		// A point light 8 units out with intensity 2 becomes a directional light with intensity 1
		// and rotation (10, -8, 0). A rotation already set, as on the next light, is kept.
		Assert.True(dir.transform.localRotation == Quaternion.Euler(10, -8, 0));
		dir = Converted(Point, Directional, 8, 10, Quaternion.Euler(30, 0, 0));
		Assert.Equal(1.7f, dir.intensity);
		Assert.True(dir.transform.localRotation == Quaternion.Euler(30, 0, 0));
		Assert.Equal(0.5f, Converted(Point, Directional, 80, 2).intensity);
		Assert.Equal(2f, Converted(Directional, Point, 8, 1).intensity);
		Assert.Equal(0.5f, Converted(Directional, Point, 1, 1).intensity);
		Assert.Equal(3f, Converted(Spot, Point, 8, 3).intensity);
		// Spot to Point is not converted: the intensity stays 3 and an error is logged.
		Assert.Contains("Error: Unsupported light types: (lightType=Spot, l.type=Point", Log);
	}

	[Fact]
	public void MaterialUserTexture()
	{
		byte[] png = { 137, 80, 78, 71 };
		Texture2D user = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = "__user" };
		user.LoadImage(png);
		Material mat = new Material(Shader.Find("Standard")) { name = "SlimeGloss" };
		mat.mainTexture = user;
		MaterialData data = new MaterialData(mat);
		// A texture named "__user" is saved as PNG bytes, and GetMaterial rebuilds a new texture
		// object from them.
		Assert.Equal(png, data.userTexturePng);
		Texture2D back = (Texture2D)data.GetMaterial().mainTexture;
		Assert.NotSame(user, back);
		Assert.Equal("__user", back.name);
		Assert.Equal(png, back.EncodeToPNG());

		data.name = "Gone";
		// A name with no material under Materials/ gives null and a warning.
		Assert.Null(data.GetMaterial());
		Assert.Contains("Warning: Unable to load material: Materials/Gone", Log);
	}

	[Fact]
	public void SoftBodyPointData()
	{
		VectorData point = new VectorData(true);
		point.AddConstraint(4, 0.5f, 0.9f);
		point.AddConstraint(7, 1.5f, 0.2f);
		Assert.True(point.isPermanentlyFixed);
		Constraint c = point.constraints[1];
		Assert.Equal((2, 7, 1.5f, 0.2f), (point.constraints.Count, c.index, c.restDistance, c.strength));
	}

	[Fact]
	public void DebugFileDialog()
	{
		// global:: is needed because this test method has the same name as the class it calls.
		Assert.Equal(string.Empty, global::DebugFileDialog.OpenDialog(global::DebugFileDialog.OpenDialogType.Song));
	}

	[Fact]
	public void Music()
	{
		MusicManager music = Scene().music;
		AudioSource theme = music.tracks[0].audioSource;
		music.FadeTo("theme", 0.5f, 1);
		Frames(0.3f);
		// With a 0.5 s delay and a 1 s fade, no track is set at 0.3 s. At 0.9 s the theme plays at
		// part volume, and by 1.9 s it is at full volume.
		Assert.Equal("", music.TrackId);
		Frames(0.6f);
		Assert.Equal("theme", music.TrackId);
		Assert.True(theme.isPlaying);
		Assert.InRange(theme.volume, 0.05f, 0.95f);
		Frames(1);
		Assert.Equal(1f, theme.volume);

		music.FadeTo(string.Empty, 0, 0.5f);
		Frames(0.7f);
		Assert.Equal(0f, theme.volume);
		// Fading to the empty id stops the source as well as silencing it.
		Assert.False(theme.isPlaying);
		Assert.Equal("", music.TrackId);

		// A zero-length fade sets the volume within one short Frames call.
		music.FadeTo("theme", 0, 0);
		Frames(0.1f);
		Assert.Equal(1f, theme.volume);
		music.FadeTo(string.Empty, 0, 0);
		Frames(0.1f);
		Assert.Equal(0f, theme.volume);
	}
}
