/*
 * Holds one local-space delta vector, starting at zero.
 */
using UnityEngine;

class FingerData
{
    public Vector3 averageLocalDelta;

    public FingerData()
    {
        averageLocalDelta = Vector3.zero;
    }
}
