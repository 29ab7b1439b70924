/*
 * On enable, shows the main car's model if the player owns any car; otherwise it shows a message
 * and opens the Galeri menu. `PistAc` stores the chosen map under "Map" and loads the "Single"
 * scene.
 */
using UnityEngine;
using TMPro;

public class PistSec : MonoBehaviour
{
	public TextMeshProUGUI Model;

	void OnEnable()
	{
		bool arabavar = false;
		for (int i = 0; i < SpawnCars.Instance.Arabalar.Length; i++)
		{
			if (SpawnCars.Instance.Arabalar[i].Aldi)
			{
				arabavar = true;
				break;
			}
		}

		// The model shown is the one at `AnaAraba`, not the first owned car found by the loop.
		if (arabavar)
			Model.text = SpawnCars.Instance.Arabalar[SpawnCars.Instance.PlayerInfo.AnaAraba].Model;
		else
		{
			BilgiPanel.Instance.BilgiVer("Garajda hiç araban yok!", "Galeriden satin alabilirsin!", "You don't have any car!", "You can buy from showroom");
			MenuManager.Instance.MenuAc(Menu.Galeri, false);
		}
	}

	public void PistAc(int map)
	{
		PlayerPrefs.SetInt("Map", map);
		Loading.Instance.SahneYukle("Single");
	}
}
