/*
 * Wraps one boolean remote setting: Update reads it, falling back to def, and Value and
 * TestSummary report the last value read.
 */
using UnityEngine;

class UnityABTestData {
  string key;
  bool value;
  string desc;
  bool def;

  public UnityABTestData(string key, string desc, bool def) {
    this.key = key;
    this.desc = desc;
    this.def = def;
  }

  public bool Update() {
    value = RemoteSettings.GetBool(key, def);
    return value;
  }

  public string TestSummary {
    get { return desc + "-" + (value ? "1" : "0"); }
  }

  public bool Value {
    get { return value; }
  }
  public bool IsLoaded {
    get { return RemoteSettings.HasKey (key); }
  }
}
