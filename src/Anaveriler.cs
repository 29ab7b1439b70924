/*
 * Shows the player's money and coin totals in the garage and places the main car there; both
 * totals live in SpawnCars.PlayerInfo, which this class changes and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Anaveriler : MonoBehaviour
{
    private static Anaveriler instance = null;
    public static Anaveriler Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            // Found lazily when asked for before Awake; null, with an error logged, when none
            // exists.
            instance = FindObjectOfType<Anaveriler>();
            if (instance == null)
            {
                Debug.LogError("Anaveriler Yok");
            }
            return instance;
        }
    }
    public Text Para;
    public Text Coin;
    public Transform ArabaYeri;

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
    }

    void Start()
    {
        // Amount 0 without saving only writes the loaded totals into the labels.
        ParaVer(0, false);
        CoinVer(0, false);
        int ana = SpawnCars.Instance.PlayerInfo.AnaAraba;
        // Only an owned main car is shown, kinematic because garage is true.
        if (SpawnCars.Instance.Arabalar[ana].Aldi)
        {
            SpawnCars.Instance.ArabaSpawnla(ana, ArabaYeri, true);
        }
    }

    public void ParaVer(int miktar, bool kaydet = true)
    {
        SpawnCars.Instance.PlayerInfo.Para += miktar;
        Para.text = SpawnCars.Instance.PlayerInfo.Para.ToString();
        if (kaydet) SpawnCars.Instance.SavePlayerData();
    }

    public void CoinVer(int miktar, bool kaydet = true)
    {
        SpawnCars.Instance.PlayerInfo.Coin += miktar;
        Coin.text = SpawnCars.Instance.PlayerInfo.Coin.ToString();
        if (kaydet) SpawnCars.Instance.SavePlayerData();
    }
}
