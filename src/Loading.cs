/*
 * Keeps one loading screen that survives scene changes, and every scene switch goes through it. On
 * start it either shows the language picker or goes straight to the main menu. SahneYukle saves
 * player data, clears pooled cars, shows this screen and starts a coroutine. That coroutine waits,
 * loads the scene asynchronously and hides the screen again. A switch may also open an
 * interstitial ad, never on two switches in a row, with the ReklamIzledi pref as the shared flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Loading : MonoBehaviour
{

    private static Loading instance;

    public static Loading Instance
    {
        get
        {
            // With no registered instance, the lookup first searches the loaded scenes, then the
            // persistent scene.
            if (instance == null)
            {
                instance = FindObjectOfType<Loading>();

                if (instance == null)
                {
                    GameObject[] gameObjects;
                    // A throwaway object is moved to the DontDestroyOnLoad scene only to get a
                    // handle on that scene. It is destroyed before the root objects are read, so
                    // it never appears in the list.
                    var go = new GameObject();
                    try
                    {
                        DontDestroyOnLoad(go);
                        var scene = go.scene;
                        DestroyImmediate(go);
                        go = null;
                        gameObjects = scene.GetRootGameObjects();
                    }

                    finally
                    {
                        if (go != null) DestroyImmediate(go);
                    }

                    for (var i = 0; i < gameObjects.Length; i++)
                    {
                        // Matches by object name, so the persistent loader must be named exactly
                        // Loading.
                        if (gameObjects[i].name == "Loading")
                        {
                            instance = gameObjects[i].GetComponent<Loading>();

                            break;
                        }
                    }
                    if (instance == null)
                    {
                        Debug.LogError("Loading Bulunamadı.");
                    } 
                }
            }
            return instance;
        }
    }
    public static string TwitchURL = "http://203.0.113.10/gamesvc/twitch.php";
    public GameObject YT;

    public string twitchEB;
    public string twitchHS;

    public static string YTUrl = "http://203.0.113.10/gamesvc/yt.php";

    public GameObject[] YTicin;
    public bool ytokey;

    public bool yukleniyor;
    public GameObject DilSec;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(transform.gameObject);
        } 
        DontDestroyOnLoad(transform.gameObject);
        // Marks an ad as just shown, so the first scene switch after start never opens one.
        PlayerPrefs.SetInt("ReklamIzledi", 1);
        if (!PlayerPrefs.HasKey("Dil"))
        {
            DilSec.SetActive(true);
        }
        else
        {
            SahneYukle("AnaMenu");
        }
    }
    public void DilSecti(bool tr)
    {
        DilSec.SetActive(false);
        // Stores the choice as a bool; true selects the first of two texts wherever text is picked
        // by Dil, as in OnayPanel.OnaySor.
        RCC_PlayerPrefsX.SetBool("Dil", tr);
        SahneYukle("AnaMenu");
    }
    public void SahneYukle(string sahne)
    {
        yukleniyor = true;
        // The object must be active before StartCoroutine, since Unity cannot start a coroutine on
        // an inactive object; it is hidden again only when loading ends.
        transform.gameObject.SetActive(true);
        SpawnCars.Instance.SavePlayerData();
        SpawnCars.Instance.ArabaPool.DespawnAll();
        StartCoroutine(SahneLoading(sahne));
        // Example: flag 1 is reset to 0 and no ad opens; flag 0 draws Random.Range(0,2), 0 or 1,
        // so half the time an ad opens and the flag returns to 1.
        if(PlayerPrefs.GetInt("ReklamIzledi") == 1)
        {
            PlayerPrefs.SetInt("ReklamIzledi", 0);
        }
        else
        {
            if(Random.Range(0,2) == 1)
            {
                PlayerPrefs.SetInt("ReklamIzledi", 1);
                ReklamAlim.Instance.ReklamAc(ReklamAlim.ReklamTip.Gecmeli);
            }
        }
    }
    IEnumerator SahneLoading(string sahne)
    {
        // Real-time wait, so it still runs while the pause screen holds timeScale at 0; the total
        // delay falls between 2.5 and 3.5 seconds.
        yield return new WaitForSecondsRealtime(0.5f + Random.Range(2f, 3f));

        var Operation = SceneManager.LoadSceneAsync(sahne);

        while (!Operation.isDone)
        {
            yield return null;
        }

        transform.gameObject.SetActive(false);
    }
}
