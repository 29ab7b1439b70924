/*
 * Runs Deneme command scripts against the account screens and checks the scene dumps, PlayerPrefs
 * and Sunucu.Program.Mesajlar. Baslat returns every ekran dump in one string, and splitting it on
 * "Sahne: " puts the first dump at index 1. YenidenBaslat shows what a fresh launch restores from
 * the stored prefs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Register, login, cloud save, leaderboard and feedback against the server stand-in.
public class SunucuTestleri
{
    /// <summary>
    /// Shared registration steps: Nick gets the given name, Sifre gets gizli, and PhpSQL.ButonBasti
    /// is called with false, where the login steps use true. The trailing separator lets further
    /// steps be appended directly.
    /// </summary>
    static string Kayit(string isim) { return "bekle 4; yaz Nick " + isim + "; yaz Sifre gizli; PhpSQL.ButonBasti false; "; }

    [Fact]
    public void J5_KayitOlur_AlinmisNickReddedilir()
    {
        string cikti = Deneme.Baslat(Kayit("j5") + "ekran; PhpSQL.CikisYap; PhpSQL.ButonBasti false; ekran");
        string[] ekran = cikti.Split("Sahne: ");
        Assert.Contains("PhpSQL/Isim: j5", ekran[1]);
        Assert.Contains("PhpSQL/Profil", ekran[1]);
        // Registering j5 again after logging out must show the taken-name message and leave the
        // profile closed.
        Assert.Contains("PhpSQL/Bilgi: Nick is taken", ekran[2]);
        Assert.DoesNotContain("PhpSQL/Profil", ekran[2]);
    }

    [Fact]
    public void J6_GirisYanlisSifreyiReddeder_DogruyuAlir_SonrakiAcilistaKendiliginden()
    {
        string cikti = Deneme.Baslat(Kayit("j6") + "PhpSQL.CikisYap; yaz Sifre yanlis; PhpSQL.ButonBasti true; ekran; yaz Sifre gizli; PhpSQL.ButonBasti true; ekran");
        string[] ekran = cikti.Split("Sahne: ");
        Assert.Contains("PhpSQL/Bilgi: Nick or password is wrong", ekran[1]);
        Assert.Contains("PhpSQL/Isim: j6", ekran[2]);
        Assert.Contains("PhpSQL/GirisIsim/Text: j6", ekran[2]);
        Assert.True(RCC_PlayerPrefsX.GetBool("Giris"));

        // A fresh launch must log j6 in from the prefs alone, and the file named by PLAYERPREFS
        // must never hold the password text.
        Assert.Contains("PhpSQL/Isim: j6", Deneme.YenidenBaslat("bekle 4; ekran"));
        Assert.Equal("j6", SpawnCars.Instance.SQLData.isim);
        Assert.DoesNotContain("gizli", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS")));

        // An older save kept the password itself.
        PlayerPrefs.SetString("sifre", "gizli");
        // With the sifre key present at launch, login still works and the test expects the file to
        // no longer contain the password.
        Assert.Contains("PhpSQL/Isim: j6", Deneme.YenidenBaslat("bekle 4; ekran"));
        Assert.DoesNotContain("gizli", File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS")));
    }

    [Fact]
    public void J7_CikisYapilir_SonrakiAcilistaGirisYok()
    {
        string cikti = Deneme.Baslat(Kayit("j7") + "PhpSQL.CikisYap; ekran");
        Assert.Contains("PhpSQL/GirisIsim/Text: LOGIN", cikti);
        Assert.Contains("PhpSQL/GirisKayit", cikti);
        Assert.DoesNotContain("PhpSQL/Profil", cikti);
        // Logout must clear both the isim key and the Giris flag, and either one left behind fails
        // this check.
        Assert.False(PlayerPrefs.HasKey("isim") || RCC_PlayerPrefsX.GetBool("Giris"));
        Assert.DoesNotContain("PhpSQL/Isim: j7", Deneme.YenidenBaslat("bekle 4; ekran"));
    }

    [Fact]
    public void J8_IkinciYuvayaKaydedilir_GiristenSonraGeriYuklenir()
    {
        string cikti = Deneme.Baslat(Kayit("j8") + "PhpSQL.SlotSec 1; PhpSQL.SaveLoad true; ekran; PhpSQL.CikisYap; PhpSQL.ButonBasti true");
        Assert.Matches(@"PhpSQL/Slot1/Tarih: \d\d/\d\d/\d{4}", cikti);
        // Para is overwritten after the re-login, so reading 1000 afterwards proves the value came
        // from slot 1.
        SpawnCars.Instance.PlayerInfo.Para = 1;
        cikti = Deneme.Komut("PhpSQL.SlotSec 1; PhpSQL.SaveLoad false; ekran");
        Assert.Contains("Anaveriler/Para: 1000", cikti);
        Assert.Equal(0, SpawnCars.Instance.PlayerInfo.JIndex(0).Index);
    }

    [Fact]
    public void J9_SiralamaVeEnIyiler()
    {
        string cikti = Deneme.Baslat(Kayit("j9") + "PhpSQL.SkorYolla j9 900000; PhpSQL.SkorlariYukle; PhpSQL.CikisYap; PhpSQL.ButonBasti true; bekle 0.1; ekran");
        // Each score entry is the name and score joined by a question mark; 900000 must be first,
        // hence Sira 1.
        Assert.Equal("j9?900000", SpawnCars.Instance.SkorList[0]);
        Assert.Contains("PhpSQL/Sira: 1", cikti);
        Assert.Contains("PhpSQL/SiralamaParent/SiralamaFab/Isim: j9", cikti);
        Assert.Contains("PhpSQL/SiralamaParent/SiralamaFab/Puan: 900000", cikti);
    }

    [Fact]
    public void J10_GeriBildirim_BosGitmez_IsimVeKonuGider()
    {
        // Mesajlar outlives a single test, so only entries added after this count are compared.
        int once = Sunucu.Program.Mesajlar.Count;
        // The first Gonder has an empty Yazi and must send nothing; the second runs before login,
        // so it carries isimsiz and no topic.
        string cikti = Deneme.Baslat("bekle 4; yaz Yazi; BizeYaz.Gonder; yaz Yazi selam; BizeYaz.Gonder; " + Kayit("j10") + "yaz Konu 2; yaz Yazi merhaba dunya; BizeYaz.Gonder; ekran");
        Assert.Equal(new[] { "isimsiz [konu -]: selam", "j10 [konu 2]: merhaba dunya" }, Sunucu.Program.Mesajlar.GetRange(once, Sunucu.Program.Mesajlar.Count - once));
        Assert.Contains("BilgiPanel/Satir1: Thanks for feedback!", cikti);
    }
}
