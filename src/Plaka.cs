/*
 * Fills the input with the current plate from `JIndex()`; `Kaydet` writes non-empty text both to
 * the data and to the main car's `CarControls` plate, then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Plaka : MonoBehaviour
{
	public InputField plk;

	void OnEnable()
	{
		plk.text = SpawnCars.Instance.PlayerInfo.JIndex().plaka;
	}

	public void Kaydet()
	{
		// Empty input leaves the plate unchanged but still closes the panel.
		if (!string.IsNullOrEmpty(plk.text))
		{
			SpawnCars.Instance.PlayerInfo.JIndex().plaka = plk.text;
			SpawnCars.Instance.Arabalar[SpawnCars.Instance.PlayerInfo.AnaAraba].Araba.GetComponent<CarControls>().Plaka.text = plk.text;
		}
		gameObject.SetActive(false);
	}
}
