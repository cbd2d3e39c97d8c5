/*
 * A component that exposes the start-work button object as a public field.
 */
using UnityEngine;

public class WorkMissionBtn : MonoBehaviour
{
    public GameObject StartWorkBtn;
}
