/*
 * A component that keeps its work missions in a list, empty until it is filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorkMissions : MonoBehaviour
{
    public List<WorkMission> List_WMS = new List<WorkMission>();
}
