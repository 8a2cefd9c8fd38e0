// Stands in for UnityEngine.LayerMask: layer names come from ProjectSettings/TagManager.asset
// beside the running program (its `layers:` list, one `  - Name` line a layer, index = number).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct LayerMask
    {
        static string[] names;

        static string[] Names()
        {
            if (names != null) return names;
            var list = new List<string>();
            string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
            // Without this file every layer is unnamed, so NameToLayer("Default") gives -1 in this
            // stub, unlike Unity, where the built-in layers always have their names.
            if (File.Exists(path))
            {
                bool inLayers = false;
                foreach (string line in File.ReadAllLines(path))
                {
                    string t = line.Trim();
                    if (!inLayers) { inLayers = t == "layers:"; continue; }
                    if (!t.StartsWith("-")) break;
                    list.Add(t.Substring(1).Trim());
                }
            }
            return names = list.ToArray();
        }

        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return Array.IndexOf(Names(), layerName);
        }

        public static string LayerToName(int layer)
        {
            string[] n = Names();
            return layer >= 0 && layer < n.Length ? n[layer] : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
