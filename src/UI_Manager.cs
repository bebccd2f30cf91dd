/*
 * Drives the main menu of a Ludo game. Each public method is a button handler that shows one
 * panel, hides others and records the shown panel in currentState, which OnBackClick reads to
 * decide where Back leads. Time.timeScale is held at 0 while menus are open, set to 1 when a match
 * starts or the SDK overlay closes, and raised briefly around coroutine delays. Facebook login
 * runs from Awake through InitCallback and AuthCallback, and the fetched name and picture are
 * later copied onto the human player's seat. Choosing a player count and then colours fills the
 * seats of the player_sc on GM before the board is shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Facebook.Unity;

/// <summary>
/// None of the public scene references below is assigned in this class, so each must be set on the
/// component before these handlers run.
/// </summary>
public class UI_Manager : MonoBehaviour {

    /// <summary>
    /// GM carries the player_sc whose Players and playersAvatar arrays are indexed here by seat,
    /// with seats wrapping modulo 4.
    /// </summary>
    public GameObject GM;

    public GameObject MainScreen;
    public GameObject playScreen;
    public GameObject colorChoose;
    public GameObject playerChoose;
    public GameObject loading;
    public GameObject exit_popup;
    public GameObject quitpanel;
    public GameObject fbpage;
    public GameObject Ludogridmanager;
    public GameObject BG;

    public GameObject userprofile;

    /// <summary>
    /// One colour button per seat. In offline games of three or four players a picked colour is
    /// hidden, and OnBackClick uses these same indices to clear seats.
    /// </summary>
    public GameObject[] colors;
    public Text colorText;
    public Text name;
    public Image profilepicture;

    /// <summary>
    /// Set by playWithAI or playOffline; it picks the branch that onSelectColor takes.
    /// </summary>
    public bool isWithAI;
    /// <summary>
    /// MaxPlayer is the chosen player count and count is the number of colours picked so far;
    /// onPlayerNo resets both.
    /// </summary>
    private int MaxPlayer;
    private int count;

    /// <summary>
    /// impact[0] is the click clip that every handler plays when the stored sound setting is 0.
    /// </summary>
    public AudioClip[] impact;
    public AudioSource audioSource;
    public AudioSource bgmusic;
    /// <summary>
    /// The panel that OnBackClick treats as current; it must be updated whenever a handler swaps
    /// panels.
    /// </summary>
    public GameObject currentState;
    public GameObject soundbtn;
    public GameObject musicbtn;
    public GameObject p3btn, p2btn, p4btn, aibtn, offlinebtn;
    /// <summary>
    /// In soundsprite and musicsprite, index 0 is shown when the stored setting is 0 and index 1
    /// otherwise.
    /// </summary>
    public Sprite[] soundsprite, musicsprite, bgimage;
    /// <summary>
    /// The user id from the last successful login in this run; it stays unset until AuthCallback
    /// runs.
    /// </summary>
    string fbtoken;
    /// <summary>
    /// Subject and body text placed into the share intent built in share().
    /// </summary>
    private string subject = ("Ludo classic star");
    private string body = ("https://play.google.com/store/apps/details?id=com.lanrano.ludoclassicstar&hl=en");

    /// <summary>
    /// FB.Init returns before initialisation is done, and InitCallback continues the login flow.
    /// Music starts here when the stored music setting is 0; it keeps playing after Start pauses
    /// time, because timeScale does not pause an AudioSource.
    /// </summary>
    void Awake()
    {
        FB.Init(InitCallback, OnHideUnity);
        if (prefrence_sc.GetMusic() == 0)
        {
            bgmusic.Play();
        }
    }
    /// <summary>
    /// A stored token other than "0" counts as a previous login, so login is started again without
    /// showing the Facebook page.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            if (!(prefrence_sc.getfbtoken().Equals("0")))
            {
                fbLogin();
                // Loading is shown only after fbLogin returns, because fbLogin itself hides it;
                // AuthCallback hides it again once the result arrives.
                loading.SetActive(true);
            }
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Pauses gameplay while the SDK covers the game, and resumes it when the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }


    /// <summary>
    /// Login finishes later in AuthCallback, so the main screen is shown at once and stays usable
    /// whether the login succeeds or not.
    /// </summary>
    public void fbLogin()
    {
        
        var perms = new List<string>() { "public_profile", "email", "user_friends", "user_birthday" };
        FB.LogInWithReadPermissions(perms, AuthCallback);
        currentState = MainScreen;
        loading.SetActive(false);
        fbpage.SetActive(false);
        MainScreen.SetActive(true);
        playerChoose.SetActive(false);
    }
    /// <summary>
    /// Checks FB.IsLoggedIn rather than the result fields, so an error and a cancel both take the
    /// else branch. On success the user id is saved so that InitCallback logs in again on the next
    /// start, and the name and picture are requested, each with its own callback.
    /// </summary>
    private void AuthCallback(ILoginResult result)
    {

        if (FB.IsLoggedIn)
        {

            fbtoken = AccessToken.CurrentAccessToken.UserId;
            prefrence_sc.setfbtoken(fbtoken);
            FB.API("/me?fields=name", HttpMethod.GET, DisplayName);

            FB.API("me/picture?type=square&hight=150&width=150", HttpMethod.GET, Getpicture);
            loading.SetActive(false);
        }
        else
        {
            Debug.Log("User cancelled login");
            loading.SetActive(false);
        }
    }
    /// <summary>
    /// Puts the "name" entry of the response into the name text, which onSelectColor later copies
    /// onto the human seat.
    /// </summary>
    private void DisplayName(IResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            loading.SetActive(false);
        }
        else if (!FB.IsLoggedIn)
        {
            Debug.Log("Login cancelled by Player");

        }
        else
        {
            name.text = result.ResultDictionary["name"].ToString();
        }
    }
    /// <summary>
    /// The sprite covers the whole texture, and its pivot is the zero vector, the bottom-left
    /// corner. A failed request leaves the previous sprite in place.
    /// </summary>
    void Getpicture(IGraphResult result)
    {
        if (result.Error == null && result.Texture != null)
        {
            profilepicture.sprite = Sprite.Create(result.Texture, new Rect(0, 0, result.Texture.width, result.Texture.height), new Vector2());
        }
    }

    /// <summary>
    /// Runs after Awake. Time stays paused and GM stays hidden until onSelectColor starts a match.
    /// </summary>
    public void Start()
    {
        Time.timeScale = 0;
        currentState = MainScreen;
        MainScreen.SetActive(true);
        GM.SetActive(false);
        playScreen.SetActive(true);
        colorChoose.SetActive(false);
    }
    /// <summary>
    /// Skips login and goes straight to the main screen.
    /// </summary>
    public void Guest()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        currentState = MainScreen;
        fbpage.SetActive(false);
        MainScreen.SetActive(true);
    }
    /// <summary>
    /// timeScale must be 1 first, because WaitForSeconds counts scaled time and would never finish
    /// at 0. rate() sets it back to 0 afterwards.
    /// </summary>
    public void OnRateButtonClick()
    {

        Time.timeScale = 1;
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        StartCoroutine(rate());
    }
    IEnumerator rate()
    {
        yield return new WaitForSeconds(0.1f);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.lanrano.ludoclassicstar&hl=en");
        Time.timeScale = 0;
    }
    public void OnMoreGameClick()
    {
        Time.timeScale = 1;
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        StartCoroutine(moregames());
    }
    IEnumerator moregames()
    {
        yield return new WaitForSeconds(0.1f);
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en");
        Time.timeScale = 0;
    }
    public void OnShareClick()
    {
        Time.timeScale = 1;
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        StartCoroutine(share());
    }
    /// <summary>
    /// Builds an Android ACTION_SEND intent through the Java bridge. Intent setters return the
    /// Intent itself, so they are called as Call&lt;AndroidJavaObject&gt;.
    /// </summary>
    IEnumerator share()
    {
        yield return new WaitForSeconds(0.1f);
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The intent is started from the current Unity activity, which opens the system share
        // chooser.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Passes no preview image and no callback, so the invite result is never handled here.
    /// </summary>
    public void FacebookInvite()
    {
        var appLinkUri = new Uri("https://play.google.com/store/apps/details?id=com.lanrano.ludoclassicstar&hl=en");
        FB.Mobile.AppInvite(appLinkUri, null, null);
    }
    /// <summary>
    /// Toggles the sound and music buttons independently. Each sprite is refreshed before its
    /// button is shown, so it matches the stored setting.
    /// </summary>
    public void OnClicksetting() {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        if (!(soundbtn.activeSelf))
        {
            if (prefrence_sc.Getsound() == 0)
            {
                soundbtn.GetComponent<Image>().sprite = soundsprite[0];
            }
            else
            {
                soundbtn.GetComponent<Image>().sprite = soundsprite[1];
            }
            soundbtn.SetActive(true);
        }
        else
        {
            soundbtn.SetActive(false);
        }
        if (!(musicbtn.activeSelf))
        {
            if (prefrence_sc.GetMusic() == 0)
            {
                musicbtn.GetComponent<Image>().sprite = musicsprite[0];
            }
            else
            {
                musicbtn.GetComponent<Image>().sprite = musicsprite[1];
            }
            musicbtn.SetActive(true);
        }
        else
        {
            musicbtn.SetActive(false);
        }
    }
    /// <summary>
    /// A click plays only when sound is being switched off: with a stored 0 the click plays, then 1
    /// is stored. Going from 1 to 0 is silent.
    /// </summary>
    public void OnClickSound() {

        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
            soundbtn.GetComponent<Image>().sprite = soundsprite[1];
            prefrence_sc.Setsound(1);
        }
        else {
            soundbtn.GetComponent<Image>().sprite = soundsprite[0];
            prefrence_sc.Setsound(0);
        }
    }
    /// <summary>
    /// The click depends on the sound setting, not the music setting. A stored music value of 0
    /// stops the music and stores 1; any other value restarts the music and stores 0.
    /// </summary>
    public void OnClickmusic() {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        if (prefrence_sc.GetMusic() == 0)
        {
            if (bgmusic.isPlaying)
            {
                bgmusic.Stop();
            }
            musicbtn.GetComponent<Image>().sprite = musicsprite[1];
            prefrence_sc.SetMusic(1);
        }
        else {
            musicbtn.GetComponent<Image>().sprite = musicsprite[0];
            if (!(bgmusic.isPlaying))
            {
                bgmusic.Play();
            }
            prefrence_sc.SetMusic(0);
        }
    }

    /// <summary>
    /// The settings buttons are hidden on every panel change so they don't stay open over the next
    /// panel.
    /// </summary>
    public void playWithAI()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        musicbtn.SetActive(false);
        soundbtn.SetActive(false);
        isWithAI = true;
        MainScreen.SetActive(false);
        playerChoose.SetActive(true);
        currentState = playerChoose;
    }
    /// <summary>
    /// Same as playWithAI, except the mode is all-human and p3btn is made visible.
    /// </summary>
    public void playOffline()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        musicbtn.SetActive(false);
        soundbtn.SetActive(false);
        isWithAI = false;
        MainScreen.SetActive(false);
        playerChoose.SetActive(true);
        currentState = playerChoose;
        p3btn.SetActive(true);
    }

    /// <summary>
    /// playerCount comes from the pressed button and feeds the seat logic in onSelectColor.
    /// </summary>
    public void onPlayerNo(int playerCount)
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        musicbtn.SetActive(false);
        soundbtn.SetActive(false);
        // playerCount is 2, 3 or 4. Resetting count makes colour picks start again at player 1.
        MaxPlayer = playerCount;
        count = 0;
        playerChoose.SetActive(false);
        colorChoose.SetActive(true);
        currentState = colorChoose;
        colorText.text = "Choose player 1 pick color";
    }
    /// <summary>
    /// index is the seat of the chosen colour. In AI mode a single pick starts the match. In
    /// offline mode two players also start at once, while three or four players need one pick each.
    /// </summary>
    public void onSelectColor(int index)
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        musicbtn.SetActive(false);
        soundbtn.SetActive(false);
        // The human takes seat index and the computers fill seats counted from it modulo 4. The
        // human always starts.
        if (isWithAI)
        {
            if (MaxPlayer == 2)
            {
                GM.GetComponent<player_sc>().Players[index].isPlayer = true;
                GM.GetComponent<player_sc>().Players[index].isPlayable = true;
                GM.GetComponent<player_sc>().Players[index].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[index].SetActive(true);
                // The Facebook name and picture are used only when the stored token equals the id
                // that AuthCallback saved in this run; otherwise the seat is named "User".
                if (prefrence_sc.getfbtoken().Equals(fbtoken))
                {
                    GM.GetComponent<player_sc>().Players[index].name.text = name.text;
                    GM.GetComponent<player_sc>().playersAvatar[index].gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = profilepicture.sprite;
                    userprofile.SetActive(false);
                }
                else
                {
                    GM.GetComponent<player_sc>().Players[index].name.text = "User";
                }
                // The seat across the board, e.g. index 3 gives (3+2)%4 = 1.
                int opposite = (index + 2) % 4;
                GM.GetComponent<player_sc>().Players[opposite].isPlayer = false;
                GM.GetComponent<player_sc>().Players[opposite].isPlayable = true;
                GM.GetComponent<player_sc>().Players[opposite].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[opposite].SetActive(true);
                GM.GetComponent<player_sc>().Players[opposite].name.text = "Computer";
                GM.GetComponent<player_sc>().startingPlayer = index;
                GM.SetActive(true);
                Time.timeScale = 1;
                colorChoose.SetActive(false);
                playScreen.SetActive(true);
            }
            else if (MaxPlayer == 3)
            {
                GM.GetComponent<player_sc>().Players[index].isPlayer = true;
                GM.GetComponent<player_sc>().Players[index].isPlayable = true;
                GM.GetComponent<player_sc>().Players[index].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[index].SetActive(true);
                if (prefrence_sc.getfbtoken().Equals(fbtoken))
                {
                    GM.GetComponent<player_sc>().Players[index].name.text = name.text;
                    GM.GetComponent<player_sc>().playersAvatar[index].gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = profilepicture.sprite;
                    userprofile.SetActive(false);
                }
                else
                {
                    GM.GetComponent<player_sc>().Players[index].name.text = "User";
                }
                // The following seat, e.g. index 3 gives 0.
                int next = (index + 1) % 4;
                GM.GetComponent<player_sc>().Players[next].isPlayer = false;
                GM.GetComponent<player_sc>().Players[next].isPlayable = true;
                GM.GetComponent<player_sc>().Players[next].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[next].SetActive(true);
                GM.GetComponent<player_sc>().Players[next].name.text = "Computer1";
                int opposite = (index + 2) % 4;
                GM.GetComponent<player_sc>().Players[opposite].isPlayer = false;
                GM.GetComponent<player_sc>().Players[opposite].isPlayable = true;
                GM.GetComponent<player_sc>().Players[opposite].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[opposite].SetActive(true);
                GM.GetComponent<player_sc>().Players[opposite].name.text = "Computer2";
                GM.GetComponent<player_sc>().startingPlayer = index;
                GM.SetActive(true);
                Time.timeScale = 1;
                colorChoose.SetActive(false);
                playScreen.SetActive(true);
            }
            else
            {
                GM.GetComponent<player_sc>().Players[index].isPlayer = true;
                GM.GetComponent<player_sc>().Players[index].isPlayable = true;
                GM.GetComponent<player_sc>().Players[index].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[index].SetActive(true);
                if (prefrence_sc.getfbtoken().Equals(fbtoken))
                {
                    GM.GetComponent<player_sc>().Players[index].name.text = name.text;
                    GM.GetComponent<player_sc>().playersAvatar[index].gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = profilepicture.sprite;
                    userprofile.SetActive(false);
                }
                else
                {
                    GM.GetComponent<player_sc>().Players[index].name.text = "User";
                }
                int next = (index + 1) % 4;
                GM.GetComponent<player_sc>().Players[next].isPlayer = false;
                GM.GetComponent<player_sc>().Players[next].isPlayable = true;
                GM.GetComponent<player_sc>().Players[next].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[next].SetActive(true);
                GM.GetComponent<player_sc>().Players[next].name.text = "Computer1";
                int opposite = (index + 2) % 4;
                GM.GetComponent<player_sc>().Players[opposite].isPlayer = false;
                GM.GetComponent<player_sc>().Players[opposite].isPlayable = true;
                GM.GetComponent<player_sc>().Players[opposite].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[opposite].SetActive(true);
                GM.GetComponent<player_sc>().Players[opposite].name.text = "Computer2";
                // The preceding seat, e.g. index 0 gives (0+3)%4 = 3, so all four seats are
                // filled.
                int previous = (index + 3) % 4;
                GM.GetComponent<player_sc>().Players[previous].isPlayer = false;
                GM.GetComponent<player_sc>().Players[previous].isPlayable = true;
                GM.GetComponent<player_sc>().Players[previous].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[previous].SetActive(true);
                GM.GetComponent<player_sc>().Players[previous].name.text = "Computer3";
                GM.GetComponent<player_sc>().startingPlayer = index;
                GM.SetActive(true);
                Time.timeScale = 1;
                colorChoose.SetActive(false);
                playScreen.SetActive(true);
            }
            // Called once after any of the three AI branches, after the match has started.
            Loadads.GameOver();
        }
        else
        {
            // With two humans, one pick seats both players, the second opposite the first.
            if (MaxPlayer == 2)
            {
                GM.GetComponent<player_sc>().Players[index].isPlayer = true;
                GM.GetComponent<player_sc>().Players[index].isPlayable = true;
                GM.GetComponent<player_sc>().Players[index].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[index].SetActive(true);
                GM.GetComponent<player_sc>().Players[index].name.text = "Player 1";
                int opposite = (index + 2) % 4;
                GM.GetComponent<player_sc>().Players[opposite].isPlayer = true;
                GM.GetComponent<player_sc>().Players[opposite].isPlayable = true;
                GM.GetComponent<player_sc>().Players[opposite].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[opposite].SetActive(true);
                GM.GetComponent<player_sc>().Players[opposite].name.text = "Player 2";
                GM.GetComponent<player_sc>().startingPlayer = index;
                GM.SetActive(true);
                Time.timeScale = 1;
                colorChoose.SetActive(false);
                playScreen.SetActive(true);
                Loadads.GameOver();
            }
            else
            {
                GM.GetComponent<player_sc>().Players[index].isPlayer = true;
                GM.GetComponent<player_sc>().Players[index].isPlayable = true;
                GM.GetComponent<player_sc>().Players[index].gameObject.SetActive(true);
                GM.GetComponent<player_sc>().playersAvatar[index].SetActive(true);
                // Hiding the picked colour stops two players from taking the same seat.
                colors[index].SetActive(false);
                count++;
                GM.GetComponent<player_sc>().Players[index].name.text = "Player " + count;
                // This also runs after the final pick, but by then the panel is hidden.
                colorText.text = "Choose Player " + (count + 1) + " puck color";
                // Example: with MaxPlayer 3 and picks 0, 2, 1, count goes 1, 2, 3, and seat 1, the
                // last picker, starts.
                if (count >= MaxPlayer)
                {
                    GM.GetComponent<player_sc>().startingPlayer = index;
                    GM.SetActive(true);
                    Time.timeScale = 1;
                    colorChoose.SetActive(false);
                    playScreen.SetActive(true);
                    // The colours are shown again so that the next visit to the panel begins with
                    // all of them.
                    for (int i = 0; i < colors.Length; i++)
                    {
                        colors[i].SetActive(true);
                    }
                    Loadads.GameOver();
                }
            }
        }
        // GM is active only once a match has begun, so partial offline picks keep colorChoose and
        // Back can undo them.
        if (GM.activeSelf)
            currentState = playScreen;
    }

    /// <summary>
    /// Acts on currentState. The main screen and the Facebook page both open the exit popup, the
    /// two selection panels step back one panel, and a running match reloads the scene.
    /// </summary>
    public void OnBackClick()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        musicbtn.SetActive(false);
        soundbtn.SetActive(false);
        if (currentState == fbpage)
        {
            exit_popup.SetActive(true);
            Loadads.Rewardvideoshow();
        }
        else if (currentState == MainScreen)
        {
            exit_popup.SetActive(true);
            Loadads.Rewardvideoshow();
        }

        else if (currentState == playerChoose)  
        {
            // Puts each button back at the position its lerping_sc holds in InitialPosition.
            offlinebtn.transform.position = offlinebtn.GetComponent<lerping_sc>().InitialPosition;
            aibtn.transform.position = aibtn.GetComponent<lerping_sc>().InitialPosition;
            p2btn.transform.position = p2btn.GetComponent<lerping_sc>().InitialPosition;
            p3btn.transform.position = p3btn.GetComponent<lerping_sc>().InitialPosition;
            p4btn.transform.position = p4btn.GetComponent<lerping_sc>().InitialPosition;
            currentState = MainScreen;  
            playerChoose.SetActive(false);
            MainScreen.SetActive(true);
        }
        else if (currentState == colorChoose)
        {
            p2btn.transform.position = p2btn.GetComponent<lerping_sc>().InitialPosition;
            p3btn.transform.position = p3btn.GetComponent<lerping_sc>().InitialPosition;
            p4btn.transform.position = p4btn.GetComponent<lerping_sc>().InitialPosition;
            // Colours already picked are given back and their seats emptied.
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i].SetActive(true);
                // Players and playersAvatar are indexed with the colors index, so both need at
                // least colors.Length entries. count is not reset here; onPlayerNo resets it when
                // a count is chosen again.
                GM.GetComponent<player_sc>().Players[i].isPlayable = false;
                GM.GetComponent<player_sc>().Players[i].gameObject.SetActive(false);
                GM.GetComponent<player_sc>().playersAvatar[i].SetActive(false);
            }
            currentState = playerChoose; 
            playerChoose.SetActive(true);
            colorChoose.SetActive(false);
        }

        else if (currentState == playScreen)
        {
            // Back during a match reloads scene 0 with no confirmation. The next line still runs,
            // because the load takes effect later.
            GameleftYes();
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// Reloading scene 0 restarts everything, including Start, which pauses time again.
    /// </summary>
    public void GameleftYes()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Closes the quit panel and lets the match continue.
    /// </summary>
    public void GameleftNo()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        quitpanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void Exit_yes()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        // Application.Quit does not stop the method, so the log line still runs; in the editor the
        // Quit call is ignored.
        Application.Quit();
        Debug.Log("exit");
    }

    /// <summary>
    /// Closes the exit popup and leaves the current panel as it was.
    /// </summary>
    public void Exit_no()
    {
        if (prefrence_sc.Getsound() == 0)
        {
            audioSource.PlayOneShot(impact[0], 0.5f);
        }
        exit_popup.SetActive(false);
    }
}
