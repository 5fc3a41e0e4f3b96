/*
 * Holds only a public, initially empty list of Vector3 points.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLine : MonoBehaviour
{
    public List<Vector3> pointList = new List<Vector3>();
    void Start() { }
    void Update() { }
}
