using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Finds live objects by hierarchy path and prints what a person would see of them.
    /// </summary>
    public static class Hierarchy
    {
        private const string CloneSuffix = "(Clone)";

        /// <summary>Every live object (scene and DontDestroyOnLoad), depth first, inactive ones too.</summary>
        public static IEnumerable<GameObject> All()
        {
            // The root list is copied, so objects made while the results are still being read
            // don't change it.
            foreach (var root in Engine.Roots.ToList())
                foreach (var go in Subtree(root))
                    yield return go;
        }

        private static IEnumerable<GameObject> Subtree(GameObject go)
        {
            // Destroyed objects compare equal to null and are skipped.
            if (go == null)
                yield break;
            yield return go;
            var t = go.transform;
            for (int i = 0; i < t.childCount; i++)
                foreach (var child in Subtree(t.GetChild(i).gameObject))
                    yield return child;
        }

        public static string PathOf(GameObject go)
        {
            var parts = new List<string>();
            for (var t = go.transform; t != null; t = t.parent)
                parts.Add(t.gameObject.name);
            parts.Reverse();
            return string.Join("/", parts);
        }

        /// <summary>
        /// The object at path: a full hierarchy path or a unique suffix of one (whole names; a
        /// "(Clone)" ending may be left out). Active objects are preferred; among several active
        /// ones, those that can take the command (canAct) are kept. An inactive object is returned
        /// only when it is the one match. Returns null and sets error otherwise.
        /// </summary>
        public static GameObject Find(string path, out string error, Func<GameObject, bool> canAct = null)
        {
            error = null;
            // Leading and trailing slashes and empty segments are ignored: "/Canvas//Menu/" is
            // "Canvas/Menu".
            var wanted = path.Trim().Trim('/').Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (wanted.Length == 0)
            {
                error = "error: empty path";
                return null;
            }
            // Matches compares from the last segment upward, so "Play/Label" matches
            // "Canvas/PickScreen/Play/Label".
            var matches = All().Where(go => Matches(go, wanted)).ToList();
            var active = matches.Where(go => go.activeInHierarchy).ToList();
            // canAct narrows the choice only when it keeps at least one; otherwise every active
            // match is listed as ambiguous.
            if (active.Count > 1 && canAct != null && active.Count(canAct) > 0)
                active = active.Where(canAct).ToList();
            if (active.Count == 1)
                return active[0];
            if (active.Count > 1)
                error = "error: " + path + " is ambiguous: " + string.Join(", ", active.Select(PathOf));
            else if (matches.Count == 1)
                return matches[0];
            else if (matches.Count > 1)
                error = "error: no active object at " + path + " (inactive: " + string.Join(", ", matches.Select(PathOf)) + ")";
            else
                error = "error: no object at " + path;
            return null;
        }

        private static bool Matches(GameObject go, string[] wanted)
        {
            var t = go.transform;
            for (int i = wanted.Length - 1; i >= 0; i--)
            {
                // A path with more segments than the object has ancestors doesn't match.
                if (t == null || !NameMatches(t.gameObject.name, wanted[i]))
                    return false;
                t = t.parent;
            }
            return true;
        }

        private static bool NameMatches(string name, string wanted)
        {
            if (string.Equals(name, wanted, StringComparison.Ordinal))
                return true;
            // "(Clone)" is cut without a space: "Unit(Clone)" matches "Unit", and the full name
            // matches too.
            return name.EndsWith(CloneSuffix, StringComparison.Ordinal)
                && string.Equals(name.Substring(0, name.Length - CloneSuffix.Length), wanted, StringComparison.Ordinal);
        }

        // ---- show ------------------------------------------------------------------------------

        /// <summary>The active hierarchy under go (every root when go is null), one object a line.</summary>
        public static string Show(GameObject go)
        {
            var sb = new StringBuilder();
            if (go == null)
            {
                foreach (var root in Engine.Roots.ToList())
                    if (root != null && root.activeInHierarchy)
                        Show(root, 0, sb);
            }
            else if (!go.activeInHierarchy)
                sb.Append(go.name).Append(" (inactive)\n");
            else
                Show(go, 0, sb);
            return sb.ToString();
        }

        private static void Show(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name).Append(Describe(go)).Append('\n');
            var t = go.transform;
            for (int i = 0; i < t.childCount; i++)
            {
                var child = t.GetChild(i).gameObject;
                // Only the child's own flag is checked, since its parent is already known to be
                // active.
                if (child.activeSelf)
                    Show(child, depth + 1, sb);
            }
        }

        /// <summary>The visible state of one object: texts, button, toggle, sprite, animator, sounds, camera position, faction.</summary>
        public static string Describe(GameObject go)
        {
            var text = new List<string>();
            var state = new List<string>();

            // An input field's own text is not printed again as a plain text.
            var input = go.GetComponent<TMP_InputField>();
            if (input != null)
                state.Add("input " + Quote(input.text) + (input.interactable ? "" : " disabled"));
            else
            {
                var tmp = go.GetComponent<TMP_Text>();
                if (tmp != null && !string.IsNullOrEmpty(tmp.text))
                    text.Add(Quote(tmp.text));
            }

            var toggle = go.GetComponent<Toggle>();
            if (toggle != null)
                state.Add("toggle " + (toggle.isOn ? "on" : "off") + (toggle.interactable ? "" : " disabled"));
            var button = go.GetComponent<Button>();
            if (button != null)
                state.Add(button.IsInteractable() ? "button" : "button disabled");

            var image = go.GetComponent<Image>();
            if (image != null && image.enabled)
                state.Add("image " + SpriteName(image.sprite));
            var spriteRenderer = go.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
                state.Add("sprite " + SpriteName(spriteRenderer.sprite));
            // A destroyed component still passes the type test but compares equal to null, hence
            // the second check.
            if (go.GetComponent<Rendania.View.ProgressBar>() is Rendania.View.ProgressBar bar && bar != null)
                state.Add(FormattableString.Invariant($"progress {bar.fill.localScale.x:0.##}"));

            var animator = go.GetComponent<Animator>();
            if (animator != null && !string.IsNullOrEmpty(animator.LastTrigger))
                state.Add("anim " + animator.LastTrigger);

            foreach (var audio in go.GetComponents<AudioSource>())
                if (audio.clip != null)
                    state.Add("audio " + audio.clip.name + (audio.isPlaying ? " playing" : " stopped")
                        + " vol " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture));

            if (go.GetComponent<Camera>() != null)
                state.Add(FormattableString.Invariant($"at {go.transform.position.x:0.##}, {go.transform.position.y:0.##}"));

            var faction = go.GetComponent<IFactionMember>();
            // The interface test alone doesn't see destroyed components; the Component comparison
            // does.
            if (faction is Component fc && fc != null)
                state.Add("faction " + faction.Faction);

            var sb = new StringBuilder();
            foreach (var t in text)
                sb.Append(' ').Append(t);
            if (state.Count > 0)
                sb.Append(" (").Append(string.Join(", ", state)).Append(')');
            return sb.ToString();
        }

        private static string SpriteName(Sprite sprite) => sprite != null ? sprite.name : "-";

        /// <summary>
        /// Line breaks are escaped so one object stays on one line; carriage returns are dropped.
        /// </summary>
        private static string Quote(string s) =>
            "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";

        // ---- map -------------------------------------------------------------------------------

        /// <summary>
        /// The board, one field a line: "[x,y]" (its object's name), type, a city's name, owner,
        /// the unit on it (count, morale, faction), a power-up, and whether it is highlighted.
        /// </summary>
        public static string Map()
        {
            var services = MainController.Instance?.Services;
            // Destroyed fields are left out.
            var fields = services?.MapService?.Map?.fields?.Where(f => f is UnityEngine.Object o && o != null).ToList();
            if (fields == null || fields.Count == 0)
                return "no map\n";

            var sb = new StringBuilder();
            sb.Append("map ").Append(services.MapService.MapWidth).Append('x').Append(services.MapService.MapHeight)
              .Append(", seed ").Append(services.MapService.MapSeed);
            // The turn and player are printed only while a game is on.
            if (services.GamePlayService.IsGameOn)
                sb.Append(", turn ").Append(services.TurnService.TurnCount).Append(", playing ").Append(services.TurnService.Current);
            sb.Append('\n');
            foreach (var field in fields)
            {
                sb.Append(field.GameObject.name).Append(' ').Append(field.Type);
                if (field.IsCity())
                    sb.Append(' ').Append(Quote(field.GameObject.GetComponentInChildren<TextMeshPro>(true)?.text));
                sb.Append(' ').Append(field.FactionMember.Faction);
                var unit = services.UnitsService.GetUnitAt(field);
                if (unit != null)
                    sb.Append(", units ").Append(unit.Count).Append(" morale ").Append(unit.Morale).Append(' ').Append(unit.FactionMember.Faction)
                      .Append(Lit(unit.gameObject) ? " (highlighted)" : "");
                var powerUp = services.PowerUpsService.GetPowerUp(field);
                if (powerUp != null)
                    sb.Append(", power-up ").Append(powerUp);
                if (Lit(field.GameObject))
                    sb.Append(", highlighted");
                sb.Append('\n');
            }
            return sb.ToString();
        }

        private static bool Lit(GameObject go) => go.transform.Find("Highlight")?.gameObject.activeSelf == true;

        /// <summary>
        /// What a tap on go reaches when go has a 2D collider: as the engine's raycast, the
        /// enabled collider nearest the camera (lowest z) at that spot, e.g. a unit over its field.
        /// </summary>
        public static GameObject Hit(GameObject go)
        {
            if (go.GetComponent<Collider2D>() == null)
                return go;
            Vector2 spot = go.transform.position;
            // Vector2 drops z, so objects match on exact x and y only; the lowest z among them
            // wins.
            return All().Where(o => o.activeInHierarchy && o.GetComponent<Collider2D>() is Collider2D c && c.enabled
                    && (Vector2)o.transform.position == spot)
                .OrderBy(o => o.transform.position.z).FirstOrDefault() ?? go;
        }
    }
}
