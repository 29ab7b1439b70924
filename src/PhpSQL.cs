/*
 * Talks to a PHP score server through `WWW` GET requests run as coroutines: login, registration,
 * score posting, leaderboard fetches and two save slots. Each request sends a `hash` parameter,
 * the `Md5Sum` of its values joined in a fixed order with `secretKey` last. Results flow into
 * `SpawnCars.Instance.SQLData` and `PlayerInfo` and into the UI texts. Login state lives in the
 * PlayerPrefs keys "isim" and "sifre" and in the RCC_PlayerPrefsX flag "Giris", and `Start`
 * replays a stored login. Leaderboard rows come from the "Siralama" pool that `Start` creates, so
 * `Siralama100` needs `Start` to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class PhpSQL : MonoBehaviour
{
	/// <summary>
	/// Lazily falls back to `FindObjectOfType` when `Awake` has not yet set the field; if no PhpSQL
	/// exists it logs an error and returns null.
	/// </summary>
	public static PhpSQL Instance
	{
		get
		{
			if (instance)
			{
				return instance;
			}

			instance = FindObjectOfType<PhpSQL>();

			if (instance == null) Debug.LogError("PhpSQL Yok");

			return instance;
		}
	}

	/// <summary>
	/// Set by the first PhpSQL to wake; any later one destroys its own GameObject in `Awake`.
	/// </summary>
	private static PhpSQL instance;
	public static string highscoreURL = "http://203.0.113.10/scores/display.php";
	public static string addScoreURL = "http://203.0.113.10/scores/addscore.php?";
	public static string LoginURL = "http://203.0.113.10/scores/login.php?";
	public static string regURL = "http://203.0.113.10/scores/register.php?";
	public static string saveURL = "http://203.0.113.10/scores/save.php?";
	public static string coinURL = "http://203.0.113.10/scores/addcoin.php?";
	public static string BizeyazURL = "http://203.0.113.10/scores/bizeyaz.php?";
	/// <summary>
	/// Appended last to every value string that a request hashes, so changing the order of the
	/// joined parts changes every hash.
	/// </summary>
	public static readonly string secretKey = "SECRET_KEY_PLACEHOLDER"; // Hash

	public Button GirisIsim;
	public Text Bilgi;
	public InputField Nick;
	public InputField Sifre;
	public GameObject GirisKayit;
	public GameObject Profil;
	public Transform SiralamaFab;
	public Transform SiralamaParent;
	public Text Isim;
	public Text Best;
	public Text Sira;
	public Text ToplamO;
	/// <summary>
	/// One entry per save slot, indexed by `slot`; each slot's child 0 Text shows that slot's save
	/// timestamp or an empty marker.
	/// </summary>
	public Image[] Slots;
	/// <summary>
	/// 0 selects `SQLData.save`; any other value selects `save2`.
	/// </summary>
	private int slot;

	void Awake()
	{
		if (instance == null) { instance = this; } else { Destroy(gameObject); }
		// Cleared on every load, so "Giris" is true only after a login or registration succeeds in
		// this session.
		RCC_PlayerPrefsX.SetBool("Giris", false);
	}

	void Start()
	{
		// The pool must exist before `Siralama100` spawns rows into it.
		PoolManager.Pools.Create("Siralama");
		PoolManager.Pools["Siralama"].CreatePrefabPool(new PrefabPool(SiralamaFab));
		// The password is kept as its hash; an older save that kept the password itself is hashed here.
		string sifre = PlayerPrefs.GetString("sifre");
		// `Md5Sum` always returns 32 characters, so a stored value of that length is taken as
		// already hashed and is not hashed again.
		if (PlayerPrefs.HasKey("isim")) StartCoroutine(GirisYaptir(PlayerPrefs.GetString("isim"), sifre.Length == 32 ? sifre : MD5Test.Md5Sum(sifre)));
		GirisKayit.SetActive(true);
		Profil.SetActive(false);
	}

	public void SkorlariYukle() { StartCoroutine(GetScores()); }
	public void SkorYolla(string isim, int skor) { StartCoroutine(PostScores(isim, skor)); }

	public void SlotSec(int slot)
	{
		// Turns the old slot green and the new one red; a slot index outside `Slots` throws before
		// or after `slot` is updated.
		Slots[this.slot].color = Color.green;
		this.slot = slot;
		Slots[slot].color = Color.red;
	}

	public void SaveLoad(bool save)
	{
		if (save)
		{
			// Saves are stored as "timestamp|json": `Split('|')[0]` is the label shown on the slot
			// and `[1]` is the `PlayerInfo` JSON.
			if (slot == 0)
				SpawnCars.Instance.SQLData.save = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "|" + JsonUtility.ToJson(SpawnCars.Instance.PlayerInfo);
			else
				SpawnCars.Instance.SQLData.save2 = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "|" + JsonUtility.ToJson(SpawnCars.Instance.PlayerInfo);

			StartCoroutine(SaveLoadSQL());
		}
		else
		{
			if (slot == 0)
			{
				// Strings of 10 characters or fewer count as no save, and `PlayerInfo` is then
				// left as it is.
				if (SpawnCars.Instance.SQLData.save.Length > 10)
				{
					SpawnCars.Instance.PlayerInfo = JsonUtility.FromJson<PlayerJSonData>(SpawnCars.Instance.SQLData.save.Split('|')[1]);
				}
			}
			else if (SpawnCars.Instance.SQLData.save2.Length > 10)
			{
				SpawnCars.Instance.PlayerInfo = JsonUtility.FromJson<PlayerJSonData>(SpawnCars.Instance.SQLData.save2.Split('|')[1]);
			}

			// Called with zero after every load, whether or not a slot was applied.
			Anaveriler.Instance.ParaVer(0, false);
			Anaveriler.Instance.CoinVer(0, false);
		}
	}

	IEnumerator SaveLoadSQL()
	{
		string save = slot == 0 ? SpawnCars.Instance.SQLData.save : SpawnCars.Instance.SQLData.save2;
		// Signs the save text, the slot number, the stored name and the key, in that order.
		string hash = MD5Test.Md5Sum(save + slot + PlayerPrefs.GetString("isim") + secretKey);
		string post_url = saveURL + "save=" + WWW.EscapeURL(save) + "&slot=" + slot + "&isim=" + WWW.EscapeURL(PlayerPrefs.GetString("isim")) + "&hash=" + hash;

		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done

		// A transport error, or a body that contains "hata" anywhere, counts as failure. Only on
		// success is the label set, and it uses a fresh clock reading, which can differ from the
		// timestamp inside the saved string.
		if (hs_post.error != null || hs_post.text.Contains("hata"))
		{
			print("Veritabanina baglanirken hata olustu. || " + hs_post.error);
			Bilgi.text = "Veritabanına bağlanılamadı. Tekrar deneyin.";
		}
		else
		{
			Slots[slot].transform.GetChild(0).GetComponent<Text>().text = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
		}
	}

	/// <summary>
	/// `true` logs in with the hashed password, but only when both fields are non-empty; `false`
	/// registers with no empty check.
	/// </summary>
	public void ButonBasti(bool giris)
	{
		if (giris)
		{
			if (!string.IsNullOrEmpty(Nick.text) && !string.IsNullOrEmpty(Sifre.text))
				StartCoroutine(GirisYaptir(Nick.text, MD5Test.Md5Sum(Sifre.text)));
		}
		else
		{
			StartCoroutine(KayitYaptir(Nick.text, Sifre.text));
		}
	}

	/// <summary>
	/// Drops the stored credentials and the server data, then rebuilds local data through
	/// `LoadJsonData`.
	/// </summary>
	public void CikisYap()
	{
		GirisKayit.SetActive(true);
		Profil.SetActive(false);
		PlayerPrefs.DeleteKey("isim");
		PlayerPrefs.DeleteKey("sifre");
		SpawnCars.Instance.SQLData = new mySQLData();
		SpawnCars.Instance.LoadJsonData();
		RCC_PlayerPrefsX.SetBool("Giris", false);
		GirisIsim.transform.GetChild(0).GetComponent<Text>().text = RCC_PlayerPrefsX.GetBool("Dil") ? "Giris Yap" : "LOGIN";
	}

	IEnumerator KayitYaptir(string isim, string sifre)
	{
		Bilgi.text = "Kayıt ediliyor...";
		// Stored before the request; it is removed only when the name is taken, so a connection
		// error leaves it in place.
		PlayerPrefs.SetString("sifre", MD5Test.Md5Sum(sifre));
		// Signs the name, the hashed password and the key; the local best score and coins are sent
		// as the new account's values.
		string hash = MD5Test.Md5Sum(isim + MD5Test.Md5Sum(sifre) + secretKey);
		string post_url = regURL + "isim=" + WWW.EscapeURL(isim) + "&sifre=" + MD5Test.Md5Sum(sifre)
		+ "&score=" + SpawnCars.Instance.PlayerInfo.EnPuan + "&coin=" + SpawnCars.Instance.PlayerInfo.Coin
		+ "&hash=" + hash;

		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		Debug.Log(hs_post.text);

		// Checked in this order: failure, then "kmevcut", then "basarili"; a body matching none
		// leaves only the "Kayıt ediliyor..." text.
		if (hs_post.error != null || hs_post.text.Contains("hata"))
		{
			Debug.Log("Veritabanina baglanirken hata olustu. || " + hs_post.error);
			Bilgi.text = RCC_PlayerPrefsX.GetBool("Dil") ? "Veritabanına bağlanılamadı. Tekrar deneyin." : "Database can't access. Please try again later";
		}
		else if (hs_post.text.Contains("kmevcut"))
		{
			PlayerPrefs.DeleteKey("sifre");
			Bilgi.text = RCC_PlayerPrefsX.GetBool("Dil") ? "Bu nick zaten kayıtlı" : "Nick is taken";
		}
		else if (hs_post.text.Contains("basarili"))
		{
			GirisIsim.transform.GetChild(0).GetComponent<Text>().text = isim;
			PlayerPrefs.SetString("isim", isim);
			GirisKayit.SetActive(false);
			Profil.SetActive(true);
			StartCoroutine(Siralama(isim));
			StartCoroutine(Siralama100());
			RCC_PlayerPrefsX.SetBool("Giris", true);
			Isim.text = isim;
			Best.text = SpawnCars.Instance.PlayerInfo.EnPuan.ToString();
			// A fresh `SQLData` has no saves yet, so both slot labels fall back to "Bos" when the
			// save strings are null or empty.
			SpawnCars.Instance.SQLData = new mySQLData();
			SpawnCars.Instance.SQLData.isim = isim;
			SpawnCars.Instance.SQLData.score = SpawnCars.Instance.PlayerInfo.EnPuan;
			Slots[0].transform.GetChild(0).GetComponent<Text>().text = !string.IsNullOrEmpty(SpawnCars.Instance.SQLData.save) ? SpawnCars.Instance.SQLData.save.Split('|')[0] : "Bos";
			Slots[1].transform.GetChild(0).GetComponent<Text>().text = !string.IsNullOrEmpty(SpawnCars.Instance.SQLData.save2) ? SpawnCars.Instance.SQLData.save2.Split('|')[0] : "Bos";
		}
	}

	/// <summary>
	/// `sifre` arrives already hashed; both `Start` and `ButonBasti` pass `Md5Sum` output.
	/// </summary>
	IEnumerator GirisYaptir(string isim, string sifre)
	{
		Bilgi.text = RCC_PlayerPrefsX.GetBool("Dil") ? "Giriş yapılıyor..." : "Login..";
		// Kept only if the server does not answer "ghata", which removes it again.
		PlayerPrefs.SetString("sifre", sifre);
		string hash = MD5Test.Md5Sum(isim + sifre + secretKey);
		string post_url = LoginURL + "isim=" + WWW.EscapeURL(isim) + "&sifre=" + sifre + "&hash=" + hash;

		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done

		// Tested before the generic check, because a body ending in "ghata" also ends with "hata".
		if (hs_post.text.Contains("ghata"))
		{
			PlayerPrefs.DeleteKey("sifre");
			RCC_PlayerPrefsX.SetBool("Giris", false);
			Bilgi.text = RCC_PlayerPrefsX.GetBool("Dil") ? "Nick veya şifre hatalı" : "Nick or password is wrong";
		}
		else if (hs_post.error != null || hs_post.text.EndsWith("hata"))
		{
			print("Veritabanina baglanirken hata olustu. || " + hs_post.error + hs_post.text);
			Bilgi.text = RCC_PlayerPrefsX.GetBool("Dil") ? "Veritabanına bağlanılamadı. Tekrar deneyin." : "Databese can't access. Please try again later";
			RCC_PlayerPrefsX.SetBool("Giris", false);
		}
		else
		{
			GirisIsim.transform.GetChild(0).GetComponent<Text>().text = isim;
			PlayerPrefs.SetString("isim", isim);
			SpawnCars.Instance.SQLData = new mySQLData();
			// Drops the first 3 characters and the last one before parsing the JSON; a
			// 10-character body leaves the 6 characters at indexes 3 to 8.
			SpawnCars.Instance.SQLData = JsonUtility.FromJson<mySQLData>(hs_post.text.Substring(3, hs_post.text.Length - 4));
			if (SpawnCars.Instance.SQLData.ekip == 1) ReklamAlim.Instance.ReklamKapat();
			
			// The password field is blanked in memory once the response has been parsed.
			SpawnCars.Instance.SQLData.sifre = string.Empty;
			Isim.text = isim;
			// Both sides end up with the larger best score: local 1200 and server 900 sets
			// `SQLData.score` to 1200, while local 500 and server 900 sets `EnPuan` to 900.
			if (SpawnCars.Instance.PlayerInfo.EnPuan < SpawnCars.Instance.SQLData.score)
				SpawnCars.Instance.PlayerInfo.EnPuan = SpawnCars.Instance.SQLData.score;
			else
				SpawnCars.Instance.SQLData.score = SpawnCars.Instance.PlayerInfo.EnPuan;
			Best.text = SpawnCars.Instance.SQLData.score.ToString();
			Slots[0].transform.GetChild(0).GetComponent<Text>().text = SpawnCars.Instance.SQLData.save != string.Empty ? SpawnCars.Instance.SQLData.save.Split('|')[0] : RCC_PlayerPrefsX.GetBool("Dil") ? "Bos" : "Empty";
			Slots[1].transform.GetChild(0).GetComponent<Text>().text = SpawnCars.Instance.SQLData.save2 != string.Empty ? SpawnCars.Instance.SQLData.save2.Split('|')[0] : RCC_PlayerPrefsX.GetBool("Dil") ? "Bos" : "Empty";
			StartCoroutine(Siralama(isim));
			GirisKayit.SetActive(false);
			Profil.SetActive(true);
			StartCoroutine(Siralama100());

			RCC_PlayerPrefsX.SetBool("Giris", true);
		}
	}

	IEnumerator Siralama(string isim)
	{
		// The body is split as "rank|total": part 0 goes to `Sira` and part 1 to `ToplamO`.
		WWW hs_get = new WWW(highscoreURL + "?isim=" + WWW.EscapeURL(isim));
		yield return hs_get;
		if (hs_get.error != null || hs_get.text.EndsWith("hata"))
			print("Skor siralarken hata: " + hs_get.error);
		else
		{
			string[] dizi = hs_get.text.Split('|');
			Sira.text = dizi[0];
			ToplamO.text = dizi[1];
		}
	}

	/// <summary>
	/// Parses "name?score" records separated by '|'; the loop skips the piece after the last '|'.
	/// </summary>
	IEnumerator Siralama100()
	{
		WWW hs_get = new WWW(highscoreURL);
		yield return hs_get;
		if (hs_get.error != null || hs_get.text.EndsWith("hata"))
			print("Skor siralarken hata: " + hs_get.error);
		else
		{
			SpawnPool spool = PoolManager.Pools["Siralama"];
			// Clears earlier rows so repeated calls do not stack entries.
			spool.DespawnAll();
			Transform temp;
			int sira = 1;
			string[] dizi = hs_get.text.Split('|');
			for (int i = 0; i < dizi.Length - 1; i++)
			{
				string[] dizi2 = dizi[i].Split('?');
				int puan;
				if (int.TryParse(dizi2[1], out puan))
				{
					// Entries with an unparsable score or a score below 1 are skipped without
					// taking a rank: "a?30|b?0|c?12|" gives rows 1 a 30 and 2 c 12.
					if (puan < 1) continue;
					temp = spool.Spawn(SiralamaFab, SiralamaParent);
					temp.GetChild(0).GetComponent<Text>().text = sira.ToString();
					temp.GetChild(1).GetComponent<Text>().text = dizi2[0];
					temp.GetChild(2).GetComponent<Text>().text = dizi2[1];
					sira++;
				}
			}
		}
	}

	IEnumerator GetScores()
	{
		WWW hs_get = new WWW(highscoreURL);
		yield return hs_get;
		// Here failure is a body exactly equal to "hata", unlike the `EndsWith` test the
		// leaderboard uses; the split pieces are stored in `SkorList` unparsed.
		if (hs_get.error != null || hs_get.text == "hata")
			print("Skor siralarken hata: " + hs_get.error);
		else
		{
			SpawnCars.Instance.SkorList = hs_get.text.Split('|');
		}
	}

	IEnumerator PostScores(string isim, int score)
	{
		// Signs the name, the score and the key; the outcome is only printed on failure.
		string hash = MD5Test.Md5Sum(isim + score + secretKey);
		string post_url = addScoreURL + "isim=" + WWW.EscapeURL(isim) + "&score=" + score + "&hash=" + hash;
		// Post the URL to the site and create a download object to get the result.
		WWW hs_post = new WWW(post_url);
		yield return hs_post; // Wait until the download is done
		if (hs_post.error != null || hs_post.text == "hata")
			print("skor gonderirken hata");
	}

}

public class MD5Test
{
	/// <summary>
	/// Hashes the UTF-8 bytes with MD5 and writes each of the 16 bytes as two lowercase hex digits,
	/// which always gives 32 characters, so the final `PadLeft` never adds any.
	/// </summary>
	public static string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);

		// hash bytes
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		// Convert the hash bytes to a string (base 16)
		string hashString = string.Empty;

		for (int i = 0; i < hashBytes.Length; i++)
		{
			// `ToString(b, 16)` drops the leading zero, so 0x0a gives "a"; the padding turns it
			// into "0a".
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}

		return hashString.PadLeft(32, '0');
	}
}
