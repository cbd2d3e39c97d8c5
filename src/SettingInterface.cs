using UnityEngine;

/// <summary>A tab of the settings screen.</summary>
public interface SettingInterface
{
    Sprite GetSprite();
    void SetSprite(Sprite theSprite);
    void SelectTxt();
    void DisSelectTxt();
}
