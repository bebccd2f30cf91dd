/*
 * Plays one seat of a four-seat race board game: it rolls a die, chooses which puck to move, walks
 * that puck square by square over a 52-square shared loop and a six-square home lane, and handles
 * captures and finished pucks. Each stage hands control on by writing plyer.playerProgress: a roll
 * sets striking, dicestop sets strike, thinking or waiting, a chosen move sets movement, arrival
 * sets colliding, and handleColliding picks the next state. Rolled values queue in diceNo, with
 * matching icons at the same positions in diceValues, and setPuckValue consumes them from the
 * front. A puck's previousCount is its destination square and its nextcount is the square it is
 * walking toward; both index the children of grid's first child. Human seats choose a puck by
 * tapping, computer seats choose by fixed priorities in thinking, and Update shows the win panel
 * once four pucks are potted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class MyPlayer : MonoBehaviour
{
    /// <summary>
    /// Parent whose children are this seat's pucks. Other seats read it through plyer.Players to
    /// find their opponents' pucks.
    /// </summary>
    public GameObject myPuck1;
    public GameObject dice;
    /// <summary>
    /// The first child of grid holds the board squares in order. Every previousCount and nextcount
    /// is an index into its children.
    /// </summary>
    public GameObject grid;
    /// <summary>
    /// Shared controller: this class reads passindex and Players from it and writes playerProgress
    /// to move play to the next stage.
    /// </summary>
    public player_sc plyer;
    /// <summary>
    /// While this is true, HandleStriking spins the die on every call. dicestop clears it after 1.3
    /// seconds.
    /// </summary>
    public bool rotate;
    /// <summary>
    /// True for a seat controlled by taps. When false, HandleTouch rolls at once and thinking
    /// chooses the move itself.
    /// </summary>
    public bool isPlayer;
    Vector3 diceangle;
    /// <summary>
    /// Rolled values not yet used, oldest first; diceNo[0] is the value being played. It is kept in
    /// step with diceValues, so every removal here is mirrored there.
    /// </summary>
    public List<int> diceNo = new List<int>();
    /// <summary>
    /// Icon objects for the values in diceNo, at the same list positions.
    /// </summary>
    List<GameObject> diceValues = new List<GameObject>();
    public TextMesh name;
    /// <summary>
    /// count holds the latest rolled value, 1 to 6, set by newangle. totalpuck is the number of
    /// pucks not yet potted and drops by one each time a puck reaches startHome + 5.
    /// </summary>
    public int count, totalpuck = 4;
    public Image profilepic;
    /// <summary>
    /// Only compared with 1: a seat whose startIndex is 1 never wraps its counts past square 51.
    /// </summary>
    public int startIndex;
    /// <summary>
    /// Once a puck has wrapped (player_start), passing this square ends its lap, and the overflow
    /// becomes remainingNo.
    /// </summary>
    public int endIndex;
    /// <summary>
    /// First square of the home lane. startHome + 5 is the finishing square and the farthest a move
    /// may reach.
    /// </summary>
    public int startHome;
    /// <summary>
    /// Upper limit for a landing square in thinking: a puck whose count plus the value exceeds it
    /// is marked not alive.
    /// </summary>
    public int endHome;
    /// <summary>
    /// Puck being moved or about to move. It is null after a puck is potted.
    /// </summary>
    public GameObject selectedPuck;
    public GameObject firstObj;
    /// <summary>
    /// Template for dice icons. Copies are placed 2.5 units apart in x from its position, one per
    /// stored value.
    /// </summary>
    public GameObject prefab;
    /// <summary>
    /// Because it is declared here, tag inside this class reads this string, not the inherited
    /// Component.tag. It is compared with the tags of hit objects and pucks to tell own pucks from
    /// opposing ones.
    /// </summary>
    public string tag;
    /// <summary>
    /// Number of rolls after which a seat with no open puck is handed a forced 6. Start sets it to
    /// 3, 4 or 5; it becomes 0 once used, which turns the forcing off.
    /// </summary>
    private int randomNO;
    /// <summary>
    /// Rolls made while no puck is open; newangle compares it with randomNO.
    /// </summary>
    private int countNo;
    /// <summary>
    /// Face sprites, indexed by value minus one.
    /// </summary>
    public Sprite[] cubeValue;
    public bool isPlayable;
    /// <summary>
    /// Number of potted pucks, which is also the next free slot in pottedPuck. Reaching four ends
    /// the game in Update.
    /// </summary>
    int pottedCount;
    public SpriteRenderer[] pottedPuck;
    public Sprite sprite;
    /// <summary>
    /// Pucks that have been opened and not yet potted.
    /// </summary>
    public int openPuckCount;
    /// <summary>
    /// Set by thinking: the number of open pucks that can move by diceNo[0] without passing
    /// endHome.
    /// </summary>
    public int isAvailable;
    /// <summary>
    /// Record which computer priority produced the move in this analysis. All three are cleared at
    /// the end of the computer branch of thinking.
    /// </summary>
    bool beat;
    bool reachedstop;
    bool reachedhome;
    /// <summary>
    /// Distance to home used by the closest-puck search; mindis_temp keeps the best value so far.
    /// </summary>
    int mindis_temp, mindis;
    public UI_Manager UI;
    /// <summary>
    /// Set when this seat captured or potted a puck. When the dice run out, it grants one more roll
    /// instead of ending the turn.
    /// </summary>
    public bool isIN;
    public bool isTraveling;
    /// <summary>
    /// Last captured opposing puck. handleColliding waits while its isReset is still true.
    /// </summary>
    puck capturedPuck;
    /// <summary>
    /// Opposing pucks found under the landing puck on an unsafe square. A capture happens only when
    /// this is exactly 1.
    /// </summary>
    public int overlapcount;
    /// <summary>
    /// True once thinking has set up a human choice (automatic-move checks and highlights), so that
    /// setup runs once per value while a tap is awaited.
    /// </summary>
    bool isWaitingTouch;
    /// <summary>
    /// Set when the computer picked a puck because of a nearby opponent. It skips the
    /// closest-to-home search and is cleared in handleColliding.
    /// </summary>
    public bool follow;
    /// <summary>
    /// Marks the first candidate in the closest-to-home search so that it seeds mindis_temp.
    /// </summary>
    bool firsttimedischeck = true;
    public Text win;
    public Sprite[] winsprite;
    public GameObject winpanel;
    /// <summary>
    /// Starts a roll. A human seat rolls only on a mouse press whose 3D ray hits an object tagged
    /// Dice; a computer seat rolls on every call. The roll plays the impact sound when
    /// prefrence_sc.Getsound() returns 0, picks the outcome at once in newangle, sets striking and
    /// starts dicestop to show the result.
    /// </summary>
    public void HandleTouch()
    {

        if (isPlayer)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit[] result = Physics.RaycastAll(ray);
                for (int i = 0; i < result.Length; i++)
                {
                    if (result[i].collider != null)
                    {
                        if (result[i].transform.gameObject.tag.Equals("Dice"))
                        {
                            if (prefrence_sc.Getsound() == 0)
                            {
                                // A sound that is already playing is cut off so the roll sound is
                                // heard from its start.
                                if (UI.audioSource.isPlaying)
                                {
                                    UI.audioSource.Stop();
                                    UI.audioSource.PlayOneShot(UI.impact[1], 0.5f);
                                }
                                else
                                {
                                    UI.audioSource.PlayOneShot(UI.impact[1], 0.5f);
                                }
                            }
                            rotate = true;
                            newangle();
                            plyer.playerProgress = player_sc.playerHandle.striking;
                            StartCoroutine(dicestop());
                            // Only the first Dice hit counts, so one click cannot start two rolls.
                            break;
                        }


                    }
                }
            }
        }
        else
        {
            if (prefrence_sc.Getsound() == 0)
            {
                if (UI.audioSource.isPlaying)
                {
                    UI.audioSource.Stop();
                    UI.audioSource.PlayOneShot(UI.impact[1], 0.5f);
                }
                else
                {
                    UI.audioSource.PlayOneShot(UI.impact[1], 0.5f);
                }
            }
            rotate = true;
            newangle();
            plyer.playerProgress = player_sc.playerHandle.striking;
            StartCoroutine(dicestop());
        }
        // Cleared on every call, with or without a click, so the next thinking pass rebuilds its
        // tap setup.
        isWaitingTouch = false;
    }
    /// <summary>
    /// Only the look of the spin: while rotate holds, the die gets a new random orientation on each
    /// call. The value was already chosen by newangle.
    /// </summary>
    public void HandleStriking()
    {
        if (rotate)
        {
            dice.transform.rotation = Random.rotation;
        }

    }
    private void Start()
    {
        // Random.Range with int arguments excludes the upper bound, so randomNO is 3, 4 or 5.
        randomNO = Random.Range(3, 6);
    }
    /// <summary>
    /// Walks selectedPuck one square at a time toward previousCount at 20 units per second, moving
    /// nextcount on each time a square is reached. Example: with previousCount 10 and nextcount 8,
    /// the puck steps to 8, 9 and 10, and arriving at 10 sets colliding. Returns at once when no
    /// puck is selected.
    /// </summary>
    public void HandleMovement()
    {
        if (selectedPuck == null) return;

        // Indices of 52 and above wrap to 0 on the loop for seats that do not start at 1, unless
        // the puck has finished its lap.
        if (!selectedPuck.GetComponent<puck>().roundcomplete && selectedPuck.GetComponent<puck>().nextcount > 51 && startIndex != 1)
        {
            selectedPuck.GetComponent<puck>().nextcount %= 52;
        }
        if (selectedPuck.transform.position != grid.transform.GetChild(0).transform.GetChild(selectedPuck.GetComponent<puck>().previousCount).transform.position)
        {

            // The step sound starts only when nothing else is playing, so it is not restarted
            // every frame.
            if (prefrence_sc.Getsound() == 0)
            {
                if (!UI.audioSource.isPlaying)
                {
                    UI.audioSource.PlayOneShot(UI.impact[2], 1.0f);
                }
            }
            selectedPuck.transform.position = Vector3.MoveTowards(selectedPuck.transform.position, grid.transform.GetChild(0).transform.GetChild(selectedPuck.GetComponent<puck>().nextcount).transform.position, Time.deltaTime * 20);
            // MoveTowards lands exactly on the target without overshooting, so this equality marks
            // arrival and the target moves one square on.
            if (selectedPuck.transform.position == grid.transform.GetChild(0).transform.GetChild(selectedPuck.GetComponent<puck>().nextcount).transform.position)
            {

                selectedPuck.GetComponent<puck>().nextcount++;

            }

        }
        // An exact match with the destination square ends the walk, and handleColliding then
        // resolves what happened there.
        if (selectedPuck.transform.position == grid.transform.GetChild(0).transform.GetChild(selectedPuck.GetComponent<puck>().previousCount).transform.position)
        {
            plyer.playerProgress = player_sc.playerHandle.colliding;

        }
    }
    /// <summary>
    /// Runs after a puck lands. On an unsafe square it captures a lone opposing puck; on a safe
    /// square it shifts this puck aside so both stay visible. It then pots a puck that reached
    /// startHome + 5, turns leftover lap steps into a move into the home lane, and chooses the next
    /// state from the dice left and from isIN.
    /// </summary>
    public void handleColliding()
    {
        // remainingNo above 0 means the puck stopped at endIndex only to turn into the home lane,
        // so no capture check is made there.
        if (selectedPuck.GetComponent<puck>().remainingNo == 0)
        {

            puck puck = selectedPuck.GetComponent<puck>();
            var col = selectedPuck.GetComponent<puck>().circleCollider;
            // OverlapAreaAll over the bounding box finds every 2D collider touching the landing
            // puck. The puck's own collider is dropped by the tag test below.
            var cols = Physics2D.OverlapAreaAll(col.bounds.min, col.bounds.max);
            overlapcount = 0;
            foreach (var other in cols)
            {
                // Squares 1, 9, 14, 22, 27, 35, 40 and 48 are safe, and landing there never
                // captures. Pucks already being reset are ignored.
                if (other.gameObject.tag != tag && puck.previousCount != 1 && puck.previousCount != 48 && puck.previousCount != 9 && puck.previousCount != 14 && puck.previousCount != 22 && puck.previousCount != 27 && puck.previousCount != 35 && puck.previousCount != 40 && !other.gameObject.GetComponent<puck>().isReset)
                {
                    overlapcount++;
                }
            }


            foreach (var other in cols)
            {
                // Two or more opposing pucks on one unsafe square are left alone. With exactly
                // one, that puck is sent back by reset() and its nextcount is stepped back by one,
                // and overlapcount is zeroed so no further capture happens in this loop.
                if (other.gameObject.tag != tag && puck.previousCount != 1 && puck.previousCount != 48 && puck.previousCount != 9 && puck.previousCount != 14 && puck.previousCount != 22 && puck.previousCount != 27 && puck.previousCount != 35 && puck.previousCount != 40 && !other.gameObject.GetComponent<puck>().isReset && overlapcount == 1)
                {
                    other.gameObject.GetComponent<puck>().isReset = true;
                    capturedPuck = other.gameObject.GetComponent<puck>();
                    other.gameObject.GetComponent<puck>().reset();
                    other.gameObject.GetComponent<puck>().nextcount--;
                    if (other.gameObject.Equals(selectedPuck))
                    {
                        selectedPuck = null;
                    }
                    isIN = true;
                    overlapcount = 0;
                }
                else if (other.gameObject.tag != tag && (puck.previousCount == 1 || puck.previousCount == 48 || puck.previousCount == 9 || puck.previousCount == 14 || puck.previousCount == 22 || puck.previousCount == 27 || puck.previousCount == 35 || puck.previousCount == 40) && !other.gameObject.GetComponent<puck>().isReset)
                {
                    // On a safe square shared with an opponent, this puck moves 0.5 to the left
                    // instead of capturing.
                    puck.transform.position = new Vector3(puck.transform.position.x - 0.5f, puck.transform.position.y, puck.transform.position.z);
                }
            }
        }
        // While the captured puck is still resetting, the method returns with playerProgress still
        // at colliding, so nothing below runs yet.
        if (capturedPuck != null)
        {
            if (capturedPuck.isReset) return;
        }


        // The finishing square: the puck leaves play, fills the next pottedPuck slot, takes that
        // slot's position as winPos, and isIN earns another roll.
        if (selectedPuck.GetComponent<puck>().previousCount == startHome + 5)
        {

            openPuckCount--;
            totalpuck--;
            pottedPuck[pottedCount].sprite = sprite;
            selectedPuck.GetComponent<puck>().isIn = true;
            selectedPuck.GetComponent<puck>().winPos = pottedPuck[pottedCount].gameObject.transform.position;
            pottedCount++;
            selectedPuck = null;
            firstObj = null;
            isIN = true;


        }
        if (diceNo.Count > 0)
        {
            // A lap was just completed with steps left over, so the puck is sent into the home
            // lane. Example: remainingNo 3 gives nextcount startHome and previousCount startHome +
            // 2, so the puck walks three squares.
            if (selectedPuck != null && selectedPuck.GetComponent<puck>().roundcomplete && selectedPuck.GetComponent<puck>().remainingNo > 0 && !selectedPuck.GetComponent<puck>().isHome)
            {
                selectedPuck.GetComponent<puck>().nextcount = startHome;
                selectedPuck.GetComponent<puck>().previousCount = startHome + selectedPuck.GetComponent<puck>().remainingNo - 1;
                selectedPuck.GetComponent<puck>().isHome = true;
                plyer.playerProgress = player_sc.playerHandle.movement;
            }
            else if (openPuckCount <= 0)
            {

                // With no puck on the board, the remaining values cannot be used, so they are
                // dropped and the seat rolls again.
                diceNo.Clear();

                for (int i = 0; i < diceValues.Count; i++)
                {
                    Destroy(diceValues[i]);
                }
                diceValues.Clear();
                plyer.playerProgress = player_sc.playerHandle.strike;
            }
            else
            {
                // Values remain, so play goes back to thinking to use diceNo[0].
                plyer.playerProgress = player_sc.playerHandle.thinking;
            }
        }
        else
        {
            if (selectedPuck != null)
            {
                if (selectedPuck.GetComponent<puck>().roundcomplete && selectedPuck.GetComponent<puck>().remainingNo > 0 && !selectedPuck.GetComponent<puck>().isHome)
                {
                    selectedPuck.GetComponent<puck>().nextcount = startHome;
                    selectedPuck.GetComponent<puck>().previousCount = startHome + selectedPuck.GetComponent<puck>().remainingNo - 1;
                    selectedPuck.GetComponent<puck>().isHome = true;
                    plyer.playerProgress = player_sc.playerHandle.movement;
                }

                else if (isIN)
                {
                    // The dice were used up after a capture or a pot, so the bonus is cleared and
                    // the seat rolls again. Without the bonus, the turn ends in waiting.
                    isIN = false;
                    isAvailable = 0;

                    plyer.playerProgress = player_sc.playerHandle.strike;
                }
                else
                {
                    plyer.playerProgress = player_sc.playerHandle.waiting;
                }
            }
            else
            {
                if (isIN)
                {
                    isIN = false;
                    isAvailable = 0;

                    plyer.playerProgress = player_sc.playerHandle.strike;
                }
                else
                {
                    plyer.playerProgress = player_sc.playerHandle.waiting;
                }
            }



        }
        // follow only matters for one computer choice, so it is cleared here.
        follow = false;
    }
    /// <summary>
    /// Picks the outcome of a roll: a value from 1 to 6, the Euler angles that show it on the die,
    /// and count. After more than randomNO rolls with no open puck, one roll is forced to 6.
    /// </summary>
    void newangle()
    {
        int rndNo = Random.Range(1, 7);
        // Example with randomNO 4: each roll with no open puck adds 1 to countNo, so the sixth
        // such roll sees countNo 5 and becomes a 6. randomNO is then 0, and no later roll is
        // forced.
        if (countNo > randomNO && openPuckCount == 0 && randomNO != 0)
        {
            rndNo = 6;
            randomNO = 0;
        }
        else if (openPuckCount == 0) countNo++;
        // Each case sets the rotation that shows its face and stores the value in count, which
        // dicestop then uses for the icon and for diceNo.
        switch (rndNo)
        {
            case 1:
                {

                    diceangle.x = 180f;
                    diceangle.y = 0f;
                    diceangle.z = 0f;
                    count = 1;


                    break;
                }
            case 2:
                {

                    diceangle.x = 0f;
                    diceangle.y = 0f;
                    diceangle.z = 0f;
                    count = 2;

                    break;
                }
            case 3:
                {

                    diceangle.x = 90f;
                    diceangle.y = 90f;
                    diceangle.z = 0f;
                    count = 3;

                    break;
                }
            case 4:
                {

                    diceangle.x = 90f;
                    diceangle.y = 0f;
                    diceangle.z = 0f;
                    count = 4;

                    break;
                }
            case 5:
                {

                    diceangle.x = 0f;
                    diceangle.y = 270f;
                    diceangle.z = 0f;
                    count = 5;

                    break;
                }
            case 6:
                {

                    diceangle.x = 270f;
                    diceangle.y = 0f;
                    diceangle.z = 0f;
                    count = 6;
                    break;
                }
            case 7:
                {

                    diceangle.x = 0f;
                    diceangle.y = 0f;
                    diceangle.z = 0f;
                    count = 2;
                    break;
                }
        }
    }
    /// <summary>
    /// Applies diceNo[0] to selectedPuck. nextcount starts at previousCount, so HandleMovement
    /// walks from the current square. A closed puck is opened and the value is spent without moving
    /// it further. A value that would pass startHome + 5 is not spent. Otherwise previousCount
    /// grows by the value, and the value and its icon are removed.
    /// </summary>
    void setPuckValue()
    {
        puck puck = selectedPuck.GetComponent<puck>();
        puck.nextcount = puck.previousCount;
        if (!puck.isOpen)
        {

            openPuckCount++;


            puck.isOpen = true;
            diceNo.RemoveAt(0);
            Destroy(diceValues[0]);
            diceValues.RemoveAt(0);

        }

        else if (puck.previousCount + diceNo[0] > startHome + 5)
        {
            // Overshoot: if another puck is open, thinking runs again with the same value; if only
            // this one is open, all values are dropped and the turn ends.
            Debug.Log(openPuckCount);
            if (openPuckCount > 1)
            {
                plyer.playerProgress = player_sc.playerHandle.thinking;
            }
            else
            {
                diceNo.Clear();
                for (int i = 0; i < diceValues.Count; i++)
                {
                    Destroy(diceValues[i]);
                }
                diceValues.Clear();
                plyer.playerProgress = player_sc.playerHandle.waiting;
            }
        }
        else
        {



            puck.previousCount += diceNo[0];
            diceNo.RemoveAt(0);
            Destroy(diceValues[0]);
            diceValues.RemoveAt(0);
        }
        // Lap bookkeeping for pucks still on the loop.
        if (!puck.isHome)
        {

            // Example: previousCount 49 plus 5 is 54, which wraps to 2. nextcount stays at 49 and
            // steps up through 51, and then HandleMovement wraps it to 0.
            if (startIndex != 1 && puck.previousCount > 51)
            {

                puck.previousCount -= 52;
                puck.nextcount %= 52;
            }
            // In the paths above, nextcount is greater than previousCount only after a wrap, so
            // player_start marks a puck that has crossed square 0.
            if (puck.nextcount > puck.previousCount && !puck.player_start) puck.player_start = true;
            // Passing endIndex after the wrap ends the lap: the puck stops at endIndex and the
            // rest is kept in remainingNo for handleColliding. Example: endIndex 11 and
            // previousCount 14 give remainingNo 3 and previousCount 11.
            if (puck.previousCount > endIndex && puck.player_start)
            {
                puck.remainingNo = puck.previousCount % endIndex;
                puck.previousCount -= puck.remainingNo;
                puck.roundcomplete = true;
            }
        }

    }
    /// <summary>
    /// Shows the roll. After 1.3 seconds the spin stops on diceangle, and after 0.7 more an icon is
    /// placed after the existing ones and the value is queued. A 6 rolls again unless it makes
    /// three stored values. A single non-6 with no open puck is dropped. Anything else goes to
    /// thinking.
    /// </summary>
    IEnumerator dicestop()
    {
        yield return new WaitForSeconds(1.3f);
        rotate = false;
        dice.transform.eulerAngles = diceangle;
        yield return new WaitForSeconds(0.7f);
        // The x offset uses the count before this value is added: the first icon sits at the
        // prefab's x, the second 2.5 further, the third 5 further.
        GameObject diceIcon = Instantiate(prefab, new Vector3(prefab.transform.position.x + diceNo.Count * 2.5f, prefab.transform.position.y, prefab.transform.position.z), Quaternion.identity);
        diceIcon.SetActive(true);
        diceIcon.GetComponent<SpriteRenderer>().sprite = cubeValue[count - 1];
        diceValues.Add(diceIcon);
        diceIcon.GetComponent<dice>().maxScale = 3f;
        diceNo.Add(count);
        firstObj = null;
        if (count == 6)
        {
            // Values stay queued across rolls only after a 6, so this is a third 6 in a row. The
            // whole set is discarded and the turn ends.
            if (diceNo.Count >= 3)
            {
                diceNo.Clear();
                for (int i = 0; i < diceValues.Count; i++)
                {
                    Destroy(diceValues[i]);
                }
                diceValues.Clear();
                plyer.playerProgress = player_sc.playerHandle.waiting;
            }
            else plyer.playerProgress = player_sc.playerHandle.strike;

        }
        else if (openPuckCount == 0 && diceNo.Count == 1)
        {
            // With no open puck, a lone non-6 cannot be used, so it is dropped.
            diceNo.Clear();
            if (diceValues.Count > 0)
                Destroy(diceValues[0]);
            diceValues.Clear();
            plyer.playerProgress = player_sc.playerHandle.waiting;
        }
        else plyer.playerProgress = player_sc.playerHandle.thinking;

    }
    /// <summary>
    /// Prepares a human choice for a non-6. The previous selection stops its overlap checks, the
    /// first icon is marked, and every own puck is flagged isAnimated and given the value in count.
    /// </summary>
    void startAnimation()
    {
        if (selectedPuck != null)
        {
            selectedPuck.GetComponent<puck>().checkOverlap = false;
            selectedPuck = null;
        }
        diceValues[0].GetComponent<dice>().isOpenState = true;
        diceValues[0].GetComponent<dice>().maxScale = 3;
        for (int i = 0; i < myPuck1.transform.childCount; i++)
        {
            myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().isAnimated = true;
            myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().count = diceNo[0];
        }
    }
    /// <summary>
    /// Works like startAnimation but for a 6, flagging isOpenState instead, because a 6 can also
    /// open a closed puck.
    /// </summary>
    void startOpenAnimation()
    {
        if (selectedPuck != null)
        {
            selectedPuck.GetComponent<puck>().checkOverlap = false;
            selectedPuck = null;
        }
        diceValues[0].GetComponent<dice>().isOpenState = true;
        diceValues[0].GetComponent<dice>().maxScale = 3;
        for (int i = 0; i < myPuck1.transform.childCount; i++)
        {

            myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().isOpenState = true;
            myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().count = diceNo[0];
        }
    }
    /// <summary>
    /// Clears both highlight flags on every own puck and ends the wait for a tap.
    /// </summary>
    void stopAnimation()
    {
        isWaitingTouch = false;
        for (int i = 0; i < myPuck1.transform.childCount; i++)
        {
            myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().isOpenState = false;
            myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().isAnimated = false;
        }
    }
    /// <summary>
    /// Plays diceNo[0], which must exist. It first marks each puck alive when its count plus the
    /// value stays at or below endHome. A computer seat then chooses by priority: capture, reach
    /// endHome exactly, land on a safe square, open a puck with a 6, react to a nearby opponent,
    /// and finally move the puck closest to home. A human seat gets an automatic move when only one
    /// puck can use the value; otherwise the pucks are highlighted and a tap is awaited.
    /// </summary>
    public void thinking()
    {

        isAvailable = 0;
        for (int i = 0; i < myPuck1.transform.childCount; i++)
        {
            GameObject currentPuck = myPuck1.transform.GetChild(i).gameObject;
            if (currentPuck.GetComponent<puck>().previousCount + diceNo[0] > endHome)
            {
                currentPuck.GetComponent<puck>().isAlive = false;
            }
            else
            {
                currentPuck.GetComponent<puck>().isAlive = true;
            }
            if (currentPuck.GetComponent<puck>().isAlive && currentPuck.GetComponent<puck>().isOpen)
            {
                // isAvailable counts open pucks that can legally use the value; it starts from 0
                // at each analysis.
                isAvailable++;
            }

        }
        if (!isPlayer)
        {


            // No open puck can use the value and none can be opened: the dice are thrown away and
            // the turn passes.
            if (isAvailable == 0 && (diceNo[0] != 6 || openPuckCount == totalpuck))
            {
                diceNo.Clear();
                for (int i = 0; i < diceValues.Count; i++)
                {
                    Destroy(diceValues[i]);
                }
                diceValues.Clear();
                plyer.playerProgress = player_sc.playerHandle.waiting;
                return;
            }

            // Computer priority 1: capture, moving an open puck that the value keeps at or before
            // endHome onto a square where an opponent's puck sits.
            for (int i = 0; i < myPuck1.transform.childCount; i++)
            {
                GameObject currentPuck = myPuck1.transform.GetChild(i).gameObject;
                if (!beat)
                {
                    for (int j = 1; j < 4; j++)
                    {
                        // The three other seats, counted on from plyer.passindex modulo 4.
                        int index = (plyer.passindex + j) % 4;
                        if (currentPuck.GetComponent<puck>().isOpen && currentPuck.GetComponent<puck>().isAlive && !reachedstop)
                        {


                            for (int k = 0; k < plyer.Players[index].myPuck1.transform.childCount; k++)
                            {

                                // Indices are compared directly: a hit is a landing square equal
                                // to an opposing puck's previousCount.
                                if (currentPuck.GetComponent<puck>().previousCount + diceNo[0] == plyer.Players[index].myPuck1.transform.GetChild(k).gameObject.GetComponent<puck>().previousCount)
                                {

                                    selectedPuck = currentPuck;
                                    beat = true;
                                    setPuckValue();
                                    plyer.playerProgress = player_sc.playerHandle.movement;

                                    break;
                                }

                            }
                            if (beat)
                            {
                                break;
                            }
                        }

                    }

                }
                else
                {
                    break;
                }

            }

            // Priority 2: a puck that lands exactly on endHome with the first value, or with the
            // first two or three values together when that many icons exist. Only diceNo[0] is
            // applied now.
            if (!beat)
            {
                for (int i = 0; i < myPuck1.transform.childCount; i++)
                {
                    GameObject currentPuck = myPuck1.transform.GetChild(i).gameObject;
                    if (currentPuck.GetComponent<puck>().previousCount + diceNo[0] == endHome)
                    {
                        selectedPuck = currentPuck;
                        reachedhome = true;
                        setPuckValue();
                        plyer.playerProgress = player_sc.playerHandle.movement;

                        break;
                    }
                    else if (diceValues.Count == 2)
                    {
                        if (currentPuck.GetComponent<puck>().previousCount + diceNo[0] + diceNo[1] == endHome)
                        {
                            selectedPuck = currentPuck;
                            reachedhome = true;
                            setPuckValue();
                            plyer.playerProgress = player_sc.playerHandle.movement;

                            break;
                        }

                    }
                    else if (diceValues.Count == 3)
                    {
                        if (currentPuck.GetComponent<puck>().previousCount + diceNo[0] + diceNo[1] + diceNo[2] == endHome)
                        {
                            selectedPuck = currentPuck;
                            reachedhome = true;
                            setPuckValue();
                            plyer.playerProgress = player_sc.playerHandle.movement;

                            break;
                        }
                    }


                }
            }

            if (!beat && !reachedhome)
            {
                // Priority 3, used only with more than one open puck or with all remaining pucks
                // open: move a puck whose landing square is a safe square.
                if (openPuckCount > 1 || openPuckCount == totalpuck)
                {
                    for (int i = 0; i < myPuck1.transform.childCount; i++)
                    {
                        GameObject currentPuck = myPuck1.transform.GetChild(i).gameObject;
                        if (currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 1 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 48 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 9 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 14 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 22 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 27 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 35 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 40 || currentPuck.GetComponent<puck>().previousCount + diceNo[0] == 48)
                        {

                            selectedPuck = currentPuck;
                            reachedstop = true;
                            setPuckValue();
                            plyer.playerProgress = player_sc.playerHandle.movement;
                            break;
                        }
                    }
                }
            }


            if (!beat && !reachedstop && !reachedhome)
            {
                if (openPuckCount > 1)
                {


                    // Priority 4, with a 6 and a closed puck left: open the first closed puck in
                    // child order.
                    if (diceNo[0] == 6 && openPuckCount < totalpuck)
                    {
                        for (int i = 0; i < myPuck1.transform.childCount; i++)
                        {
                            if (!myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().isOpen)
                            {
                                selectedPuck = myPuck1.transform.GetChild(i).gameObject;
                                setPuckValue();
                                plyer.playerProgress = player_sc.playerHandle.movement;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise look for a puck near an opponent: first one that the value can
                        // move, off the safe squares and up to six squares ahead of an open one.
                        for (int i = 0; i < myPuck1.transform.childCount; i++)
                        {
                            puck currentPuck = myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>();

                            for (int j = 1; j < 4; j++)
                            {
                                int index = (plyer.passindex + j) % 4;
                                for (int k = 0; k < plyer.Players[index].myPuck1.transform.childCount; k++)
                                {
                                    puck earlierPuck;
                                    earlierPuck = plyer.Players[index].myPuck1.transform.GetChild(k).gameObject.GetComponent<puck>();
                                    if (earlierPuck.isOpen && currentPuck.previousCount + diceNo[0] <= endHome && currentPuck.previousCount - earlierPuck.previousCount > 0 && currentPuck.previousCount - earlierPuck.previousCount <= 6 && currentPuck.previousCount != 1 && currentPuck.previousCount != 48 && currentPuck.previousCount != 9 && currentPuck.previousCount != 14 && currentPuck.previousCount != 22 && currentPuck.previousCount != 27 && currentPuck.previousCount != 35 && currentPuck.previousCount != 40)
                                    {
                                        Debug.Log(" ai front " + (currentPuck.previousCount - earlierPuck.previousCount));
                                        selectedPuck = myPuck1.transform.GetChild(i).gameObject;
                                        follow = true;
                                        break;
                                    }
                                    else if (currentPuck.isOpen && earlierPuck.previousCount - currentPuck.previousCount > 0 && earlierPuck.previousCount - currentPuck.previousCount < 6 && currentPuck.previousCount + diceNo[0] <= endHome && earlierPuck.previousCount - currentPuck.previousCount > count)
                                    {
                                        // Second case: the opposing puck is 1 to 5 squares ahead
                                        // of this open puck and farther ahead than count, the
                                        // latest roll. Example: a gap of 5 with count 3 selects
                                        // the puck.
                                        Debug.Log("player front" + (earlierPuck.previousCount - currentPuck.previousCount));
                                        selectedPuck = myPuck1.transform.GetChild(i).gameObject;
                                        follow = true;
                                        break;
                                    }

                                }
                            }
                            if (follow) break;
                        }
                        // Fallback: among open pucks that can use the value, pick the one with the
                        // smallest mindis. A puck that has wrapped (player_start) counts 51
                        // squares closer. Example: a puck at 40 without player_start scores
                        // endHome - 40, while a puck at 10 with player_start scores endHome - 61
                        // and wins.
                        if (!follow)
                            for (int i = 0; i < myPuck1.transform.childCount; i++)
                            {
                                puck currentPuck = myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>();
                                if (currentPuck.previousCount + diceNo[0] <= endHome && currentPuck.isOpen)
                                {

                                    mindis = endHome - currentPuck.previousCount;
                                    if (currentPuck.player_start)
                                    {
                                        mindis = endHome - currentPuck.previousCount - 51;

                                    }
                                    else
                                        mindis = endHome - currentPuck.previousCount;
                                    if (firsttimedischeck)
                                    {
                                        mindis_temp = mindis;
                                        selectedPuck = myPuck1.transform.GetChild(i).gameObject;
                                        firsttimedischeck = false;
                                    }
                                    // Only a strictly smaller distance replaces the choice, so on
                                    // a tie the earlier puck in child order stays chosen.
                                    if (mindis_temp > mindis)
                                    {
                                        mindis_temp = mindis;
                                        selectedPuck = myPuck1.transform.GetChild(i).gameObject;


                                    }

                                }

                            }

                        setPuckValue();
                        plyer.playerProgress = player_sc.playerHandle.movement;
                        // The search state is reset so the next analysis seeds again from its
                        // first candidate.
                        firsttimedischeck = true;
                        mindis_temp = mindis = 0;
                    }
                }
                else
                {
                    // With at most one open puck, a 6 opens the first closed puck. Otherwise the
                    // last open puck in child order that can use the value is chosen, because the
                    // loop does not stop at the first match.
                    if (diceNo[0] == 6 && openPuckCount < totalpuck)
                    {
                        for (int i = 0; i < myPuck1.transform.childCount; i++)
                        {
                            if (!myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>().isOpen)
                            {
                                selectedPuck = myPuck1.transform.GetChild(i).gameObject;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < myPuck1.transform.childCount; i++)
                        {
                            puck currentPuck = myPuck1.transform.GetChild(i).gameObject.GetComponent<puck>();

                            if (currentPuck.previousCount + diceNo[0] <= endHome && currentPuck.isOpen)
                            {
                                selectedPuck = myPuck1.transform.GetChild(i).gameObject;
                            }
                        }

                    }
                    setPuckValue();
                    plyer.playerProgress = player_sc.playerHandle.movement;
                    firsttimedischeck = true;
                    mindis_temp = mindis = 0;
                }



            }

            // Clears the priority flags before the next value.
            beat = reachedstop = reachedhome = false;
        }
        else
        {


            // The setup runs once per value; later calls only look for a tap.
            if (!isWaitingTouch)
            {
                if (diceNo[0] == 6)
                {
                    // A 6 with every puck open and none able to move: all values are discarded and
                    // the turn ends.
                    if (openPuckCount == totalpuck && isAvailable == 0)
                    {
                        diceNo.Clear();
                        if (diceValues.Count > 0)
                        {

                            for (int i = 0; i < diceValues.Count; i++)
                            {
                                Destroy(diceValues[i]);
                            }
                        }
                        diceValues.Clear();
                        plyer.playerProgress = player_sc.playerHandle.waiting;

                    }
                    else
                    {
                        // With all remaining pucks open and exactly one able to move, that puck is
                        // moved without a tap. Candidates here are this object's own children.
                        if (isAvailable == 1 && openPuckCount == totalpuck)
                        {
                            #region single-puck-1
                            for (int i = 0; i < gameObject.transform.childCount; i++)
                            {
                                puck currentPuck = gameObject.transform.GetChild(i).GetComponent<puck>();
                                if (currentPuck.isOpen && currentPuck.isAlive)
                                {

                                    selectedPuck = currentPuck.gameObject;
                                    setPuckValue();
                                    plyer.playerProgress = player_sc.playerHandle.movement;
                                    isAvailable = 0;
                                    break;
                                }
                            }
                            return;
                            #endregion
                        }
                        else
                        {
                            // Otherwise the 6 may open or move any puck, so all pucks are
                            // highlighted for a tap.
                            startOpenAnimation();
                        }

                    }
                }


                else
                {

                    // For a non-6 with one or more open pucks, having no usable puck ends the
                    // turn, and having exactly one usable puck moves it automatically through
                    // firstObj.
                    if (openPuckCount == 1)
                    {
                        if (isAvailable == 0)
                        {
                            diceNo.Clear();
                            if (diceValues.Count > 0)
                                Destroy(diceValues[0]);
                            diceValues.Clear();
                            plyer.playerProgress = player_sc.playerHandle.waiting;
                            return;
                        }
                        if (isAvailable == 1)
                        {
                            #region single-puck-1.1
                            for (int i = 0; i < gameObject.transform.childCount; i++)
                            {
                                puck currentPuck = gameObject.transform.GetChild(i).GetComponent<puck>();
                                if (currentPuck.isOpen && currentPuck.isAlive)
                                {
                                    firstObj = currentPuck.gameObject;
                                    break;
                                }

                            }
                            if (selectedPuck != null)
                            {
                                selectedPuck.GetComponent<puck>().checkOverlap = false;
                                selectedPuck = null;

                            }
                            selectedPuck = firstObj;

                            setPuckValue();
                            plyer.playerProgress = player_sc.playerHandle.movement;

                            return;
                            #endregion
                        }

                    }
                    else if (openPuckCount > 1)
                    {
                        if (isAvailable == 0)
                        {
                            diceNo.Clear();
                            if (diceValues.Count > 0)
                                Destroy(diceValues[0]);
                            diceValues.Clear();
                            plyer.playerProgress = player_sc.playerHandle.waiting;
                            return;
                        }
                        if (isAvailable == 1)
                        {
                            #region sngle puck-2
                            for (int i = 0; i < gameObject.transform.childCount; i++)
                            {
                                puck currentPuck = gameObject.transform.GetChild(i).GetComponent<puck>();
                                if (currentPuck.isOpen && currentPuck.isAlive)
                                {
                                    firstObj = currentPuck.gameObject;
                                    break;
                                }

                            }
                            if (selectedPuck != null)
                            {
                                selectedPuck.GetComponent<puck>().checkOverlap = false;
                                selectedPuck = null;

                            }
                            selectedPuck = firstObj;

                            setPuckValue();
                            plyer.playerProgress = player_sc.playerHandle.movement;

                            return;
                            #endregion
                        }
                    }



                    // Reached with two or more usable pucks, or with no open puck. The pucks are
                    // highlighted and a tap is awaited.
                    startAnimation();
                }

                isWaitingTouch = true;
            }
            if (Input.GetMouseButtonDown(0) && isPlayer && isWaitingTouch)
            {
                // A zero-length 2D ray at the touched world point returns the collider under it.
                Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 0f);

                if (hit)
                {

                    // Only own pucks count. With a 6 any own puck can be chosen, open or closed;
                    // otherwise only an open one. No isAlive check is made here, because
                    // setPuckValue itself does not spend a value that would pass startHome + 5.
                    if (hit.transform.gameObject.tag == tag)
                    {
                        if (diceNo[0] == 6)
                        {

                            stopAnimation();
                            if (selectedPuck != null)
                            {
                                selectedPuck.GetComponent<puck>().checkOverlap = false;
                                selectedPuck = null;

                            }
                            selectedPuck = hit.transform.gameObject;
                            setPuckValue();
                            plyer.playerProgress = player_sc.playerHandle.movement;

                        }
                        else
                        {
                            if (hit.transform.gameObject.GetComponent<puck>().isOpen)
                            {

                                stopAnimation();
                                if (selectedPuck != null)
                                {
                                    selectedPuck.GetComponent<puck>().checkOverlap = false;
                                    selectedPuck = null;

                                }
                                selectedPuck = hit.transform.gameObject;
                                setPuckValue();
                                plyer.playerProgress = player_sc.playerHandle.movement;
                            }

                        }
                    }
                }
            }
        }

    }
    /// <summary>
    /// Ends the game once pottedCount reaches 4. Against the computer, a human win shows
    /// winsprite[0] and "You Won" and a computer win shows winsprite[1]; between people,
    /// winsprite[0] is shown with this seat's tag. It then calls Loadads.Rewardvideoshow, shows the
    /// panel, hides the die and sets Time.timeScale to 0, which stops deltaTime-based movement and
    /// WaitForSeconds.
    /// </summary>
    private void Update()
    {
        // This block shows the panel, so later frames skip it while the panel stays active.
        if (pottedCount == 4 && !winpanel.activeSelf)
        {
            if (UI.isWithAI)
            {
                if (isPlayer)
                {
                    winpanel.transform.GetChild(0).GetComponent<Image>().sprite = winsprite[0];
                    win.text = "You Won";

                }
                else
                {
                    winpanel.transform.GetChild(0).GetComponent<Image>().sprite = winsprite[1];
                    win.text = tag + " Player Won";
                }

            }
            else
            {
                winpanel.transform.GetChild(0).GetComponent<Image>().sprite = winsprite[0];
                win.text = tag + " Player Won";
            }
            Loadads.Rewardvideoshow();
            winpanel.SetActive(true);
            dice.SetActive(false);
            Time.timeScale = 0;
        }
    }




}
