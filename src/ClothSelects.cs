using UnityEngine;

public class ClothSelects : MonoBehaviour
{
    public ClothSelect EquipClothSelect;
}
