using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: loads the scenes, runs frames of 1/60 s and passes on the player's input.
/// </summary>
public class Host
{
    public const float frameTime = 1f / 60;

    const string usage = "usage: tap NAME, click NAME, type NAME TEXT, wait SECONDS, show";

    public Host(string saveFolder)
    {
        Engine.Reset();
        GameTrackerScript.gcInstance = null;
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = Path.GetFullPath(saveFolder);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frame();
    }

    // One frame; after a scene load, one more, so that the new scene has started as the player sees it.
    static void Frame()
    {
        if (Engine.RunFrame(frameTime))
        {
            Engine.RunFrame(frameTime);
        }
    }

    /// <summary>
    /// Carries out one command: tap NAME, click NAME, type NAME TEXT, wait SECONDS or show.
    /// </summary>
    public string Do(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        if (words[0] == "show")
        {
            return Show();
        }
        if (words.Length < 2 || (words[0] == "type" && words.Length < 3))
        {
            return usage;
        }
        if (words[0] == "wait")
        {
            if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                return usage;
            }
            // Frames until that much time has passed, counted in float as the scripts count their timers.
            for (float passed = 0; passed < seconds && !Application.quitRequested; passed += frameTime)
            {
                Frame();
            }
            return "";
        }
        GameObject target = GameObject.Find(words[1]);
        string answer = "";
        if (target == null)
        {
            answer = "nothing active is called " + words[1];
        }
        else if (words[0] == "tap" && Camera.main != null)
        {
            // The touch goes through Input.touches, to whatever script reads them.
            Vector2 point = Camera.main.WorldToScreenPoint(target.transform.position);
            Input.touches = new Touch[] { new Touch { phase = TouchPhase.Began, position = point } };
        }
        else if (words[0] == "click")
        {
            Button button = target.GetComponent<Button>();
            if (button == null || !button.Click())
            {
                answer = words[1] + " can't be clicked";
            }
        }
        else if (words[0] == "type" && target.GetComponent<InputField>() != null)
        {
            InputField field = target.GetComponent<InputField>();
            field.text = words[2];
            field.onEndEdit.Invoke(field.text);
        }
        else
        {
            answer = "can't " + line;
        }
        Frame();
        Input.touches = new Touch[0];
        return answer;
    }

    /// <summary>
    /// The screen as text: each active object with what it shows.
    /// </summary>
    public string Show()
    {
        StringBuilder screen = new StringBuilder();
        screen.Append($"screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full screen" : "")}, time scale {Time.timeScale}");
        foreach (GameObject gameObject in Engine.objects)
        {
            if (!gameObject.activeInHierarchy)
            {
                continue;
            }
            Text text = gameObject.GetComponent<Text>();
            Button button = gameObject.GetComponent<Button>();
            InputField field = gameObject.GetComponent<InputField>();
            SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
            Image image = gameObject.GetComponent<Image>();
            AudioSource source = gameObject.GetComponent<AudioSource>();
            Animator animator = gameObject.GetComponent<Animator>();
            Vector3 scale = gameObject.transform.localScale;
            string shown = (text != null ? $" \"{text.text}\"" : "")
                + (button != null ? (button.interactable ? " [button]" : " [button, off]") : "")
                + (field != null ? $" [field \"{field.text}\"]" : "")
                + (gameObject.GetComponent<Collider2D>() != null ? " [collider]" : "")
                + (sprite != null ? $" sprite {sprite.sprite?.name} colour {sprite.color}" : "")
                + (image != null ? $" colour {image.color}" : "")
                + (source != null && source.isPlaying ? $" {source.clip.name} playing, volume {source.volume}" : "")
                + (animator != null ? $" animation {animator}" : "")
                + (scale.x != 1 || scale.y != 1 ? $" scale {scale}" : "");
            // Objects with nothing to show, such as silent sound sources, are left out.
            screen.Append(shown != "" ? "\n" + gameObject.name + shown : "");
        }
        return screen.ToString();
    }
}
