/*
 * Static helpers that keep a token string and the sound and music settings in PlayerPrefs, saving
 * right after each write. getfbtoken falls back to "0" when nothing is stored, and the int getters
 * return 0 when unset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class prefrence_sc
{

    public static void setfbtoken(string fbtoken)
    {
        PlayerPrefs.SetString("fbtoken", fbtoken);
        PlayerPrefs.Save();
    }

    public static string getfbtoken()
    {
        return PlayerPrefs.GetString("fbtoken", "0");
    }


    public static void Setsound(int soundtoken)
    {
        PlayerPrefs.SetInt("soundtoken", soundtoken);
        PlayerPrefs.Save();
    }

    public static int Getsound()
    {
        return PlayerPrefs.GetInt("soundtoken");
    }

    public static void SetMusic(int musictoken)
    {
        PlayerPrefs.SetInt("musictoken", musictoken);
        PlayerPrefs.Save();
    }

    public static int GetMusic()
    {
        return PlayerPrefs.GetInt("musictoken");
    }



}
