using UnityEngine;

public class WorkPanel : MonoBehaviour
{
    public static WorkPanel Instance;
    public Transform GuideRturnTrans;
    public WorkMissions WorkMissionsScript;
}
