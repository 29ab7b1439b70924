/*
 * Shows one menu panel at a time and highlights the button of the open one. Awake copies the two
 * inspector-serialized dictionaries into static lookups. MenuAc hides the current panel, resets
 * all button colors, then opens the requested panel. If that panel was the one already open, it
 * stays closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour
{
    private static MenuManager instance = null;
    [SerializeField] public StringMyClassDictionary Menuler;
    [SerializeField] public StringMyClassDictionary Butonlar;
    static Dictionary<Menu, GameObject> Menus;
    static Dictionary<Menu, GameObject> Butons;

    static GameObject AktifMenu;
    public static MenuManager Instance
    {
        get
        {
            if (instance != null)
            {
                return instance;
            }
            instance = FindObjectOfType<MenuManager>();
            if (instance == null)
            {
                Debug.LogError("MenuManager Yok");
            }
            return instance;
        }
    }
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
        // The static maps are rebuilt on every Awake; a key repeated in the serialized data makes
        // Add throw.
        Menus = new Dictionary<Menu, GameObject>();
        foreach (var cift in Menuler)
        {
            Menus.Add(cift.Key, cift.Value);

        }
        Butons = new Dictionary<Menu, GameObject>();
        foreach (var cift in Butonlar)
        {
            Butons.Add(cift.Key, cift.Value);
        }
    }
    /// <summary>
    /// acma true means close only. Example: with A open, MenuAc(A) hides A and sets acma, so
    /// nothing stays open; MenuAc(B) hides A and shows B with its button green. A menu missing from
    /// Menus throws KeyNotFoundException.
    /// </summary>
    public void MenuAc(Menu menu, bool acma = false)
    {
        
        if (AktifMenu != null)
        {
            AktifMenu.SetActive(false);
            if(Menus[menu] == AktifMenu)
            {
                acma = true;
            }
            AktifMenu = null;
            foreach (var cift in Butons)
            {
                cift.Value.GetComponent<Image>().color = Color.white;
            }
        }
       
        if (!acma)
        {
            AktifMenu = Menus[menu];
            Menus[menu].SetActive(true);
            // Menus without a button are allowed; only Butons is checked before coloring.
            if (Butons.ContainsKey(menu))
            {
                Butons[menu].GetComponent<Image>().color = Color.green;
            }
        }
        else
        {
            AktifMenu = null;
        }
    }
}
[System.Serializable]
public class StringMyClassDictionary : SerializableDictionary<Menu, GameObject>
{
}
