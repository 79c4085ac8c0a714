/*
 * Holds a Road reference, RoadMain, assignable in the inspector.
 */
using UnityEngine;

public class RoadAttribute : MonoBehaviour
{
    public Road RoadMain;
}
