/*
 * Animates one board piece through three Update modes, checked in order. With isIn set, it flies
 * to winPos, shrinks, and is destroyed on arrival. With isReset set, it walks backwards tile by
 * tile along the grid track to startIndex, then slides to the position recorded in Start.
 * Otherwise, while it is selectable and a move of count steps stays within endHome, it pulses,
 * lifts to z -0.2 and switches to its box collider; in every other case it rests at full scale.
 * Start snapshots the flags that reset() later restores.
 */
using UnityEngine;
using System.Collections;

public class puck : MonoBehaviour {

	public bool isOpen;
	public bool isAnimated;
	public bool isOpenState;
	public bool multidicenocheck;
	public int previousCount;
	public int startIndex;
	public int endIndex;
	public int endHome;
	public int nextcount;
	public int remainingNo;
	public bool isHome;
	public bool player_start;
	public bool roundcomplete;
    BoxCollider2D boxCollider;
    public CircleCollider2D circleCollider;
    public string tag;
    public bool checkOverlap;
    /// <summary>
    /// Position at Start; the reset animation ends here.
    /// </summary>
    Vector3 previousPos;
    public bool isReset;
    public bool isAlive = true;
    public MyPlayer player;
    /// <summary>
    /// Values captured in Start so reset() can restore the starting flags.
    /// </summary>
    bool initialIsHome;
    bool initialPlayerStart;
    bool initialRoundcomplete;
    /// <summary>
    /// Base scale; the pulse runs from 0.8 to 1.2 times this value.
    /// </summary>
    public float maxScale = 1;
    public bool isIn;
    public Vector3 winPos;
    public int count;
	void Start () {
        boxCollider = GetComponent<BoxCollider2D>();
        circleCollider = GetComponent<CircleCollider2D>();
        // Only pieces with a BoxCollider2D swap colliders, and a CircleCollider2D is then expected
        // as well.
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
            circleCollider.enabled = true;
        }
        previousCount = startIndex;
        nextcount = previousCount;
        previousPos = transform.position;
        initialIsHome = isHome;
        initialPlayerStart = player_start;
        initialRoundcomplete = roundcomplete;

	}
    /// <summary>
    /// Allows tile stepping during the reset walk; it is cleared once nextcount reaches startIndex
    /// so that only the final slide runs.
    /// </summary>
    bool movetrue = true;

    /// <summary>
    /// Restores the logical state but not the position, and lowers the owning player's
    /// openPuckCount by one on each call.
    /// </summary>
    public void reset()
    {
        if (boxCollider != null)
        {
            boxCollider.enabled = false;
            circleCollider.enabled = true;         
        }
        player.openPuckCount--;
        previousCount = startIndex;
        remainingNo = 0;
        isHome = initialIsHome;
        player_start = initialPlayerStart;
        roundcomplete = initialRoundcomplete;
        movetrue = true;
    }

    /// <summary>
    /// After 0.02 seconds, steps nextcount back one tile, wrapping from -1 to 51, and re-enables
    /// stepping.
    /// </summary>
    IEnumerator NextMove()
    {
        yield return new WaitForSeconds(0.02f);
        nextcount--;
        if (nextcount < 0)
        {
            nextcount = 51;
        }
        movetrue = true;
    }
    float angle;
    void Update()
    {


        if (isIn)
        {
            // Moves 30 units per second and scales toward 0.5 at 10 per second; MoveTowards lands
            // exactly on winPos, so the equality check can succeed.
            transform.position = Vector3.MoveTowards(transform.position,winPos,Time.deltaTime*30);
            transform.localScale = Vector3.MoveTowards(transform.localScale,Vector3.one*0.5f,Time.deltaTime*10);
            if (transform.position == winPos)
        {
            Destroy(gameObject);
        }
        }
        else
        if (isReset)
        {
            // Reaching the start tile switches from stepping along the track to sliding back to
            // the resting position.
            if (nextcount == startIndex)
            {
                transform.position = Vector3.MoveTowards(transform.position, previousPos, Time.deltaTime * 30);
                movetrue = false;
            }
            // Heads for tile nextcount and counts down on arrival, e.g. 3 to 2 to 1, wrapping 0 to
            // 51 around the 52-tile track.
            if (transform.position != player.grid.transform.GetChild(0).transform.GetChild(startIndex).transform.position && movetrue)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.grid.transform.GetChild(0).transform.GetChild(nextcount).transform.position, Time.deltaTime * 30);
                if (transform.position == player.grid.transform.GetChild(0).transform.GetChild(nextcount).transform.position)
                {
                    nextcount--;
                    if (nextcount < 0)
                    {
                        nextcount = 51;
                    }
                }
            }
            // Cleared every frame while resetting, so the piece cannot pulse on the way back.
            isOpen = false;
            // The reset ends only on exact arrival at previousPos.
            if (transform.position == previousPos)
            {
                isReset = false;

            }
        }
        else
        {
            // && binds tighter, so this means (isOpen && isAnimated) || isOpenState.
            if (isOpen && isAnimated || isOpenState )
            {
                // A move that would pass endHome leaves the piece at rest, e.g. previousCount 50
                // plus count 3 is 53, which exceeds an endHome of 52.
                if ((previousCount+count) <= endHome)
                {
                    if (boxCollider != null)
                    {

                        if (!boxCollider.enabled)
                        {
                            boxCollider.enabled = true;
                        }
                        if (circleCollider.enabled)
                        {
                            circleCollider.enabled = false;
                        }
                    }

            // Advances 5 degrees per frame and wraps past 180 (185 becomes 5), keeping the sine
            // between 0 and 1, so the scale stays between 0.8 and 1.2 times maxScale.
            angle += 5;
            if (angle > 180)
                angle = angle % 180;
            float change = Mathf.Sin(angle * Mathf.Deg2Rad) * 0.4f;
                    transform.position = new Vector3(transform.position.x, transform.position.y, -0.2f);
                    transform.localScale = new Vector3((change + 0.8f)*maxScale, (change + 0.8f) * maxScale, (change + 0.8f) * maxScale);
                    return;
                }
            }

            // Resetting the angle makes the next pulse start near 0.8 scale.
            angle = 0;
            if (transform.position.z != 0)
            {
                transform.position = new Vector3(transform.position.x,transform.position.y,0);
            }
            transform.localScale = new Vector3(maxScale,maxScale,maxScale);

            // Returns the piece to its circle collider while it is not selectable.
            if (boxCollider != null)
            {

                if (boxCollider.enabled)
                {
                    boxCollider.enabled = false;
                }
                if (!circleCollider.enabled)
                {
                    circleCollider.enabled = true;
                }
            }

        }

    }
}
