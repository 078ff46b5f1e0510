using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Rendania.Controller;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The host's command loop: boots the game to its menu and runs typed commands. Every call
    /// returns the text printed while it ran (the host's lines and the game's own output).
    /// </summary>
    public static class Game
    {
        /// <summary>Simulated seconds run after each command that acts, so its effects settle.</summary>
        private const float SettleSeconds = 0.5f;
        /// <summary>Longest simulated wait for the menu at boot.</summary>
        private const float BootSeconds = 5f;
        /// <summary>Set by the quit command.</summary>
        public static bool Quit { get; private set; }

        private const string Help =
            "commands: tap PATH | hold PATH SECONDS | drag PATH DX DY | toggle PATH | type PATH TEXT | " +
            "wait SECONDS | show [PATH] | map | quit";

        /// <summary>
        /// Resets the engine and MainController.Instance, builds the prefabs and scenes, loads
        /// scene 0 and runs frames until the menu is up (at most BootSeconds). Prints "ready".
        /// </summary>
        public static string Boot()
        {
            return Capture(() =>
            {
                // Reset so a boot after "quit" runs commands again.
                Quit = false;
                Engine.Reset();
                // The controller's OnDestroy clears it too, unless the last run broke off before.
                MainController.Instance = null;
                Scenes.Register();
                Engine.LoadScene(SceneLoader.Loading);
                // A missing menu is reported, not thrown.
                return WaitForMenu() ? "ready\n" : "not ready: no menu after " + Num(BootSeconds) + " s\n";
            });
        }

        /// <summary>True once the menu scene is active, its screens manager exists and the loading overlay is gone.</summary>
        public static bool MenuUp()
        {
            if (SceneManager.GetActiveScene().buildIndex != SceneLoader.Menu)
                return false;
            if (!Hierarchy.All().Any(go => go.activeInHierarchy && go.GetComponent<Rendania.View.ScreensManager>() != null))
                return false;
            var refs = Hierarchy.All().Select(go => go.GetComponent<ControllerReferences>()).FirstOrDefault(r => r != null);
            // Missing references count as no overlay, so a scene without a loader doesn't hold the
            // wait to the full BootSeconds.
            return refs == null || refs.sceneLoader == null || refs.sceneLoader.sceneLoaderCanvas == null
                || !refs.sceneLoader.sceneLoaderCanvas.gameObject.activeSelf;
        }

        private static bool WaitForMenu()
        {
            float waited = 0f;
            while (!MenuUp())
            {
                if (waited >= BootSeconds)
                    return false;
                Engine.Step();
                // Counts simulated time: at a frame time of 1/60 s, the 5 s limit is 300 frames.
                waited += Engine.FrameTime;
            }
            return true;
        }

        /// <summary>Runs one command line and returns what was printed.</summary>
        public static string Run(string commandLine)
        {
            return Capture(() => Execute(commandLine ?? ""));
        }

        private static string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0)
                return "";
            int space = line.IndexOf(' ');
            // Only the verb is case-insensitive; paths keep their case because names match
            // ordinally.
            string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();

            switch (verb)
            {
                case "tap": return Act(rest, Tap, go => Handlers<IPointerClickHandler>(go).Count > 0);
                case "toggle": return Act(rest, ToggleObject, go => go.GetComponent<Toggle>() != null);
                case "hold":
                {
                    // Split takes the numbers from the end, so a path may contain spaces: "hold
                    // Power Button 2" gives path "Power Button" and 2 seconds.
                    if (!Split(rest, 1, out var path, out var a) || !TryNum(a[0], out float seconds))
                        return "error: usage: hold PATH SECONDS\n";
                    return Act(path, go => Hold(go, seconds),
                        go => Handlers<IPointerDownHandler>(go).Count + Handlers<IPointerUpHandler>(go).Count > 0);
                }
                case "drag":
                {
                    if (!Split(rest, 2, out var path, out var a) || !TryNum(a[0], out float dx) || !TryNum(a[1], out float dy))
                        return "error: usage: drag PATH DX DY\n";
                    return Act(path, go => Drag(go, dx, dy), go => Handlers<IDragHandler>(go).Count > 0);
                }
                case "type":
                {
                    // Here the path ends at the first space and the text is the rest, so a path
                    // can't contain spaces but the text can; "type PATH" alone sets an empty text.
                    int s = rest.IndexOf(' ');
                    if (rest.Length == 0)
                        return "error: usage: type PATH TEXT\n";
                    string path = s < 0 ? rest : rest.Substring(0, s);
                    string text = s < 0 ? "" : rest.Substring(s + 1);
                    return Act(path, go => TypeText(go, text), go => go.GetComponent<TMP_InputField>() != null);
                }
                case "wait":
                {
                    // Negative waits are rejected; zero runs no time.
                    if (!TryNum(rest, out float seconds) || seconds < 0)
                        return "error: usage: wait SECONDS\n";
                    Engine.Run(seconds);
                    return "";
                }
                case "show":
                {
                    if (rest.Length == 0)
                        return Hierarchy.Show(null);
                    var go = Hierarchy.Find(rest, out var error);
                    return go == null ? error + "\n" : Hierarchy.Show(go);
                }
                case "map":
                    return Hierarchy.Map();
                case "quit":
                    Quit = true;
                    return "";
                case "help":
                    return Help + "\n";
                default:
                    return "error: unknown command '" + verb + "'. " + Help + "\n";
            }
        }

        /// <summary>Finds the object (canAct settles ambiguity), performs the action, then lets frames run.</summary>
        private static string Act(string path, Func<GameObject, string> action, Func<GameObject, bool> canAct)
        {
            if (path.Length == 0)
                return "error: missing PATH\n";
            var go = Hierarchy.Find(path, out var error, canAct);
            if (go == null)
                return error + "\n";
            // Find may return an inactive object when it is the one match; acting on it is refused
            // here.
            if (!go.activeInHierarchy)
                return "error: " + Hierarchy.PathOf(go) + " is not active\n";
            // The board's colliders are behind the game screen's input blocker while it catches rays.
            if (go.GetComponent<Collider2D>() != null && Hierarchy.All().Any(o => o.activeInHierarchy
                    && o.GetComponent<Rendania.View.InputBlocker>() is { } b && b.blend.raycastTarget))
                return "blocked: the input blocker covers the board\n";
            string result = action(go);
            // A failed action returns its error line without running frames.
            if (result != null)
                return result;
            Engine.Run(SettleSeconds);
            return "";
        }

        // ---- actions (null = done, else the error line) ----------------------------------------

        private static string Tap(GameObject go)
        {
            // A tap lands on whatever collider is on top at the object's spot, which can be
            // another object.
            go = Hierarchy.Hit(go);
            var handlers = Handlers<IPointerClickHandler>(go);
            if (handlers.Count == 0)
                return "error: nothing to tap at " + Hierarchy.PathOf(go) + "\n";
            var data = new PointerEventData();
            foreach (var h in handlers)
                h.OnPointerClick(data);
            return null;
        }

        private static string Hold(GameObject go, float seconds)
        {
            go = Hierarchy.Hit(go);
            var down = Handlers<IPointerDownHandler>(go);
            var up = Handlers<IPointerUpHandler>(go);
            if (down.Count == 0 && up.Count == 0)
                return "error: nothing to hold at " + Hierarchy.PathOf(go) + "\n";
            var data = new PointerEventData();
            // Snapshot before the press, so what the hold brings up can be told apart from what
            // was already there.
            var before = Hierarchy.All().ToHashSet();
            foreach (var h in down)
                h.OnPointerDown(data);
            // Simulated time passes while held, so a long press can take effect before the
            // release.
            Engine.Run(seconds);
            // What appeared while held (a tooltip), before the release takes it away.
            foreach (var shown in Hierarchy.All().Where(o => o.activeInHierarchy && !before.Contains(o) && before.Contains(o.transform.parent?.gameObject)))
                Console.Write("held: " + Hierarchy.Show(shown));
            // Released only after the tooltip is printed, since the release takes it away.
            foreach (var h in up)
                h.OnPointerUp(data);
            return null;
        }

        /// <summary>
        /// No redirect through Hit; the whole delta arrives in one OnDrag between begin and end.
        /// </summary>
        private static string Drag(GameObject go, float dx, float dy)
        {
            var drag = Handlers<IDragHandler>(go);
            if (drag.Count == 0)
                return "error: nothing to drag at " + Hierarchy.PathOf(go) + "\n";
            var data = new PointerEventData() { delta = new Vector2(dx, dy) };
            foreach (var h in Handlers<IBeginDragHandler>(go))
                h.OnBeginDrag(data);
            foreach (var h in drag)
                h.OnDrag(data);
            foreach (var h in Handlers<IEndDragHandler>(go))
                h.OnEndDrag(data);
            return null;
        }

        private static string ToggleObject(GameObject go)
        {
            var toggle = go.GetComponent<Toggle>();
            if (toggle == null)
                return "error: no toggle at " + Hierarchy.PathOf(go) + "\n";
            toggle.isOn = !toggle.isOn;
            return null;
        }

        private static string TypeText(GameObject go, string text)
        {
            var input = go.GetComponent<TMP_InputField>();
            if (input == null)
                return "error: no input field at " + Hierarchy.PathOf(go) + "\n";
            input.text = text;
            return null;
        }

        /// <summary>
        /// The enabled handlers of kind T on the object, or, as the event system does, on its
        /// nearest ancestor that has some.
        /// </summary>
        private static List<T> Handlers<T>(GameObject go) where T : class
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponents<T>()
                    .Where(h => !(h is Behaviour b) || b.enabled)
                    .ToList();
                // The first level with any handler wins; ancestors above it get nothing.
                if (found.Count > 0)
                    return found;
            }
            return new List<T>();
        }

        // ---- plumbing --------------------------------------------------------------------------

        /// <summary>Runs body with the console captured; returns everything printed, exceptions included.</summary>
        private static string Capture(Func<string> body)
        {
            var previous = Console.Out;
            var buffer = new StringWriter();
            Console.SetOut(buffer);
            string result;
            try
            {
                result = body();
            }
            catch (Exception e)
            {
                // Code invoked through reflection arrives wrapped; the inner exception is the one
                // worth printing.
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                result = "error: " + e + "\n";
            }
            finally
            {
                // Restored in finally, so a throwing command never leaves the console captured.
                Console.SetOut(previous);
            }
            // What the body printed comes first, then its result line.
            return buffer + result;
        }

        private static bool Split(string rest, int numbers, out string path, out string[] args)
        {
            // Repeated spaces collapse, so a path's inner spaces come back as single spaces.
            var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            path = null;
            args = null;
            // At least one path word besides the numbers.
            if (parts.Length < numbers + 1)
                return false;
            path = string.Join(" ", parts.Take(parts.Length - numbers));
            args = parts.Skip(parts.Length - numbers).ToArray();
            return true;
        }

        private static bool TryNum(string s, out float value) =>
            float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        private static string Num(float f) => f.ToString(CultureInfo.InvariantCulture);
    }
}
