using UnityEngine;
using UnityEngine.UI;

/// <summary>A panel's parts by index, as the scene lists them.</summary>
public class GetElement : MonoBehaviour
{
    public GameObject[] elements;

    public GameObject getGameObject(int index)
    {
        return elements[index];
    }

    public Button getButton(int index)
    {
        return elements[index].GetComponent<Button>();
    }
}
