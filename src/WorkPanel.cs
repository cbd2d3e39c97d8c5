using UnityEngine;

/// <summary>The work panel: its missions and its return button, which the guide points at.</summary>
public class WorkPanel : MonoBehaviour
{
    public static WorkPanel Instance;
    public Transform GuideRturnTrans;
    public WorkMissions WorkMissionsScript;

    void Awake()
    {
        Instance = this;
    }
}
