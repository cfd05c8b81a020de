/*
 * Per-point state: fixed, flipped, bubble and torn flags, velocity, child bubble indices and
 * constraints. The constructor sets only the permanent-fixed flag and an empty constraint list,
 * leaving childBubbles null.
 */
using System.Collections.Generic;
using UnityEngine;

public class VectorData
{
    public bool isPermanentlyFixed;
    public bool isCurrentlyFixed;
    public bool isLastFixed;
    public bool isFlipped;
    public bool isBubble;
    public List<int> childBubbles;
    public bool isTorn;
    public Vector3 velocity;
    public List<Constraint> constraints;

    public VectorData(bool isFixed)
    {
        isPermanentlyFixed = isFixed;
        constraints = new List<Constraint>();
    }

    /// <summary>
    /// Appends a Constraint built from index i, rest distance and strength; duplicates are not
    /// checked.
    /// </summary>
    public void AddConstraint(int i, float restDistance, float strength)
    {
        constraints.Add(new Constraint(i, restDistance, strength));
    }
}
