using UnityEngine;

public class fitToScreen : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr == null) return;  //if no sprite return/stop script

        transform.localScale = new Vector3(1, 1, 1); //set to 1 so scale will be correct

        float width = sr.sprite.bounds.size.x; //normal size scaleX
        float height = sr.sprite.bounds.size.y; //normal size scaleY

        float worldScreenHeight = Camera.main.orthographicSize * 2.0f; //full height

        // Example: orthographicSize 5 gives height 10; at 1920x1080, width is 10 / 1080 * 1920 ≈
        // 17.8 world units.
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width; //full width

        //resize
        Vector3 xWidth = transform.localScale;
        // Each axis is scaled on its own, so the sprite is stretched to fill the screen rather
        // than keeping its aspect ratio.
        xWidth.x = worldScreenWidth / width;
        transform.localScale = xWidth;

        Vector3 yHeight = transform.localScale;
        yHeight.y = worldScreenHeight / height;
        transform.localScale = yHeight;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
