/*
 * Keeps one persistent audio object that holds engine clips per car brand and plays background
 * music as an endless random playlist. Awake registers the singleton, copies the inspector-set
 * LSes list into the MotorSesleri dictionary and loads music clips from Resources. MuzikCal starts
 * a clip and a real-time coroutine chain that queues the next one. SesCal, SesDur and Start
 * control overall sound through AudioListener.volume and the "Genel" preference.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance = null;

    /// <summary>
    /// When no SoundManager is found by search, this looks through the root objects of the
    /// DontDestroyOnLoad scene for one named "SoundManager" and logs an error if there is none.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SoundManager>();
                if (instance == null)
                {
                    GameObject[] gos;
                    GameObject tempGO = null;
                    // That scene cannot be fetched by name, so a temporary object is moved into it
                    // to read its scene handle, then destroyed; the finally block destroys it if
                    // an exception comes first.
                    try
                    {
                        tempGO = new GameObject();
                        DontDestroyOnLoad(tempGO);
                        var scene = tempGO.scene;
                        DestroyImmediate(tempGO);
                        tempGO = null;
                        gos = scene.GetRootGameObjects();
                    }
                    finally
                    {
                        if (tempGO != null)
                        {
                            DestroyImmediate(tempGO);
                        }
                    }
                    for (int i = 0; i < gos.Length; i++)
                    {
                        if (gos[i].name == "SoundManager")
                        {
                            instance = gos[i].GetComponent<SoundManager>();
                            break;
                        }
                    }
                    if (instance == null)
                    {
                        Debug.LogError("SoundManager Bulunamadı.");
                    }
                }
            }
            return instance;
        }
    }
    #region sesler
    [System.Serializable]
    public enum Markalar
    {
        Mercedes,
        Nissan,
        Dodge,
        Tofas,
        BMW,
        Lambo,
        Koeg,
        Subaru,
        Mitsubishi,
        GMC,
        Honda,
        Mazda,
        VolksW,
        Toyota
    };
    public struct MSes
    {
        public AudioClip Idle;
        public AudioClip High;
        public AudioClip Low;
        public AudioClip Med;
    };
    [System.Serializable]
    public struct LSesler
    {
        public Markalar Marka;
        public AudioClip Idle;
        public AudioClip High;
        public AudioClip Low;
        public AudioClip Med;
    };
    public Dictionary<Markalar, MSes> MotorSesleri = new Dictionary<Markalar, MSes>();
    [SerializeField]
    public List<LSesler> LSes;
    #endregion
    /// <summary>
    /// When "Genel" is on (default true), this restores listener volume, undoing SesDur, and adds a
    /// new audio source on the main camera to play Montaj; tip is not read.
    /// </summary>
    public void SesCal(string tip)
    {
        if (RCC_PlayerPrefsX.GetBool("Genel", true) == true)
        {
            AudioListener.volume = 1;
            RCC_CreateAudioSource.NewAudioSource(Camera.main.gameObject, "Genel", 0, 0, 1, Montaj, false, true, true);
        }
    }
    /// <summary>
    /// Mutes everything routed through the listener; the music source built in MuzikCal ignores
    /// listener volume, so it keeps playing.
    /// </summary>
    public void SesDur()
    {
        AudioListener.volume = 0;
    }

    #region Muzik
    private List<AudioClip> Muzikler;
    public AudioClip Montaj;
    public AudioSource Muzik, Genel;
    Coroutine MuzikCor;
    #endregion
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);

        // One struct is reused, but assigning it into the dictionary stores a copy. If a brand
        // appears twice in LSes, the last entry wins.
        MSes ses = new MSes();
        for (int i = 0; i < LSes.Count; i++)
        {
            ses.High = LSes[i].High;
            ses.Idle = LSes[i].Idle;
            ses.Low = LSes[i].Low;
            ses.Med = LSes[i].Med;
            MotorSesleri[LSes[i].Marka] = ses;
        }
        Muzikler = new List<AudioClip>();
        // MuzikCal and MuzikBitti pick random indexes here, so at least one clip must exist under
        // Resources "Muzikler".
        AudioClip[] Clips = Resources.LoadAll<AudioClip>("Muzikler");
        for (int i = 0; i < Clips.Length; i++)
        {
            Muzikler.Add(Clips[i]);
        }
    }
    public void MuzikCal()
    {
        if (RCC_PlayerPrefsX.GetBool("Muzik", true) == true)
        {
            if (Muzik == null)
            {
                Muzik = new GameObject("MuzikPlay").AddComponent<AudioSource>();
                Muzik.transform.SetParent(this.transform, false);
                Muzik.playOnAwake = false;
                Muzik.loop = false;
                Muzik.ignoreListenerPause = true;
                Muzik.ignoreListenerVolume = true;
            }
            Muzik.clip = Muzikler[UnityEngine.Random.Range(0, Muzikler.Count)];
            Muzik.Play();
            // Waits real time so playback continues during game over, when timeScale is 0. The
            // first wait adds 0.3 seconds past the clip length. An earlier chain is stopped first.
            if (MuzikCor != null) StopCoroutine(MuzikCor);
            MuzikCor = StartCoroutine(MuzikBitti(Muzik.clip.length + 0.3f, Muzik.clip));
        }
    }
    public void MuzikDur()
    {
        // Acts only while a clip is playing; otherwise the coroutine chain is left running.
        if(Muzik.isPlaying)
        {
            Muzik.Stop();
            StopCoroutine(MuzikCor);
            MuzikCor = null;
        }   
    }
    void Start()
    {
        // Preloads Montaj so SesCal can play it without a load delay. Listener volume starts muted
        // if "Genel" was saved as off.
        Montaj.LoadAudioData();
        if (RCC_PlayerPrefsX.GetBool("Genel", true) == false)
        {
            AudioListener.volume = 0;
        }
    }
    IEnumerator MuzikBitti(float sure, AudioClip muzik)
    {
        yield return new WaitForSecondsRealtime(sure);
        Muzik.Stop();
        // Picks a clip different from the one that just ended whenever more than one exists, then
        // waits that clip's exact length (without the 0.3 seconds added at the first wait) before
        // repeating.
        do
        {
            Muzik.clip = Muzikler[UnityEngine.Random.Range(0, Muzikler.Count)];
        } while (muzik == Muzik.clip && Muzikler.Count > 1);
        Muzik.Play();
        MuzikCor = StartCoroutine(MuzikBitti(Muzik.clip.length, Muzik.clip));
    }
    public AudioClip StartSound, oLow,oMed,oHigh;
}
