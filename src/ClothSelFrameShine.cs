/*
 * Pulses SelefImg's scale between 1 and 1.05 every frame while StartScale has enabled it, until
 * StopScale is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClothSelFrameShine : MonoBehaviour {

    public Image SelefImg;

    float f_timer;
	byte by_step;

	 bool b_isScale=false;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        ScaleImg();
	}
    /// <summary>
    /// 设置闪烁
    /// </summary>
	public void StartScale()
	{
		b_isScale=true;
	}
	void ScaleImg()
    {
		if(b_isScale)
        {
            f_timer += Time.deltaTime;
			if(by_step==0)
			SelefImg.transform.localScale=new Vector2(Mathf.Lerp(1,1.05f,f_timer),Mathf.Lerp(1,1.05f,f_timer));
			else
			SelefImg.transform.localScale=new Vector2(Mathf.Lerp(1.05f,1f,f_timer),Mathf.Lerp(1.05f,1f,f_timer));
            // Mathf.Lerp clamps its factor at 1, and resetting the timer at 1 flips direction, so
            // the scale grows over one second and shrinks over the next.
            if (f_timer>=1)
            {
				if(by_step==0)
				by_step=1;
				else
				by_step=0;
                f_timer = 0;
            }
		}
	}

	public void StopScale()
	{
		b_isScale=false;
	}
}
