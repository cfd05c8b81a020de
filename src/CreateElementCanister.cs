/*
 * Element data for a canister, tagged canister at construction and carrying a prefab and id.
 */
using UnityEngine;

[System.Serializable]
public class CreateElementCanister : CreateElement {

    // Canister
    [Header("Canister")]
    public GameObject prefab;
    public string id;

    public CreateElementCanister() {
        type = ElemType.canister;
    }

    public static string DEFAULT_CANISTER = "dc";
}
