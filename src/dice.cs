/*
 * While isOpenState is set, the object's scale pulses each frame; otherwise it holds at maxScale.
 */
using UnityEngine;

public class dice : MonoBehaviour {

    public bool isOpenState;


    float angle;
    public float maxScale = 1;
 
  

    void Update()
    {

        if (isOpenState)
        {
            angle += 5;
            if (angle > 180)
            {
                // Angle steps 5 degrees a frame. Past 180 it wraps, for example 185 becomes 5, and
                // maxScale stays 3 from then on.
                angle %= 180;
                maxScale = 3;
            }
            //角度变换方式
            float scale = Mathf.Sin(angle * Mathf.Deg2Rad)* 0.4f;    //放大
            // The sine runs 0 to 0.4 over 0 to 180 degrees, so the factor swings from 0.8 to 1.2
            // times maxScale and back, for example 1.2 at 90 degrees.
            transform.localScale = new Vector3((scale+0.8f)*maxScale,(scale + 0.8f) * maxScale, (scale + 0.8f) * maxScale);
        }
        else
        {
            angle = 0;
            transform.localScale = new Vector3(maxScale, maxScale, maxScale);
        }

    }
}
