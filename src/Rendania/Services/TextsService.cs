using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Display texts from the "Texts" resource: one Key=Text a line, {0} marks an insertion. A
    /// missing key gives the key itself.
    /// </summary>
    public class TextsService : Service, ITextsService
    {
        private const string TextsResource = "Texts";

        private Dictionary<string, string> texts;

        public string GetText(string key)
        {
            if (AllTexts.TryGetValue(key, out var text))
                return text;

            Log.Warning("No text for key: " + key);
            return key;
        }

        public string GetText(string key, params string[] insertions)
        {
            return string.Format(GetText(key), insertions);
        }

        /// <summary>
        /// Read on first use, so texts work before the services are loaded.
        /// </summary>
        private Dictionary<string, string> AllTexts
        {
            get
            {
                if (texts == null)
                    texts = Parse(Resources.Load<TextAsset>(TextsResource));
                return texts;
            }
        }

        private static Dictionary<string, string> Parse(TextAsset asset)
        {
            var result = new Dictionary<string, string>();
            if (asset == null)
            {
                Log.Warning("Texts resource not found: " + TextsResource);
                return result;
            }

            foreach (var rawLine in asset.text.Split('\n'))
            {
                var line = rawLine.TrimEnd('\r');
                int separator = line.IndexOf('=');
                if (separator <= 0)
                    continue;

                result[line.Substring(0, separator).Trim()] = line.Substring(separator + 1);
            }
            return result;
        }
    }
}
