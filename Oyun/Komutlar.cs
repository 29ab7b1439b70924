/*
 * Drives the running game from a text script, one command a line: pressing a button, filling a
 * field or dropdown, making the player's car touch a collider, calling a public method by name,
 * waiting, or printing the screen. Every lookup goes through Adaylar, and after each line
 * Motor.Kare runs the chosen number of frames, so a line sees what the one before it caused.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The player's presses and touches, typed one a line; one frame runs after each.
public static class Komutlar
{
    /// <summary>
    /// Stops at the end of input or at a line reading cik; the second word names the object.
    /// </summary>
    public static void Calistir(TextReader girdi, TextWriter cikti)
    {
        string satir;
        while ((satir = girdi.ReadLine()) != null && satir.Trim() != "cik")
        {
            string[] p = satir.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) continue;
            string ad = p.Length > 1 ? p[1] : "";
            // Every command but bekle runs one frame, even one that found nothing.
            int kare = 1;
            // The tests below run in order: for yaz an InputField wins over a Dropdown and takes
            // the words from the third on, while a Dropdown takes the third word as its index; a
            // dotted word such as OyunManager.MagnetControl is tried only after the fixed
            // commands.
            GameObject go;
            // Seconds become 0.02 s frames, rounded: bekle 1.5 gives 75.
            if (p[0] == "bekle") kare = (int)Math.Round(float.Parse(ad, CultureInfo.InvariantCulture) / 0.02f);
            else if (p[0] == "ekran") Ekran(cikti);
            else if (p[0] == "tikla" && (go = Bul<Button>(ad)) != null)
            {
                // A button that is not interactable is found but not pressed, and no error line is
                // written.
                if (go.GetComponent<Button>().interactable) go.GetComponent<Button>().onClick.Invoke();
            }
            else if (p[0] == "yaz" && (go = Bul<InputField>(ad)) != null) go.GetComponent<InputField>().text = string.Join(" ", p.Skip(2));
            else if (p[0] == "yaz" && (go = Bul<Dropdown>(ad)) != null) go.GetComponent<Dropdown>().value = int.Parse(p[2]);
            else if (p[0] == "temas" && (go = Bul<Collider>(ad)) != null)
                RCC_SceneManager.Instance.activePlayerVehicle.gameObject.SendMessage("OnTriggerEnter", go.GetComponent<Collider>());
            else if (p[0].Contains('.') && Cagir(p[0].Split('.')[0], p[0].Substring(p[0].IndexOf('.') + 1), p.Skip(1).ToArray())) { }
            else cikti.WriteLine("Nesne ya da metot yok: " + satir);
            for (int i = 0; i < kare; i++) Motor.Kare();
        }
    }

    // By name: the active scene before the kept objects, active ones before inactive ones.
    static IEnumerable<GameObject> Adaylar(string ad)
    {
        return Motor.Nesneler(true).Where(g => g.name == ad).OrderBy(g => g.scene != SceneManager.GetActiveScene()).ThenBy(g => !g.activeInHierarchy);
    }

    // The first one of that name that carries a T.
    static GameObject Bul<T>(string ad) { return Adaylar(ad).FirstOrDefault(g => g.GetComponent<T>() != null); }

    // Calls the named public method on the first object of that name that has it.
    static bool Cagir(string ad, string metot, string[] args)
    {
        foreach (GameObject go in Adaylar(ad))
            foreach (object hedef in new object[] { go }.Concat(go.GetComponents<Component>()))
            {
                // Extra parameters must all be optional; among overloads the pick follows
                // GetMethods' order.
                MethodInfo m = hedef.GetType().GetMethods().FirstOrDefault(x => x.Name == metot && x.GetParameters().Length >= args.Length && x.GetParameters().Skip(args.Length).All(y => y.IsOptional));
                if (m == null) continue;
                ParameterInfo[] ps = m.GetParameters();
                // Enums parse by name, other types through the invariant culture; missing
                // arguments take their defaults.
                object[] degerler = ps.Select((y, i) => i >= args.Length ? y.DefaultValue : y.ParameterType.IsEnum ? Enum.Parse(y.ParameterType, args[i]) : Convert.ChangeType(args[i], y.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                // An exception thrown inside the method is logged, and the call still counts as
                // found.
                try { m.Invoke(hedef, degerler); }
                catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
                return true;
            }
        return false;
    }

    // What the screen shows: the scene, then each active object with its text, the clip it plays, or its image.
    static void Ekran(TextWriter cikti)
    {
        cikti.WriteLine("Sahne: " + SceneManager.GetActiveScene().name);
        foreach (GameObject g in Motor.Nesneler())
        {
            string yol = g.name;
            for (Transform t = g.transform.parent; t != null; t = t.parent) yol = t.name + "/" + yol;
            string metin = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMeshProUGUI>()?.text ?? g.GetComponent<TextMeshPro>()?.text ?? g.GetComponent<InputField>()?.text;
            Image im = g.GetComponent<Image>();
            AudioSource ses = g.GetComponent<AudioSource>();
            // One detail per object: text first, then a playing clip, then the image's color and
            // fill.
            cikti.WriteLine(yol + (metin != null ? ": " + metin : ses != null && ses.isPlaying ? " ♪ " + ses.clip.name : im != null ? " [" + im.color + " " + im.fillAmount + "]" : ""));
        }
    }
}
