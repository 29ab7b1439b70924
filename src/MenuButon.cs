/*
 * Clicking the button makes MenuManager open or toggle the menu assigned to it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButon : MonoBehaviour
{
    public Menu ButonMenu;
    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            MenuManager.Instance.MenuAc(ButonMenu);
        });
    }
}
