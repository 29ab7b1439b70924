/*
 * Builds an endless scrolling track from pooled prefabs and recycles it as the player passes
 * trigger colliders. Awake loads prefabs from Resources folders chosen by the saved "Map" value
 * and creates one named pool per group. Start places two road segments and two traps. After that,
 * TriggerEnt despawns the oldest segment or trap and spawns the next one two steps ahead. Segments
 * are tracked in three slots, spawnedObjects indexed by segment number mod 3, which AddSpawned
 * fills. Traps are tracked the same way in Tuzaklar. Each trap spawn also places a coin and
 * sometimes a fuel tank or magnet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
public class RoadSpawn : MonoBehaviour
{
    /// <summary>
    /// Returns the cached instance, else the first RoadSpawn found in the scene, else a new
    /// "RoadSpawner" object with this component added; Awake overwrites the cache with itself.
    /// </summary>
    private static RoadSpawn instance = null;
    public static RoadSpawn Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<RoadSpawn>();
                if (instance == null)
                {
                    GameObject go = new GameObject("RoadSpawner");
                    instance = go.AddComponent<RoadSpawn>();
                }
            }
            return instance;
        }
    }
    /// <summary>
    /// Read from PlayerPrefs "Map": 0 selects the "Sehir" folders and one environment prefab per
    /// segment, 1 selects "Otoban" and scattered environment pieces placed by CevreCor.
    /// </summary>
    private int Map;
    private List<Transform> Evler,Tuzak,Roads,Cevre;
    public GameObject GameOV;
    #region Road Spawner
    /// <summary>
    /// seviye counts "Son" triggers passed and tseviye counts "Gecti" triggers passed; each value
    /// mod 3 picks the slot to recycle next.
    /// </summary>
    public int seviye,tseviye;
    public List<SpawnedInfo> spawnedObjects;
    /// <summary>
    /// Current trap instance for each of three slots, indexed by trap number mod 3.
    /// </summary>
    private List<Transform> Tuzaklar;
    /// <summary>
    /// Four lane x positions shared by coins, fuel tanks and magnets.
    /// </summary>
    private float[] CoinPos = {-3.5f, -1.3f, 1.3f, 3.5f};
    public Transform Coin,CoinEfekt,Tank,TankEfekt,Magnet;
    /// <summary>
    /// A value type, so AddSpawned replaces a whole list element to change Road or Ev, while the
    /// Cevre list reference is carried over and shared.
    /// </summary>
    public struct SpawnedInfo
    {
        public Transform Road;
        public Transform Ev;
        public List<Transform> Cevre;
    }
    /// <summary>
    /// All pools are created here by name, so this must run before Start, whose SpawnRoad and
    /// TuzakSpawn look pools up through PoolManager.Pools.
    /// </summary>
    void Awake()
    {
        instance = this;
        this.Evler = new List<Transform>();
        this.Tuzak = new List<Transform>();
        this.Roads = new List<Transform>();
        this.Cevre = new List<Transform>();

        Map = PlayerPrefs.GetInt("Map");
        string yolName = Map == 0 ? "Sehir": "Otoban";
        SpawnPool tuzakpool = PoolManager.Pools.Create("Tuzak");
        Transform[] yprefabs = Resources.LoadAll<Transform>("Haritalar/Tuzak");
        for (int i = 0; i < yprefabs.Length; i++)
        {
            Tuzak.Add(yprefabs[i]);
            // Each trap prefab preloads two instances and is capped at two, so TuzakSpawn can get
            // null back and retry.
            tuzakpool.CreatePrefabPool(new PrefabPool(yprefabs[i])
            {
                preloadAmount = 2,
                limitInstances = true,
                limitAmount = 2
            });
        }
        // Pickups and their effects share one "Coinler" pool with no preloading, so instances are
        // created on first spawn.
        tuzakpool = PoolManager.Pools.Create("Coinler");
        tuzakpool.CreatePrefabPool(new PrefabPool(Coin)
        {
            preloadAmount = 0
        });
        tuzakpool.CreatePrefabPool(new PrefabPool(CoinEfekt)
        {
            preloadAmount = 0
        });
        tuzakpool.CreatePrefabPool(new PrefabPool(Tank)
        {
            preloadAmount = 0
        });
        tuzakpool.CreatePrefabPool(new PrefabPool(TankEfekt)
        {
            preloadAmount = 0
        });
        tuzakpool.CreatePrefabPool(new PrefabPool(Magnet)
        {
            preloadAmount = 0
        });
        yprefabs = Resources.LoadAll<Transform>("Haritalar/"+yolName+"/Evler");
        SpawnPool kpool = PoolManager.Pools.Create("Evler");
        for (int i = 0; i < yprefabs.Length; i++)
        {
            Evler.Add(yprefabs[i]);
            kpool.CreatePrefabPool(new PrefabPool(yprefabs[i])
            {
                preloadAmount = 2,
                limitInstances = false,
            });
        }
        yprefabs = Resources.LoadAll<Transform>("Haritalar/"+yolName+"/Yollar");
        SpawnPool ypool = PoolManager.Pools.Create("Yollar");
        for (int i = 0; i < yprefabs.Length; i++)
        {
            Roads.Add(yprefabs[i]);
            ypool.CreatePrefabPool(new PrefabPool(yprefabs[i])
            {
                preloadAmount = 2,
                limitInstances = false
            });
        }
        yprefabs = Resources.LoadAll<Transform>("Haritalar/"+yolName+"/Cevre");
        SpawnPool cpool = PoolManager.Pools.Create("Cevre");
        for (int i = 0; i < yprefabs.Length; i++)
        {
            Cevre.Add(yprefabs[i]);
            cpool.CreatePrefabPool(new PrefabPool(yprefabs[i])
            {
                preloadAmount = 2,
                limitInstances = false
            });
        }
        yprefabs = Resources.LoadAll<Transform>("Haritalar/" + yolName + "/Daglar");
        SpawnPool dpool = PoolManager.Pools.Create("Dag");
        for (int i = 0; i < yprefabs.Length; i++)
        {
            // Mountain prefabs are appended to Evler as well, so the random house picks in
            // SpawnRoad and CevreCor can choose them; their own "Dag" pool is capped at one each.
            Evler.Add(yprefabs[i]);
            dpool.CreatePrefabPool(new PrefabPool(yprefabs[i])
            {
                preloadAmount = 1,
                limitInstances = true,
                limitAmount = 1
            });
        }
        this.spawnedObjects = new List<SpawnedInfo>();
        Tuzaklar = new List<Transform>();
        // Seeds three entries so TuzakSpawn can assign Tuzaklar[sira % 3] by index; this needs at
        // least one prefab under Daglar or the index throws.
        Tuzaklar.Add(yprefabs[0]);
        Tuzaklar.Add(yprefabs[0]);
        Tuzaklar.Add(yprefabs[0]);
    }
    void Start()
    {
        // Resets the game-over freeze, since a trap hit sets timeScale to 0.
        Time.timeScale = 1;
        // Places segments 0 and 1 and traps 0 and 1; every later segment and trap comes from
        // TriggerEnt, two ahead of the one just passed.
        SpawnRoad(0);
        SpawnRoad(1);
        TuzakSpawn(0);
        TuzakSpawn(1);
    }
    void OnDisable()
    {
        // Despawns every pool's instances and destroys every pool except "SpawnCars"; OnDestroy
        // repeats the same pass.
        foreach(KeyValuePair<string, SpawnPool> kvp in PoolManager.Pools)
        {
        kvp.Value.DespawnAll();

        if (kvp.Value.name == "SpawnCars" || kvp.Value == null)
            continue;

        PoolManager.Pools.Destroy(kvp.Value.name);
        }
    } 
    void OnDestroy()
    {
        foreach(KeyValuePair<string, SpawnPool> kvp in PoolManager.Pools)
        {
        kvp.Value.DespawnAll();

        if (kvp.Value.name == "SpawnCars" || kvp.Value == null)
            continue;

        PoolManager.Pools.Destroy(kvp.Value.name);
        }
    }
    /// <summary>
    /// Places segment number sira at z = sira * 169.5 on map 0, or sira * 168.5 on map 1, and
    /// records it in slot sira % 3. For example, sira 4 on map 0 goes to z 678 in slot 1.
    /// </summary>
    private void SpawnRoad(int sira)
    {
        if (Map == 0)
        {
            int randoms = UnityEngine.Random.Range(0, Instance.Roads.Count);
            AddSpawned(sira % 3, "Yollar", PoolManager.Pools["Yollar"].Spawn(Instance.Roads[randoms], new Vector3(0, 0, sira * (169.5f)), new Quaternion()));
            randoms = UnityEngine.Random.Range(0, Instance.Evler.Count);
            // House and environment prefabs spawn at the road's own origin, so each covers the
            // whole segment.
            AddSpawned(sira % 3, "Evler", PoolManager.Pools["Evler"].Spawn(Instance.Evler[randoms], new Vector3(0, 0, sira * (169.5f)), new Quaternion()));
            randoms = UnityEngine.Random.Range(0, Instance.Cevre.Count);
            AddSpawned(sira % 3, "Cevre", PoolManager.Pools["Cevre"].Spawn(Instance.Cevre[randoms], new Vector3(0, 0, sira * (169.5f)), new Quaternion()));
        }
        else if (Map == 1)
        {
            int randoms = UnityEngine.Random.Range(0, Instance.Roads.Count);
            AddSpawned(sira % 3, "Yollar", PoolManager.Pools["Yollar"].Spawn(Instance.Roads[randoms], new Vector3(0, 0, sira * (168.5f)), new Quaternion()));
            // The road must be recorded first, because CevreCor reads the slot's Road position.
            this.CevreYarat(sira);
        }
    }
    public void TriggerEnt(Collider col)
    {
        // Dispatches on collider name and tag; the "Gecti" and "Tuzak" checks run even after a
        // "Son" or "Cevirme" match.
        if (col.name == "Cevirme")
        {
            OyunManager.Instance.CevirmeGecti();
        }
        else if (col.name == "Son")
        {
            if (Map == 0)
            {
                // Slot recycling runs like this: at seviye 0, slot 0 (segment 0) is freed and
                // segment 2 fills slot 2. At seviye 1, slot 1 is freed and segment 3 reuses slot
                // 0, so at most three segments are live.
                PoolManager.Pools["Yollar"].Despawn(this.spawnedObjects[this.seviye % 3].Road);
                PoolManager.Pools["Evler"].Despawn(this.spawnedObjects[this.seviye % 3].Ev);
                // On map 0 a slot holds exactly one environment instance, added by SpawnRoad, so
                // only index 0 is despawned.
                PoolManager.Pools["Cevre"].Despawn(this.spawnedObjects[this.seviye % 3].Cevre[0]);
                // Clearing rather than replacing keeps the same list object, which AddSpawned and
                // CevreCor add to later.
                this.spawnedObjects[this.seviye % 3].Cevre.Clear();
                this.SpawnRoad(this.seviye + 2);
                this.seviye++;
            }
            else if (Map == 1)
            {
                PoolManager.Pools["Yollar"].Despawn(this.spawnedObjects[this.seviye % 3].Road);
                for (int i = 0; i < this.spawnedObjects[this.seviye % 3].Cevre.Count; i++)
                {
                    PoolManager.Pools["Cevre"].Despawn(this.spawnedObjects[this.seviye % 3].Cevre[i]);
                }
                this.spawnedObjects[this.seviye % 3].Cevre.Clear();
                this.SpawnRoad(this.seviye + 2);
                this.seviye++;
            }
            
        }
        if (col.name.StartsWith("Gecti"))
        {
            // Frees the trap just passed, awards 100 points, and spawns trap tseviye + 2. With
            // tseviye 0, slot 0 is freed and trap 2 goes into slot 2.
            PoolManager.Pools["Tuzak"].Despawn(Tuzaklar[tseviye % 3]);
            SpawnCars.Instance.PuanVer(100);
            TuzakSpawn(tseviye + 2);
            tseviye++;
        }
        // A trap collision ends the run unless OyunManager.GucBas is true; timeScale 0 freezes
        // time-scaled updates.
        if (col.CompareTag("Tuzak") && OyunManager.Instance.GucBas == false)
        {

            GameOV.SetActive(true);
            Time.timeScale = 0;
        }
    }
    #endregion
    #region Cevre Yarat
    private void CevreYarat(int sira)
    {
        StartCoroutine(CevreCor(sira));
    }
    private IEnumerator CevreCor(int sira)
    {
        yield return new WaitForEndOfFrame();//Bir denmkare sonra muhitte ev oolmuş olacaktır.
        // Integer Random.Range excludes its upper bound, so 10 to 19 pieces are placed.
        int randoms = UnityEngine.Random.Range(10, 20);//Etrafa Rasgele Çevre nesneleri koyulacaktır.
        for (int i = 0; i < randoms; i++)
        {
            int randomss = UnityEngine.Random.Range(-10, 10);//X e  ngeden gelmemesi için 13 ekliyoruz.
            // Range gives -10..9, so x ends up in -23..-14 or 13..22; for example -1 becomes -14
            // and 0 becomes 13, which leaves the road band clear.
            randomss = randomss < 0 ? randomss - 13 : randomss + 13;
            // The z offset of 0..168 spreads pieces along the segment starting from the road's
            // origin.
            Vector3 CevrePos = new Vector3(randomss, 0.12f, Instance.spawnedObjects[sira % 3].Road.position.z + (UnityEngine.Random.Range(0, 169)));
            randomss = UnityEngine.Random.Range(0, Instance.Cevre.Count);
            Instance.spawnedObjects[sira % 3].Cevre.Add(PoolManager.Pools["Cevre"].Spawn(Instance.Cevre[randomss], CevrePos, Quaternion.identity));
        }

        yield return new WaitForEndOfFrame();//İlde ilk spawn edilen binalar yerde olmasını sağlamak için muhitte ev olduğunda spawnladık.
        Transform go;
        // Four large pieces go at x of ±100 and z offsets of +35 and +130, each with a random yaw;
        // every spawn retries with a new random prefab until it returns non-null.
        do
        {
            go = PoolManager.Pools["Cevre"].Spawn(Instance.Evler[UnityEngine.Random.Range(0, Instance.Evler.Count)], new Vector3(-100, -1, Instance.spawnedObjects[sira % 3].Road.position.z + 35), Quaternion.Euler(0, UnityEngine.Random.Range(1, 360f), 0));
        } while (go == null);
        Instance.spawnedObjects[sira % 3].Cevre.Add(go);
        do
        {
            go = PoolManager.Pools["Cevre"].Spawn(Instance.Evler[UnityEngine.Random.Range(0, Instance.Evler.Count)], new Vector3(-100, -1, Instance.spawnedObjects[sira % 3].Road.position.z + 130), Quaternion.Euler(0, UnityEngine.Random.Range(1, 360f), 0));
        } while (go == null);
        Instance.spawnedObjects[sira % 3].Cevre.Add(go);
        do
        {
            go = PoolManager.Pools["Cevre"].Spawn(Instance.Evler[UnityEngine.Random.Range(0, Instance.Evler.Count)], new Vector3(100, -1, Instance.spawnedObjects[sira % 3].Road.position.z + 35), Quaternion.Euler(0, UnityEngine.Random.Range(1, 360f), 0));
        } while (go == null);
        Instance.spawnedObjects[sira % 3].Cevre.Add(go);
        do
        {
            go = PoolManager.Pools["Cevre"].Spawn(Instance.Evler[UnityEngine.Random.Range(0, Instance.Evler.Count)], new Vector3(100, -1, Instance.spawnedObjects[sira % 3].Road.position.z + 130), Quaternion.Euler(0, UnityEngine.Random.Range(1, 360f), 0));
        } while (go == null);
        Instance.spawnedObjects[sira % 3].Cevre.Add(go);
    }
    #endregion
    /// <summary>
    /// Places trap number sira at z = 160 + sira * 60 plus 25–40, so trap 0 falls in 185–200 and
    /// trap 1 in 245–260. The spawn retries with another random prefab until it returns non-null.
    /// </summary>
    public void TuzakSpawn(int sira)
    {
        Transform tuzaks;
        do
        {
            int randoms = UnityEngine.Random.Range(0, Instance.Tuzak.Count);
            tuzaks = PoolManager.Pools["Tuzak"].Spawn(Instance.Tuzak[randoms], new Vector3(0, 0, 160 + sira * 60 + UnityEngine.Random.Range(25f, 40f)), Quaternion.identity);
        } while (tuzaks == null);
        Instance.Tuzaklar[sira % 3] = tuzaks;
        // Pickups sit 3 units past the window start, ahead of the trap; for sira 1 that is z 223.
        Vector3 pos = new Vector3(0, 0, 160 + sira * 60 + 3);
        // A tank appears with 1 in 6 odds; a magnet is tried only when no tank spawns, 1 in 7, for
        // 5/42 overall. A coin is always added.
        if (UnityEngine.Random.Range(0, 6) == 5)
        {
            TankSpawn(pos);
        }
        else if (UnityEngine.Random.Range(0, 7) == 5)
        {
            MagnetSpawn(pos);
        }
        CoinSpawn(pos);
    }
    private void CoinSpawn(Vector3 pos)
    {
        // Picks one of the four lanes; all pickups share height 0.8.
        pos.x = CoinPos[UnityEngine.Random.Range(0, CoinPos.Length)];
        pos.y = 0.8f;
        PoolManager.Pools["Coinler"].Spawn(Coin, pos, Quaternion.identity);
    }
    private void MagnetSpawn(Vector3 pos)
    {
        pos.x = CoinPos[UnityEngine.Random.Range(0, CoinPos.Length)];
        pos.y = 0.8f;
        PoolManager.Pools["Coinler"].Spawn(Magnet, pos, Quaternion.identity);
    }
    private void TankSpawn(Vector3 pos)
    {
        pos.x = CoinPos[UnityEngine.Random.Range(0, CoinPos.Length)];
        pos.y = 0.8f;
        // The tank keeps its prefab rotation, while coins and magnets use identity.
        PoolManager.Pools["Coinler"].Spawn(Tank, pos, Tank.rotation);
    }
    /// <summary>
    /// Adds at most one empty slot per call, so slots must first be filled in order 0, 1, 2, which
    /// the sequence of segment numbers ensures. An unrecognized tip changes nothing beyond that
    /// added slot.
    /// </summary>
    public void AddSpawned(int sira, string tip, Transform obje)
    {
        if (sira >= spawnedObjects.Count)
            spawnedObjects.Add(new SpawnedInfo() { Cevre = new List<Transform>() });

        switch (tip)
        {
            case "Evler":
                spawnedObjects[sira] = new SpawnedInfo
                {
                    Road = spawnedObjects[sira].Road,
                    Ev = obje,
                    Cevre = spawnedObjects[sira].Cevre
                };
                break;
            case "Yollar":
                spawnedObjects[sira] = new SpawnedInfo
                {
                    Road = obje,
                    Ev = spawnedObjects[sira].Ev,
                    Cevre = spawnedObjects[sira].Cevre
                };
                break;
            case "Cevre":
                spawnedObjects[sira].Cevre.Add(obje);
                break;
        }
    }
    /// <summary>
    /// These three handlers save a bool under "TuzakTg", "CevreTg" or "CBTg" through
    /// RCC_PlayerPrefsX; nothing here reads them back.
    /// </summary>
    public void TuzakToogle(bool tr)
    {
        RCC_PlayerPrefsX.SetBool("TuzakTg", tr);
    }
    public void CevreToogle(bool tr)
    {
        RCC_PlayerPrefsX.SetBool("CevreTg", tr);
    }
    public void CoinBoostToogle(bool tr)
    {
        RCC_PlayerPrefsX.SetBool("CBTg", tr);
    }
}
