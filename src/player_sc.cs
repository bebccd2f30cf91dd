/*
 * Runs a four-player turn loop: each frame Update turns the current turn colour into an index, and
 * Handle_player calls that player's handler for the shared playerProgress phase. Only strike and
 * waiting are set here; the phases in between are not advanced in this class. The waiting phase
 * ends a turn: it clears the player's per-turn counters and moves to the next index modulo four.
 * If that player is not playable, waiting stays set so the next frame skips it; otherwise its
 * avatar is highlighted, the dice moves to it and the phase returns to strike.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Security.Cryptography;
using UnityEngine.Advertisements;

public class player_sc : MonoBehaviour
{
    /// <summary>
    /// Declaration order is the player index 0 to 3, so startingPlayer and every index cast here
    /// must stay in that range.
    /// </summary>
    private enum playertype
    {
        yellow,
        blue,
        red,
        green

    }
    /// <summary>
    /// Phase of the current turn; Handle_player picks the MyPlayer handler from it every frame.
    /// </summary>
    public enum playerHandle
    {
        strike,
        striking,
        thinking,
        colliding,
        movement,
        waiting
    }

    playertype playerChance;
    public playerHandle playerProgress;
    public GameObject grid;
    public MyPlayer[] Players;
    public UI_Manager ui_sc;
    /// <summary>
    /// Index handled in the latest frame, rewritten on every Update.
    /// </summary>
    public int passindex;
    /// <summary>
    /// Wrap size for the next turn, so Players, dicePos and playersAvatar need at least four
    /// entries.
    /// </summary>
    int MaxPlayer = 4;
    /// <summary>
    /// Avatar highlighted last; starting at 1 means the first setPlayerVisibility call greys avatar
    /// 1 before highlighting the chosen one.
    /// </summary>
    int prev = 1;

    public Vector3[] dicePos;
    public GameObject[] playersAvatar;
    public GameObject dice;
    public int startingPlayer;

    void Start()
    {
        setPlayerVisibility(startingPlayer);
        playerChance = (playertype)startingPlayer;
        playerProgress = playerHandle.strike;
    }

    void Handle_player(int index)
    {
        passindex = index;

        switch (playerProgress)
        {
            case playerHandle.strike:
                Players[index].HandleTouch();
                break;
            case playerHandle.striking:
                Players[index].HandleStriking();
                break;
            case playerHandle.thinking:
                Players[index].thinking();
                break;
            case playerHandle.movement:
                Players[index].HandleMovement();
                break;
            case playerHandle.colliding:
                Players[index].handleColliding();
                break;
            case playerHandle.waiting:                    
                Players[index].isAvailable = 0;
                Players[index].overlapcount =0;
                if (Players[index].selectedPuck != null)
                {
                    Players[index].selectedPuck.GetComponent<puck>().checkOverlap = false;
                }
                // Wraps past the last player, e.g. index 3 gives 4 % 4 = 0.
                int next = (index + 1);
                next = next % MaxPlayer;

                // An unplayable player keeps the waiting phase, so the next frame runs this branch
                // again for it and passes straight on to the following index.
                if (!Players[next].isPlayable)
                {
                    playerChance = (playertype)next;
                    playerProgress = playerHandle.waiting;
                }
                else
                {
                    playerChance = (playertype)next;
                    setPlayerVisibility(next);
                    playerProgress = playerHandle.strike;
                }
                break;

        }
    }

    void Update()
    {
        switch (playerChance)
        {
            case playertype.yellow:
                Handle_player(0);
                break;
            case playertype.blue:
                Handle_player(1);
                break;
            case playertype.red:
                Handle_player(2);
                break;
            case playertype.green:
                Handle_player(3);
                break;
        }
    }

    /// <summary>
    /// Moves the dice to dicePos[index], greys the previous avatar's child 0, stops its rotate_sc
    /// and hides children 1 and 3, then reverses all of that for the new avatar; child 2 is never
    /// touched.
    /// </summary>
    public void setPlayerVisibility(int index)
    {
        dice.transform.position = dicePos[index];
        if (prev != -1)
        {

            playersAvatar[prev].transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.gray;
            playersAvatar[prev].transform.GetChild(0).GetComponent<rotate_sc>().enabled = false;
            playersAvatar[prev].transform.GetChild(1).gameObject.SetActive(false);
            playersAvatar[prev].transform.GetChild(3).gameObject.SetActive(false);
        }
        prev = index;
        playersAvatar[index].transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
        // prev was just set to index, so this addresses the new avatar.
        playersAvatar[prev].transform.GetChild(0).GetComponent<rotate_sc>().enabled = true;
        playersAvatar[index].transform.GetChild(1).gameObject.SetActive(true);
        playersAvatar[index].transform.GetChild(3).gameObject.SetActive(true);


    }
}
