using UnityEngine;

public class ClothSelects : MonoBehaviour
{
    public ClothSelect EquipClothSelect;
    /// <summary>The suit tapped last; its selection frame shines.</summary>
    public ClothSelect SelClothSelect;
}
