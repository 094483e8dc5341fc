// Plays one level scene as a player would: dotnet run --project example -- LEVEL SECONDS
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

int level = int.Parse(args[0]);
float timeLeft = float.Parse(args[1], CultureInfo.InvariantCulture);
// As the level select scene leaves them for a player who has reached this level.
PlayerPrefs.SetInt("level", level);
PlayerPrefs.SetInt("currentLevel", level);
PlayerPrefs.SetInt("levelMoney", 100);
LevelScene scene = new LevelScene(timeLeft);

// Build indexes 0 to 3 are menus; a level scene has 4 or more.
SceneManager.LoadScene(4);
Console.WriteLine("> level scene loaded; banner texture set: " + (bool)scene.m_goBanner.GetComponent<RawImage>().texture);
PlayerLoop.Frame(0.2f);
Console.WriteLine("> mission: " + scene.m_txtMission.text + " | effect showing: " + (bool)scene.m_goEffect);
Console.WriteLine("> the player presses Start");
scene.m_btnStart.onClick.Invoke();

foreach (Collider target in scene.m_cldBombs.Append(scene.m_cldRobber))
{
    // The drive to each target takes four seconds.
    Vector3 start = scene.m_PoliceChase.transform.position;
    for (int second = 0; second < 4; second++)
    {
        for (int frame = 0; frame < 5; frame++)
            PlayerLoop.Frame(0.2f);
        Console.WriteLine("> clock " + scene.m_txtTime.text
            + " | lights on: " + string.Join(" ", scene.m_goLights.Where(l => l.activeSelf).Select(l => l.name))
            + " | chaser heading for " + scene.m_Chaser.agent.destination
            + ", front left wheel at " + scene.m_Chaser.FrontLeftWheelTransform.position
            + " | effect showing: " + (bool)scene.m_goEffect);
        if (scene.m_cgFailed.alpha == 1f)
        {
            Console.WriteLine("> failed panel shown: time is up");
            return;
        }
        scene.m_PoliceChase.transform.position = start + (target.transform.position - start) * ((second + 1) / 4f);
    }
    Console.WriteLine("> police car touches " + target.name);
    scene.Touch(target);
    PlayerLoop.Frame(0.2f);
    Console.WriteLine("> robber's AI on: " + scene.m_Robber.enabled + " | completed panel shown: " + (scene.m_cgCompleted.alpha == 1f));
}
Console.WriteLine("> level " + PlayerPrefs.GetInt("level") + ", money " + PlayerPrefs.GetInt("money") + ", star " + PlayerPrefs.GetInt("star"));
