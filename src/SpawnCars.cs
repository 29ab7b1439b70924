/*
 * Keeps, across scene loads, one object that holds the car catalogue, the player's saved data and
 * a pool of car instances; other scripts reach it through Instance. Awake loads the save, and
 * ArabaSpawnla takes a car from the pool and applies the saved plate and suspension to it.
 */
using UnityEngine;
using PathologicalGames;

[System.Serializable]
public class ArabaBilgi
{
    public string Model;
    public Transform Prefab;
    public Transform Araba;
    public RCC_CarControllerV3 RCC;
    public bool Aldi;
    public Susps Suspansiyon;
}

public class SpawnCars : MonoBehaviour
{
    private static SpawnCars instance = null;
    public static SpawnCars Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            instance = FindObjectOfType<SpawnCars>();
            if (instance == null)
            {
                Debug.LogError("SpawnCars Yok");
            }
            return instance;
        }
    }
    const string KayitAnahtari = "OyuncuVerisi";
    public ArabaBilgi[] Arabalar;
    public PlayerJSonData PlayerInfo;
    public mySQLData SQLData;
    public string[] SkorList;
    public SpawnPool ArabaPool;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A later copy is destroyed and returns before making a second pool.
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        SQLData = new mySQLData();
        // The pool is its own object, so it is kept across loads separately; each catalogue prefab
        // gets a prefab pool.
        ArabaPool = PoolManager.Pools.Create("SpawnCars");
        DontDestroyOnLoad(ArabaPool.gameObject);
        for (int i = 0; i < Arabalar.Length; i++)
        {
            ArabaPool.CreatePrefabPool(new PrefabPool(Arabalar[i].Prefab));
        }
        LoadJsonData();
    }

    public void LoadJsonData()
    {
        // DataSaver returns null on a first run.
        PlayerInfo = DataSaver.loadData(KayitAnahtari);
        // A missing save starts empty, so no car is owned.
        if (PlayerInfo == null) PlayerInfo = new PlayerJSonData();
        for (int i = 0; i < Arabalar.Length; i++)
        {
            Arabalar[i].Aldi = PlayerInfo.JIndex(i) != null;
        }
    }

    public void SavePlayerData()
    {
        DataSaver.saveData(PlayerInfo, KayitAnahtari);
    }

    public Transform ArabaSpawnla(int index, Transform yer, bool garaj)
    {
        ArabaBilgi araba = Arabalar[index];
        // Araba and RCC always point at the latest instance of that car.
        araba.Araba = ArabaPool.Spawn(araba.Prefab, yer.position, yer.rotation);
        araba.RCC = araba.Araba.GetComponent<RCC_CarControllerV3>();
        ArabaDatalar veri = PlayerInfo.JIndex(index);
        // Only an owned car gets the saved plate and suspension; camber and spacers are set front
        // then rear.
        if (veri != null)
        {
            araba.Araba.GetComponent<CarControls>().Plaka.text = veri.plaka;
            RCC_Customization.SetCamber(araba.RCC, veri.suspansiyon.OnCamb, true);
            RCC_Customization.SetCamber(araba.RCC, veri.suspansiyon.ArkaCamb, false);
            RCC_Customization.SetAllDistance(araba.RCC, veri.suspansiyon.Coil);
            RCC_Customization.SetSpacer(araba.RCC, veri.suspansiyon.OnSpacer, true);
            RCC_Customization.SetSpacer(araba.RCC, veri.suspansiyon.ArkaSpacer, false);
        }
        // This is the car Komutlar's temas command makes touch a collider.
        RCC_SceneManager.Instance.activePlayerVehicle = araba.RCC;
        // In the garage the car stands still.
        araba.Araba.GetComponent<Rigidbody>().isKinematic = garaj;
        return araba.Araba;
    }

    public int GetPuan(bool en)
    {
        return en ? PlayerInfo.EnPuan : PlayerInfo.Puan;
    }

    public void PuanVer(int puan)
    {
        PlayerInfo.Puan += puan;
        // Raises the best score as soon as the run passes it: Puan 480 and EnPuan 500 plus 50
        // gives 530 for both. Nothing is saved here.
        if (PlayerInfo.Puan > PlayerInfo.EnPuan) PlayerInfo.EnPuan = PlayerInfo.Puan;
        OyunManager.Instance.SkorDegisti();
    }
}
