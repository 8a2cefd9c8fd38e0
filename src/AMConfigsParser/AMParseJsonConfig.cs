/*
 * Loads the build_config text asset from Resources, parses it with System.Text.Json and copies its
 * fields into the static AMBuildParamsInside, then returns a new AMBuildParams. Text and Flag read
 * single properties, with fallbacks for missing keys.
 */
using System.Text.Json;
using UnityEngine;

namespace AMConfigsParser
{
    /// <summary>
    /// The build's parameters, read once from the JSON build config in Resources.
    /// </summary>
    public static class AMBuildParamsInside
    {
        public static string bundle;
        public static string innerID;
        public static string platform;
        public static string[] language;
        public static string payment;
        public static bool unlock;
        public static bool hasBanner;
        public static string build_type;
        /// <summary>
        /// This is set only after a successful parse, so while the asset is missing every call
        /// loads it again and logs the error again.
        /// </summary>
        public static bool _loaded;
    }

    public static class AMParseJsonConfig
    {
        public const string configAsset = "build_config";

        public static AMBuildParams GetAMBuildParams()
        {
            if (!AMBuildParamsInside._loaded)
            {
                TextAsset asset = Resources.Load<TextAsset>(configAsset);
                if (asset == null)
                {
                    Debug.LogError("Build config not found: " + configAsset);
                }
                else
                {
                    JsonElement root = JsonDocument.Parse(asset.text).RootElement;
                    AMBuildParamsInside.bundle = Text(root, "bundle");
                    AMBuildParamsInside.innerID = Text(root, "innerID");
                    AMBuildParamsInside.platform = Text(root, "platform");
                    JsonElement languages;
                    // A missing language key gives an empty array rather than null.
                    AMBuildParamsInside.language = root.TryGetProperty("language", out languages)
                        ? JsonSerializer.Deserialize<string[]>(languages.GetRawText()) : new string[0];
                    AMBuildParamsInside.payment = Text(root, "payment");
                    AMBuildParamsInside.unlock = Flag(root, "unlock");
                    AMBuildParamsInside.hasBanner = Flag(root, "hasBanner");
                    AMBuildParamsInside.build_type = Text(root, "build_type");
                    AMBuildParamsInside._loaded = true;
                }
            }
            return new AMBuildParams();
        }

        static string Text(JsonElement root, string name)
        {
            JsonElement value;
            // A missing key gives string.Empty. A JSON null gives null from GetString, and any
            // other non-string value throws.
            return root.TryGetProperty(name, out value) ? value.GetString() : string.Empty;
        }

        static bool Flag(JsonElement root, string name)
        {
            JsonElement value;
            // A missing key reads as false. A present key must hold true or false, because
            // GetBoolean throws for other kinds.
            return root.TryGetProperty(name, out value) && value.GetBoolean();
        }
    }
}
