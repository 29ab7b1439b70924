using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start program: it does the engine's part of loading scenes, running frames and passing on presses.
public static class Program
{
    const string SabitAdres = "http://203.0.113.10";

    public static void Main()
    {
        Hazirla();
        Komutlar.Calistir(Console.In, Console.Out);
    }

    public static void Hazirla()
    {
        Motor.Sifirla();
        // The score server's address comes from SUNUCU, never the fixed one.
        string sunucu = (Environment.GetEnvironmentVariable("SUNUCU") ?? "http://127.0.0.1:8080").TrimEnd('/');
        foreach (FieldInfo f in typeof(PhpSQL).GetFields(BindingFlags.Public | BindingFlags.Static).Concat(typeof(Loading).GetFields(BindingFlags.Public | BindingFlags.Static)))
            if (!f.IsInitOnly && f.GetValue(null) is string url && url.StartsWith(SabitAdres))
                f.SetValue(null, sunucu + url.Substring(SabitAdres.Length));
        Sahneler.Kur();
        SceneManager.LoadScene("Loading");
        Motor.Kare();
    }
}
