/*
 * Declares the serializable Menu enum, numbered from zero in declared order.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public enum Menu
{
    Yukleniyor,
    AnaMenu,
    Galeri,
    Garaj,
    Reklam,
    Modifiye,
    PistSec,
    MultiLogin,
    MultiPlayer,
    Market
}
