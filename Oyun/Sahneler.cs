/*
 * Builds in code the blank prefabs, blank clips and three scenes the game's scripts expect. Kur
 * makes the shared prefabs and clips once, keeps them in static fields and registers Loading,
 * AnaMenu and Single by scene name, so it must run before any of those scenes is built. The scene
 * methods add each script and hand it those shared objects, and Doldur fills whatever UI fields
 * remain with child objects named after the fields, so field names become object names that
 * commands can find.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The editor's part: the blank placeholder assets and the three scenes, with the fields the scripts read.
public static class Sahneler
{
    /// <summary>
    /// Shared by every scene built later: each scene gets these same objects, not copies.
    /// </summary>
    static Transform[] arabalar;
    static Transform tuzak, coin, coinEfekt, tank, tankEfekt, magnet, countDown, siralamaFab;
    static AudioClip montaj, coinSes, sirenSes;

    public static void Kur()
    {
        // The trap carries the Tuzak tag and a child Gecti, the road a child Son, each with its
        // own collider.
        tuzak = Prefab("Tuzak", "Tuzak", "Gecti");
        Transform yol = Prefab("Yol", "Untagged", "Son"), ev = Prefab("Ev"), agac = Prefab("Agac"), dag = Prefab("Dag");
        agac.gameObject.AddComponent<Culling>();
        // The same pieces are registered for both maps, so Sehir and Otoban differ only in their
        // paths.
        Resources.Ekle("Haritalar/Tuzak", tuzak.gameObject);
        foreach (string harita in new[] { "Sehir", "Otoban" })
        {
            Resources.Ekle("Haritalar/" + harita + "/Yollar", yol.gameObject);
            Resources.Ekle("Haritalar/" + harita + "/Evler", ev.gameObject);
            Resources.Ekle("Haritalar/" + harita + "/Cevre", agac.gameObject);
            Resources.Ekle("Haritalar/" + harita + "/Daglar", dag.gameObject);
        }
        Resources.Ekle("Muzikler", Ses("Muzik1", 20), Ses("Muzik2", 30));
        montaj = Ses("Montaj", 1); coinSes = Ses("CoinSes", 1); sirenSes = Ses("Siren", 2);
        coin = Prefab("Coin", "Coin"); tank = Prefab("Tank", "Tank"); magnet = Prefab("Magnet", "Magnet");
        coinEfekt = Prefab("CoinEfekt"); tankEfekt = Prefab("TankEfekt"); countDown = Prefab("CountDown");
        siralamaFab = Prefab("SiralamaFab");
        foreach (string ad in new[] { "Sira", "Isim", "Puan" }) Yeni(ad, siralamaFab).AddComponent<Text>();
        arabalar = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject araba = Yeni("Araba" + i);
            // The RCC stub's Update and SpawnCars.ArabaSpawnla both use the car's Rigidbody, so
            // each car needs one.
            araba.AddComponent<Rigidbody>();
            araba.AddComponent<RCC_CarControllerV3>().maxspeed = 180 + 40 * i;
            // Doldur gives the car children sesler, kalkan, magnet and Plaka for CarControls'
            // fields.
            CarControls cc = Doldur(araba.AddComponent<CarControls>());
            cc.sesler.AddComponent<AudioSource>();
            cc.kalkan.SetActive(false);
            cc.magnet.SetActive(false);
            arabalar[i] = araba.transform;
        }
        // Keys are scene names, each mapped to the method that builds that scene.
        SceneManager.Kurucular["Loading"] = Loading;
        SceneManager.Kurucular["AnaMenu"] = AnaMenu;
        SceneManager.Kurucular["Single"] = Single;
    }

    static void Loading()
    {
        SpawnCars sc = Yeni("SpawnCars").AddComponent<SpawnCars>();
        // Car i is named Sahin or Dogan and has its own empty Susps, which PlayerJSonData.Ekle
        // later shares with a new save record.
        sc.Arabalar = arabalar.Select((p, i) => new ArabaBilgi { Model = new[] { "Sahin", "Dogan" }[i], Prefab = p, Suspansiyon = new Susps() }).ToArray();
        SoundManager sm = Yeni("SoundManager").AddComponent<SoundManager>();
        sm.LSes = new List<SoundManager.LSesler>();
        sm.Montaj = montaj;
        Doldur(Yeni("Loading").AddComponent<global::Loading>()).DilSec.SetActive(false);
        Kamera();
    }

    static void AnaMenu()
    {
        Kamera();
        MenuManager mm = Yeni("MenuManager").AddComponent<MenuManager>();
        mm.Menuler = new StringMyClassDictionary();
        mm.Butonlar = new StringMyClassDictionary();
        // Per Menu value, an inactive menu object named after it and a button named with Buton
        // added, e.g. Market and MarketButon, both under MenuManager and stored by that value.
        foreach (Menu m in Enum.GetValues(typeof(Menu)))
        {
            mm.Menuler[m] = Yeni(m.ToString(), mm.transform, false);
            GameObject b = Yeni(m + "Buton", mm.transform);
            b.AddComponent<Image>();
            b.AddComponent<Button>();
            b.AddComponent<MenuButon>().ButonMenu = m;
            mm.Butonlar[m] = b;
        }
        Doldur(mm.Menuler[Menu.PistSec].AddComponent<PistSec>());
        Market market = mm.Menuler[Menu.Market].AddComponent<Market>();
        market.Fiyatlar = Enumerable.Range(0, 4).Select(i => Yeni("Fiyat" + i, market.transform).AddComponent<TextMeshProUGUI>()).ToArray();
        GameObject bilgi = Yeni("BilgiPanel");
        bilgi.AddComponent<BilgiPanel>();
        Yeni("Satir1", bilgi.transform).AddComponent<TextMeshProUGUI>();
        Yeni("Satir2", bilgi.transform).AddComponent<TextMeshProUGUI>();
        Doldur(Yeni("OnayPanel").AddComponent<OnayPanel>());
        PhpSQL php = Doldur(Yeni("PhpSQL").AddComponent<PhpSQL>());
        Yeni("Text", php.GirisIsim.transform).AddComponent<Text>();
        php.SiralamaFab = siralamaFab;
        php.SiralamaParent = Yeni("SiralamaParent", php.transform).transform;
        // Two slots, Slot0 and Slot1, each an Image with a Tarih text child.
        php.Slots = new Image[2];
        for (int i = 0; i < 2; i++)
        {
            php.Slots[i] = Yeni("Slot" + i, php.transform).AddComponent<Image>();
            Yeni("Tarih", php.Slots[i].transform).AddComponent<Text>();
        }
        Doldur(Yeni("BizeYaz").AddComponent<BizeYaz>());
        Doldur(Yeni("Anaveriler").AddComponent<Anaveriler>()).ArabaYeri = Yeni("ArabaYeri").transform;
        Doldur(Yeni("Plaka", null, false).AddComponent<Plaka>());
        Doldur(Yeni("Camber", null, false).AddComponent<Camber>());
    }

    static void Single()
    {
        Kamera().gameObject.AddComponent<RCC_Camera>();
        Transform spawnYeri = Yeni("SpawnYeri").transform;
        Transform canvas = Yeni("Canvas").transform;
        GameOver gameOver = Doldur(Yeni("GameOver", canvas, false).AddComponent<GameOver>());
        gameOver.Uyari.SetActive(false);
        gameOver.DevamR.AddComponent<Button>();
        Doldur(Yeni("Mola", canvas, false).AddComponent<Mola>());
        OyunManager om = Yeni("OyunManager").AddComponent<OyunManager>();
        // With canvas given, OyunManager's UI children go under the canvas instead of under
        // OyunManager.
        Doldur(om, canvas);
        om.SirenK.gameObject.SetActive(false);
        om.SirenM.gameObject.SetActive(false);
        om.Guc.gameObject.AddComponent<RCC_UIController>();
        om.Guc1.gameObject.AddComponent<RCC_UIController>();
        // Doldur does not fill RCC_UIController fields, so Sag and Sol are set here.
        om.Sag = Yeni("Sag", canvas).AddComponent<RCC_UIController>();
        om.Sol = Yeni("Sol", canvas).AddComponent<RCC_UIController>();
        om.SpawnYeri = spawnYeri;
        om.Canvas = canvas;
        om.CountDown = countDown;
        om.CoinSes = coinSes;
        om.SirenSound = sirenSes;
        RoadSpawn rs = Yeni("RoadSpawn").AddComponent<RoadSpawn>();
        rs.GameOV = gameOver.gameObject;
        rs.Coin = coin; rs.CoinEfekt = coinEfekt; rs.Tank = tank; rs.TankEfekt = tankEfekt; rs.Magnet = magnet;
        // A collider named Cevirme that the temas command can find.
        Yeni("Cevirme").AddComponent<Collider>();
    }

    /// <summary>
    /// The object is switched off only after it is parented; components the caller adds later to an
    /// inactive object wait for its activation before their Awake runs.
    /// </summary>
    static GameObject Yeni(string ad, Transform ust = null, bool aktif = true)
    {
        var go = new GameObject(ad);
        if (ust != null) go.transform.SetParent(ust);
        go.SetActive(aktif);
        return go;
    }

    static Camera Kamera()
    {
        GameObject kamera = Yeni("Main Camera");
        kamera.tag = "MainCamera";
        return kamera.AddComponent<Camera>();
    }

    // A placeholder prefab with a collider, made outside any scene; its children carry colliders too.
    static Transform Prefab(string ad, string tag = "Untagged", params string[] cocuklar)
    {
        GameObject go = Yeni(ad);
        go.tag = tag;
        go.AddComponent<Collider>();
        foreach (string c in cocuklar) Yeni(c, go.transform).AddComponent<Collider>();
        return go.transform;
    }

    /// <summary>
    /// Mono at 44100 Hz, so saniye × 44100 samples make saniye seconds: Ses("Siren", 2) is 88200
    /// samples, 2 s.
    /// </summary>
    static AudioClip Ses(string ad, int saniye) { return AudioClip.Create(ad, saniye * 44100, 1, 44100, false); }

    static readonly Type[] arayuz = { typeof(Text), typeof(TextMeshProUGUI), typeof(TextMeshPro), typeof(Image), typeof(Button), typeof(InputField), typeof(Dropdown), typeof(GameObject) };

    // Fills a component's empty UI fields with children named after them.
    static T Doldur<T>(T c, Transform ust = null) where T : Component
    {
        // Only T's public instance fields count, and fields already set stay as they are; a
        // GameObject field gets the bare child, others a component of its type on it.
        foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.GetValue(c) == null && arayuz.Contains(f.FieldType))
            {
                // The child is named after the field and goes under ust when given, else under the
                // component's own object.
                GameObject go = Yeni(f.Name, ust ?? c.transform);
                f.SetValue(c, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
            }
        return c;
    }
}
