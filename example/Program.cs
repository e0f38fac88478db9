// The host's part (what Unity's player does): loads the scene "Game" (or the one named), then
// feeds one line of standard input a frame and prints a status line after each line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Game");
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null) Console.WriteLine(Host.Run(line));

public static class Host
{
    /// <summary>Runs one input line (see README) and returns the status line.</summary>
    public static string Run(string line)
    {
        int frames = 1;
        bool mouse = false, ui = false;
        var axes = new Dictionary<string, float>();
        var buttons = new HashSet<string>();
        var touches = new List<Touch>();
        foreach (var token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
            var pair = token.Split('=', 2);
            if (pair[0] == "touch") {
                var p = pair[1].Split(',');
                float F(int i) => i < p.Length ? float.Parse(p[i], CultureInfo.InvariantCulture) : 0;
                touches.Add(new Touch {
                    fingerId = int.Parse(p[0]), phase = Enum.Parse<TouchPhase>(p[1]),
                    position = new Vector2(F(2), F(3)), deltaPosition = new Vector2(F(4), F(5)),
                });
            } else if (pair[0] == "click") {
                var target = pair[1].Split('.');
                GameObject.Find(target[0]).SendMessage(target[1]);
            } else if (pair.Length == 2) {
                axes[pair[0].Replace('_', ' ')] = float.Parse(pair[1], CultureInfo.InvariantCulture);
            } else if (token == "mouse") {
                mouse = true;
            } else if (token == "ui") {
                ui = true;
            } else if (token[0] == 'x' && int.TryParse(token[1..], out int n)) {
                frames = n;
            } else {
                buttons.Add(token);
            }
        }
        Input.SetFrame(axes, buttons, mouse, touches, ui);
        for (int i = 0; i < frames; i++) Engine.Step(1 / 60f);
        return Status();
    }

    static string Status() =>
        $"t={Time.time:F2} timeScale={Time.timeScale} cursor={Cursor.lockState}" + string.Concat(Engine.Roots().Select(o =>
            $" | {o.name}{(o.activeSelf ? "" : " off")} {o.transform.position}" +
            (o.GetComponent<IDamageable>() is IDamageable d ? $" hp={d.Health:F2}" : "")));
}
