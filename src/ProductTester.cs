using UnityEngine;
using System;
using System.Collections.Generic;
public enum ProdTestType {
  IncreasedAds01,
  AndroidCoins,
  SocialPanel,
  ShareCanisterText,
  SlimeStart,
  OnboardCreate,
  ShowYucky,
  Dummy
}

public class ProductTester {
  public static ProductTester Instance;

  // Map between test type enum and the "current test value"
  Dictionary<ProdTestType, int> test;

  // Short names for each test type (for debugging only)
  Dictionary<ProdTestType, string> shortNames;
  Dictionary<string, ProdTestType> revShortNames;

  // What tests are in effect?  If null, all tests are.
  public ProdTestType[] ActiveTests;

  public ProductTester(ProdTestType[] activeTests = null) {
    // Only one instance is allowed, because the constructor sets the static Instance.
    if (Instance != null) { throw new ApplicationException ("Multiple ProductTester instances"); }

    Instance = this;
    ActiveTests = activeTests;

    test = new Dictionary<ProdTestType, int>();
    shortNames = new Dictionary<ProdTestType, string>();
    revShortNames = new Dictionary<string, ProdTestType>();
    InitTest (ProdTestType.IncreasedAds01, "Ads", 98f, 2f);
    InitTest (ProdTestType.AndroidCoins, "Coins", 2f, 98f);
    InitTest (ProdTestType.SocialPanel, "Social", 95f, 5f);
    InitTest (ProdTestType.ShareCanisterText, "Sharetxt", 95f, 5f);
    InitTest (ProdTestType.SlimeStart, "SlStart", 50f, 50f);
    InitTest (ProdTestType.OnboardCreate, "Create", 80f, 20f);
    InitTest (ProdTestType.ShowYucky, "Yucky", 50f, 50f);
    InitTest (ProdTestType.Dummy, "Dummy", 50f, 50f);
    // Every enum member must have an InitTest call above, so adding a member without one makes
    // construction throw.
    foreach (ProdTestType type in (ProdTestType[]) System.Enum.GetValues(typeof (ProdTestType))) {
      if (!test.ContainsKey(type)) {
        throw new ArgumentException ("Missing Initialization for test: " + type.ToString());
      }
    }
  }

  string GetKeyName (ProdTestType type) {
    return type.ToString();
  }

  /// <summary>
  /// Each test has up to three variants. Weights must be non-negative, and both the test and its
  /// short name must be unique, or this throws before anything is recorded.
  /// </summary>
  void InitTest (ProdTestType type, string shortTestName, float prob0, float prob1=0.0f,float prob2=0.0f) {
    if (test.ContainsKey(type)) {
      throw new ArgumentException ("Duplicate test initialization: " + type);
    }
    if (revShortNames.ContainsKey (shortTestName)) {
      throw new ArgumentException ("Duplicate short test name: " + shortTestName);
    }
    float[] probs = new float[] {prob0, prob1, prob2};

    float totalProb = 0.0f;
    foreach (float prob in probs) {
      if (prob < 0.0f) {
	throw new ArgumentException ("Negative probabilities found in test: " + type.ToString());
      }
      totalProb += prob;
    }
    string key = GetKeyName(type);
    // The variant is drawn only once per key and then kept in PlayerPrefs, so a player stays in
    // the same variant on every later run.
    if (!PlayerPrefs.HasKey(key)) {
      // Randomly initialize
      float randValue = UnityEngine.Random.Range (0.0f, totalProb);

      int index;
      float? testValue = null;
      // Walks the weights as cumulative bands: with 98 and 2, a draw of 50 lands on variant 0, and
      // 99 gives 99-98=1, which lands on variant 1. The "<=" makes a draw exactly on a boundary go
      // to the lower variant.
      for (index = 0; index < probs.Length; index++) {
	float prob = probs[index];
	if (prob >= 0 && randValue <= prob) {
	  testValue = index;
	  break;
	} else {
	  randValue -= prob;
	}
      }
      if (testValue == null) {
	throw new ArgumentException ("I have a bug");
      }
      PlayerPrefs.SetInt(key, (int) testValue);
    }
    int val = PlayerPrefs.GetInt(key);
    // Advance forward to the first value of non-zero value
    while (probs[val] == 0) {
      val = (val + 1) % probs.Length;
    }
    revShortNames[shortTestName] = type;
    shortNames[type] = shortTestName;
    test[type] = val;
    UnityEngine.Debug.Log ("Test value for " + type + ": " + val);
  }

  public int Test (ProdTestType type) {
    return test[type];
  }

  public string GetTestSummaryString() {
    List<string> summary = new List<string>();
    // Only the active tests are listed when ActiveTests is set. Every listed type must have been
    // initialized, or the lookup throws.
    ProdTestType[] types = ActiveTests ?? (ProdTestType[]) Enum.GetValues(typeof(ProdTestType));
    foreach (ProdTestType testType in types) {
      summary.Add (shortNames[testType] + "-" + test[testType]);
    }
    return String.Join (",", summary.ToArray());
  }

  // Activate all tests.
  // Must be called *immediately* after constructor + tracking is setup,
  // else others may see the default test value (from the
  // constructor) instead of the modified value when the persisted
  // value is updated here!
  // (Very important to hold up to this requirement.)
  public void ActivateAll() {
    // This writes 1 only to PlayerPrefs. The values already read into the test dictionary stay the
    // same until the next construction.
    foreach (ProdTestType type in Enum.GetValues(typeof(ProdTestType))) {
      PlayerPrefs.SetInt(GetKeyName(type), 1);
    }
  }
}
