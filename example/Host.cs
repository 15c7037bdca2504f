/*
 * Runs the game without an editor. Start puts every assignable static field of the game's assembly
 * back to its first-seen value, passes the PlayerPrefs and remote-settings file paths to
 * PlayerLoop, resets it, builds the Main scene through MainScene.Build and loads it. Tap, Key,
 * Press and Click each inject one action and then advance exactly one frame of FrameSeconds, while
 * Wait advances a span of game time. Find, which Press and Click rely on, looks objects up by name
 * and also matches instantiated "(Clone)" copies. Screen turns the current UI, audio and run state
 * into a text report, and Press and Click return a message instead of throwing when an action
 * cannot be done.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the Main scene, runs the player loop in game time and passes on input.
/// </summary>
public static class Host
{
    /// <summary>
    /// Snapshot of (field, value) pairs. It stays null until the first ReloadStatics call takes it,
    /// and every later call writes it back.
    /// </summary>
    static List<(FieldInfo field, object value)> statics;

    /// <summary>
    /// Length of one frame in seconds. A targetFrameRate of 60 gives 1/60 ≈ 0.0167, and a zero or
    /// negative rate falls back to 30 frames, giving 0.0333.
    /// </summary>
    public static float FrameSeconds { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

    /// <summary>A fresh start of the game, as a new process would have it: PlayerPrefs from the file (if any), then the scene.</summary>
    public static void Start(string prefsFile = null, string remoteSettingsFile = null, Action beforeLoad = null)
    {
        // Statics go back first, so state left in static fields by an earlier Start cannot reach
        // the new run.
        ReloadStatics();
        PlayerLoop.PlayerPrefsFile = prefsFile;
        PlayerLoop.RemoteSettingsFile = remoteSettingsFile;
        // The paths are assigned before Reset. beforeLoad runs after Reset but before
        // MainScene.Build, so it sees none of this run's scene objects.
        PlayerLoop.Reset();
        beforeLoad?.Invoke();
        MainScene.Build();
        PlayerLoop.LoadScene();
    }

    /// <summary>The game's static fields go back to their first values, as Unity's domain reload does.</summary>
    static void ReloadStatics()
    {
        // Open generic types are skipped because their static fields have no value to read. Consts
        // and readonly fields are skipped as well, leaving only fields SetValue can assign, and
        // only types in GameManager's assembly are covered.
        var fields = typeof(GameManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        // The snapshot is taken once per process, so the "first values" are whatever the fields
        // held at the first Start.
        if (statics == null) statics = fields.Select(f => (f, f.GetValue(null))).ToList();
        foreach (var (field, value) in statics) field.SetValue(null, value);
    }

    public static void Wait(float seconds) { PlayerLoop.Run(seconds, FrameSeconds); }

    public static void Tap()
    {
        // Taps at the centre of the screen. The division is integer, so a width of 1081 gives x =
        // 540.
        Input.Tap(new Vector3(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0));
        PlayerLoop.Step(FrameSeconds);
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        PlayerLoop.Step(FrameSeconds);
    }

    public static GameObject Find(string name, bool activeOnly = true)
    {
        // Returns the first match in SceneObjects order. The "(Clone)" form catches instances made
        // from prefabs, and activeOnly false also matches inactive objects, which Convert uses for
        // GameObject arguments.
        return PlayerLoop.SceneObjects().FirstOrDefault(go => (go.name == name || go.name == name + "(Clone)") && (!activeOnly || go.activeInHierarchy));
    }

    /// <summary>A press on the Button of the named active object: its onClick runs if it is interactable, then one frame runs.</summary>
    public static string Press(string objectName)
    {
        // Checks run in order: missing object, then missing Button, then non-interactable Button.
        // Only when all three pass does onClick run and a frame step.
        var target = Find(objectName);
        if (target == null) return "no active object named " + objectName;
        var button = target.GetComponent<Button>();
        if (button == null) return objectName + " has no Button; name a method: click " + objectName + " METHOD";
        if (!button.interactable) return objectName + " is switched off";
        button.onClick.Invoke();
        PlayerLoop.Step(FrameSeconds);
        return "pressed " + objectName;
    }

    /// <summary>
    /// A button press: calls the public method on the script of the named active object, then one frame runs;
    /// refused while a switched-off button is wired to that method.
    /// </summary>
    public static string Click(string objectName, string methodName, string argument = null)
    {
        var target = Find(objectName);
        if (target == null) return "no active object named " + objectName;
        // The argument count picks the overloads: with an argument only one-parameter methods
        // qualify, and without one only parameterless methods do.
        int count = argument == null ? 0 : 1;
        // Every component of the object is searched, then the GameObject itself, for public
        // instance methods with that name.
        var candidates = target.GetComponents<Component>().Cast<object>().Append(target)
            .SelectMany(o => o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == methodName && m.GetParameters().Length == count).Select(m => (o, m)));
        // The first candidate decides the outcome. If its parameter type cannot take the argument,
        // the call is refused without trying later overloads.
        foreach (var (owner, method) in candidates)
        {
            object[] args = null;
            if (count == 1)
            {
                var value = Convert(argument, method.GetParameters()[0].ParameterType);
                if (value == null) return "can't pass '" + argument + "' to " + methodName;
                args = new[] { value };
            }
            // The call is refused when any switched-off Button in the scene has a persistent
            // onClick entry with the same target, method name and argument. For example, the
            // Store's RemoveAdButton is wired to OnIAP with 0, so "click Store OnIAP 0" is refused
            // while that button is off, but OnIAP with 1 is not matched.
            var off = PlayerLoop.SceneObjects().Select(go => go.GetComponent<Button>())
                .FirstOrDefault(b => b != null && !b.interactable && Wires(b, owner, methodName, args?[0]));
            if (off != null) return off.name + " is switched off";
            // Without an argument args stays null, which Invoke accepts for a parameterless
            // method.
            method.Invoke(owner, args);
            PlayerLoop.Step(FrameSeconds);
            return "clicked " + objectName + " " + methodName + (argument == null ? "" : " " + argument);
        }
        return objectName + " has no button for " + methodName;
    }

    /// <summary>
    /// True when any entry in the button's persistent list matches. For a parameterless call the
    /// argument compared is null, and object.Equals compares boxed values, so a stored int 0
    /// matches a passed int 0.
    /// </summary>
    static bool Wires(Button button, object owner, string methodName, object argument)
    {
        var click = button.onClick;
        return Enumerable.Range(0, click.GetPersistentEventCount()).Any(i => click.GetPersistentTarget(i) == owner
            && click.GetPersistentMethodName(i) == methodName && Equals(click.GetPersistentArgument(i), argument));
    }

    /// <summary>
    /// Turns the text argument into the parameter's type, and null means it cannot be passed. float
    /// uses the invariant culture, so "1.5" parses but "1,5" does not. A GameObject is looked up by
    /// name with inactive ones included, and an unknown name also gives null.
    /// </summary>
    static object Convert(string argument, Type type)
    {
        if (type == typeof(int)) return int.TryParse(argument, out var i) ? i : (object)null;
        if (type == typeof(float)) return float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : (object)null;
        if (type == typeof(bool)) return bool.TryParse(argument, out var b) ? b : (object)null;
        if (type == typeof(string)) return argument;
        if (type == typeof(GameObject)) return Find(argument, false);
        return null;
    }

    /// <summary>What is on screen: the active panels with their texts and images, the banner, the music and the run.</summary>
    public static string Screen()
    {
        var text = new StringBuilder();
        // Panels are the active direct children of the first UIManager's transform. Without a
        // UIManager the list is empty and only the later lines fill the report.
        var canvas = UnityEngine.Object.FindObjectOfType<UIManager>();
        var panels = canvas == null ? new List<Transform>() : canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).ToList();
        text.AppendLine("panels: " + string.Join(", ", panels.Select(p => p.name.Replace("(Clone)", ""))));
        foreach (var panel in panels)
        {
            // Empty texts are left out, so labels created with "" do not show.
            var texts = panel.GetComponentsInChildren<Text>().Where(t => t.text != "").Select(t => t.name + ": \"" + t.text + "\"");
            // Each image is reported as parent/child=sprite, and only when it is enabled and has a
            // sprite set.
            var images = panel.GetComponentsInChildren<Image>().Where(i => i.enabled && i.sprite != null).Select(i => i.transform.parent.name + "/" + i.name + "=" + i.sprite.name);
            text.AppendLine("  " + panel.name.Replace("(Clone)", "") + ": " + string.Join(" | ", texts));
            if (images.Any()) text.AppendLine("    images: " + string.Join(", ", images));
            var disabled = panel.GetComponentsInChildren<Button>().Where(b => !b.interactable).Select(b => b.name);
            if (disabled.Any()) text.AppendLine("    disabled: " + string.Join(", ", disabled));
        }
        text.AppendLine("banner: " + (Tapdaq.AdManager.IsBannerShowing ? "shown" : "hidden"));
        // The music source is kept so the sound-effect list below can exclude it, since it sits on
        // the same audio object.
        var music = ReferenceManager.instance == null ? null : ReferenceManager.instance.audioHandler.MusicAudioSource;
        text.AppendLine("music: " + (music != null && music.isPlaying ? music.clip.name : "none"));
        var player = ReferenceManager.instance == null ? null : ReferenceManager.instance.playerScript;
        // The run and camera lines appear only once a player exists. Example run line: "run: 120m,
        // player at x=3.0, running, obstacle in target: none".
        if (player != null)
        {
            var target = GameManager.instance.currentObstacleInTarget;
            text.AppendLine(string.Format(CultureInfo.InvariantCulture, "run: {0}m, player at x={1:F1}{2}, obstacle in target: {3}",
                ReferenceManager.instance.uiManager.scoreCount, player.transform.position.x,
                GameManager.instance.isGameRunning ? (player.canRun ? ", running" : ", stopped") : ", not running",
                target != null ? target.name + " at x=" + target.transform.position.x.ToString("F1", CultureInfo.InvariantCulture) : "none"));
            var camera = ReferenceManager.instance.playerCameraFolllow == null ? null : ReferenceManager.instance.playerCameraFolllow.GetComponentInChildren<Camera>();
            // Every playing AudioSource under the audio handler except the music counts as a sound
            // effect, shown with its pitch to two decimals.
            var sfx = ReferenceManager.instance.audioHandler.GetComponentsInChildren<AudioSource>().Where(s => s != music && s.isPlaying)
                .Select(s => s.clip.name + " (pitch " + s.pitch.ToString("F2", CultureInfo.InvariantCulture) + ")");
            // The camera line is written only when the follow camera has a Camera among its
            // children.
            if (camera != null) text.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera: x={0:F2}, field of view {1:F1}; sound effects: {2}",
                camera.transform.position.x, camera.fieldOfView, sfx.Any() ? string.Join(", ", sfx) : "none"));
        }
        // TrimEnd drops the newline after the last line.
        return text.ToString().TrimEnd();
    }
}
