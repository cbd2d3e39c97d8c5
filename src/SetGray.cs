/*
 * Greys out or restores a set of Image and RawImage components. The first call loads materials
 * from Resources, one for the Images and another for the RawImages, and assigns them. Every call
 * then sets each colour to (0,1,1) for the gray state or (1,1,1) otherwise, leaving the materials
 * to decide how that colour is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetGray : MonoBehaviour {
    [SerializeField]
    private Image[] uiImages = null;
    [SerializeField]
    private RawImage[] uiRawImages = null;

    private Material mMaterial;

    public void SetGrayBy(bool isTrue) {
        // Materials load only on the first call; afterwards mMaterial may hold the RawImage
        // material, which still counts as loaded.
        if(mMaterial == null) {
            mMaterial = Resources.Load("AlriZa_DefaultETC1-UI-RChannelAsGray") as Material;
            if(uiImages != null) {
                for(int i = 0; i < uiImages.Length; i++) {
                    uiImages[i].material = mMaterial;
                }
            }
            if(uiRawImages != null) {
                mMaterial = Resources.Load("AlriZa_UI-RChannelAsGray") as Material;
                for(int i = 0; i < uiRawImages.Length; i++) {
                    uiRawImages[i].material = mMaterial;
                }
            }
        }
        if(uiImages != null) {
            for(int i = 0; i < uiImages.Length; i++) {
                if(isTrue) {
                    // The gray state switches the red channel off and keeps green and blue at
                    // full.
                    uiImages[i].color = new Color(0, 1, 1);
                }else {
                    uiImages[i].color = new Color(1, 1, 1);
                }
            }
        }
        if(uiRawImages != null) {
            for(int i = 0; i < uiRawImages.Length; i++) {
                if(isTrue) {
                    uiRawImages[i].color = new Color(0, 1, 1);
                } else {
                    uiRawImages[i].color = new Color(1, 1, 1);
                }
            }
        }
    }
}
