/*
 * A creation element whose constructor sets its Type to proto.
 */
using UnityEngine;

[System.Serializable]
public class CreateElementProto : CreateElement {

    public CreateElementProto() {
        type = ElemType.proto;
    }
}
