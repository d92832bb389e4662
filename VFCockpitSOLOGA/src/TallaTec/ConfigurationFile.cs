/*
 * Reads configuracion.ini once, when constructed, and serves its values by exact, case-sensitive
 * key; a missing file makes the constructor throw, and a missing key makes ReadSetting throw.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TallaTec
{
    /// <summary>
    /// Settings from configuracion.ini beside the executable: plain key=value lines.
    /// </summary>
    class ConfigurationFile
    {
        private Dictionary<string, string> settings = new Dictionary<string, string>();

        public ConfigurationFile()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "configuracion.ini");
            foreach (string line in File.ReadAllLines(path))
            {
                int equals = line.IndexOf('=');
                // Lines without '=', or starting with it, are ignored; a repeated key keeps its
                // last value; both sides are trimmed, so "port = COM3" maps port to COM3.
                if (equals > 0) settings[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
            }
        }

        public string ReadSetting(string key)
        {
            string value;
            if (!settings.TryGetValue(key, out value)) throw new KeyNotFoundException("Setting '" + key + "' not found in configuracion.ini");
            return value;
        }
    }
}
