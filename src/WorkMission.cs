/*
 * A component that exposes its mission's WorkMissionBtn script as a public field.
 */
using UnityEngine;

public class WorkMission : MonoBehaviour
{
    public WorkMissionBtn _WMBScript;
}
