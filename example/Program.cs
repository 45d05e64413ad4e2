// The start: does the Unity player's part. It registers the two scenes with the numbers the Inspector
// would hold, loads MainScene and runs frames, one after each typed command (click, set, mouse, down, up, wait, show).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//the player loads the game's scripts
AppDomain.CurrentDomain.Load("Game");
foreach (string scene in new[] { "MainScene", "GameScene" })
{
    // The order here gives MainScene build index 0 and GameScene 1.
    SceneManager.AddScene(scene, File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, scene + ".txt")));
}
SceneManager.LoadScene("MainScene");
// LoadScene only marks the scene as pending. The first frame builds it at its end and wakes its
// objects, and the second frame runs their Start and first Update.
Engine.Frame();
Engine.Frame();
string line;
while (!Application.isQuitting && (line = Console.ReadLine()) != null)
{
    // The limit of three keeps the rest of the line in words[2], so "set Title Hello World" sets
    // the text to "Hello World".
    string[] words = line.Trim().Split(' ', 3);
    // Each command runs one frame unless a case below changes it: "wait 5" runs five, and "show"
    // runs none, so printing never advances the game.
    int frames = 1;
    switch (words[0])
    {
        case "click":
            Control<Button>(words[1])?.onClick.Invoke();
            break;
        case "set":
            Slider slider = Control<Slider>(words[1]);
            // A slider that is not found is null, which the Object conversion turns to false, so
            // the name is then tried as an InputField.
            if (slider)
            {
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
            }
            else
            {
                Control<InputField>(words[1])?.text = words[2];
            }
            break;
        case "mouse":
            Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
            break;
        case "down":
        case "up":
            Input.SetMouseButton(words[0] == "down");
            break;
        case "wait":
            frames = int.Parse(words[1]);
            break;
        case "show":
            Show();
            frames = 0;
            break;
    }
    // If a frame calls Application.Quit, the frames left in a wait are not run.
    for (int i = 0; i < frames && !Application.isQuitting; i++)
    {
        Engine.Frame();
    }
}

//the panels on the Canvas, topmost first
static BasePanel[] Panels()
{
    // Child lists come parent first, in sibling order, so reversing them puts the last one in
    // hierarchy order first, the one drawn on top.
    return GameObject.Find("Canvas").GetComponentsInChildren<BasePanel>(false).Reverse().ToArray();
}

//the active control of that name on the topmost panel that has one
static T Control<T>(string name) where T : Behaviour
{
    return Panels().SelectMany(panel => panel.GetComponentsInChildren<T>(false)).FirstOrDefault(control => control.enabled && control.name == name);
}

static void Show()
{
    // Panels print bottom first, then each enabled collider of the active scene prints, as "Box
    // 1.5,-2.0" for one at (1.5, -2).
    foreach (BasePanel panel in Panels().Reverse())
    {
        foreach (Text text in panel.GetComponentsInChildren<Text>(false).Where(text => text.enabled))
        {
            Console.WriteLine(Path(text.transform) + ": " + text.text);
        }
        foreach (Image image in panel.GetComponentsInChildren<Image>(false).Where(image => image.enabled))
        {
            Console.WriteLine(Path(image.transform) + ": fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        }
    }
    foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
    {
        foreach (Collider2D collider in root.GetComponentsInChildren<Collider2D>(false).Where(collider => collider.enabled))
        {
            Vector3 position = collider.transform.position;
            Console.WriteLine(collider.name + " " + position.x.ToString("0.0", CultureInfo.InvariantCulture) + "," + position.y.ToString("0.0", CultureInfo.InvariantCulture));
        }
    }
}

static string Path(Transform transform)
{
    // Show passes only objects under a panel, so the climb stops at the first ancestor with a
    // BasePanel and gives paths like "Panel/Row/Label".
    return transform.GetComponent<BasePanel>() ? transform.name : Path(transform.parent) + "/" + transform.name;
}
