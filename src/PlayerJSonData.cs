/*
 * Holds what is saved for the player: totals, the owned cars and each car's paint, wheel colors,
 * upgrades, suspension and plate, with lookups by car index and wheel slot. The classes are
 * Serializable, so Unity's serializer can store them.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[System.Serializable]
public class PlayerJSonData
{
	public int Para;
	public System.Collections.Generic.List<ArabaDatalar> Arabalar = new System.Collections.Generic.List<ArabaDatalar>();
	public int AnaAraba;
	public int Pist;
	public int Coin;
	public int Puan;
	public int EnPuan;
	public int Tank;

	/// <summary>
	/// Searches by each record's Index, not by list position; -1 means the main car; null means the
	/// car is not owned, which SpawnCars.LoadJsonData turns into Aldi false.
	/// </summary>
	public ArabaDatalar JIndex(int arabalarindex = -1)
	{
		if (arabalarindex == -1) arabalarindex = SpawnCars.Instance.PlayerInfo.AnaAraba;
		for (int i = 0; i < Arabalar.Count; i++)
		{
			if (Arabalar[i].Index == arabalarindex)
				return Arabalar[i];
		}
		return null;
	}

	public void Ekle(int index, int TJant, Color Govde)
	{
		// suspansiyon is the same Susps object as the catalogue's, not a copy, so changing one
		// changes the other while both are loaded. Adding an index already present makes a second
		// record, and JIndex returns the first.
		Arabalar.Add(new ArabaDatalar() { TJant = TJant, Index = index, Govde = Govde, Turbo = false, Jantlar = new System.Collections.Generic.List<JantClass>(), suspansiyon = SpawnCars.Instance.Arabalar[index].Suspansiyon });
	}
}

[System.Serializable]
public class ArabaDatalar
{
	public int Index;
	public Color Govde;
	public int TJant;
	public bool Turbo;
	public bool Camber;
	public int Manevra;
	public int Fren;
	public int Hiz;
	public Susps suspansiyon;
	public System.Collections.Generic.List<JantClass> Jantlar = new System.Collections.Generic.List<JantClass>();
	public string plaka = "RACER01";

	public bool CheckJant(int sira)
	{
		for (int i = 0; i < Jantlar.Count; i++)
		{
			if (Jantlar[i].index == sira)
				return true;
		}
		return false;
	}

	public Color JantRenk(int sira)
	{
		for (int i = 0; i < Jantlar.Count; i++)
		{
			if (Jantlar[i].index == sira)
				return Jantlar[i].renk;
		}
		// A slot with no entry reads as white.
		return Color.white;
	}

	/// <summary>
	/// Sets every entry of that slot, or appends one when there is none; JantEkle does the same.
	/// </summary>
	public void JantRenk(int sira, Color rk)
	{
		bool bulundu = false;
		for (int i = 0; i < Jantlar.Count; i++)
		{
			if (Jantlar[i].index == sira)
			{
				Jantlar[i].renk = rk;
				bulundu = true;
			}
		}
		if (!bulundu)
		{
			Jantlar.Add(new JantClass() { index = sira, renk = rk });
		}
	}

	public void JantEkle(int sira, Color rk)
	{
		bool bulundu = false;
		for (int i = 0; i < Jantlar.Count; i++)
		{
			if (Jantlar[i].index == sira)
			{
				Jantlar[i].renk = rk;
				bulundu = true;
			}
		}
		if (!bulundu)
		{
			Jantlar.Add(new JantClass() { index = sira, renk = rk });
		}
	}
}

public class mySQLData
{
	public int id;
	public string isim;
	public string sifre;
	public int score;
	public int coin;
	public int ekip;
	public string save;
	public string save2;
}

public class SkorListe
{
	public string isim;
	public int skor;
}

[System.Serializable]
public class JantClass
{
	public int index;
	public Color renk;
}

[System.Serializable]
public class Susps
{
	public float OnCamb;
	public float ArkaCamb;
	public float Coil;
	public float OnSpacer;
	public float ArkaSpacer;
}
