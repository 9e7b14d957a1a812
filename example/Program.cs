// The start: a console host doing the engine's part. It loads scene 0, then reads one input state a line
// from standard input, runs it for the frames the line asks and prints what the screen would show.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Levels.Register();
Host.Start(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    int frames = 1;
    Host.axes.Clear();
    Host.buttons.Clear();
    foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        string[] pair = token.Split('=');
        switch (pair[0])
        {
            case "Horizontal": case "Vertical": Host.axes[pair[0]] = float.Parse(pair[1]); break;
            case "MouseX": case "MouseY": Host.axes["Mouse " + pair[0][5]] = float.Parse(pair[1]); break;
            case "mouse0": Host.buttons.Add(0); break;
            case "mouse1": Host.buttons.Add(1); break;
            case "Escape": Host.keysDown.Add(KeyCode.Escape); break;
            // What a UI button does: calls that public method of the scene's Scenes object.
            case "click": typeof(Scenes).GetMethod(pair[1]).Invoke(UnityEngine.Object.FindObjectOfType<Scenes>(), null); break;
            default: frames = int.Parse(pair[0]); break;
        }
    }
    for (int i = 0; i < frames && !Host.quitting; i++)
    {
        Host.Step();
    }
    if (Host.quitting)
    {
        Console.WriteLine("quit");
        return;
    }
    Console.WriteLine($"frame {Host.frame}, scene {SceneManager.GetActiveScene().buildIndex}, timeScale {Time.timeScale}");
    foreach (GameObject root in Host.roots)
    {
        Print(root.transform, "  ");
    }
}

static void Print(Transform t, string indent)
{
    GameObject g = t.gameObject;
    int? hp = g.GetComponent<robotsHp>()?.hp ?? g.GetComponent<playerHealth>()?.hp;
    float? size = g.GetComponent<Scrollbar>()?.size;
    Console.WriteLine($"{indent}{g.name} {t.position} {t.rotation.eulerAngles}{(hp == null ? "" : $" hp {hp}")}"
        + $"{(size == null ? "" : $" size {size:0.00}")}{(g.activeInHierarchy ? "" : " inactive")}");
    for (int i = 0; i < t.childCount; i++)
    {
        Print(t.GetChild(i), indent + "  ");
    }
}
