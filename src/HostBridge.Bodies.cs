using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

public static partial class HostBridge
{
    internal static readonly string SettingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SA800.settings");
    private static readonly Dictionary<string, string> settings = new Dictionary<string, string>();

    private static void StaticConstructorBody()
    {
        defaultText = "";
        Setup();
    }

    private static void WarmBody()
    {
        Reset();
        Setup();
        Cleanup();
    }

    private static void SetupBody()
    {
        string text = Encoding.UTF8.GetString(LoadBytes(SettingsPath, false));
        foreach (string line in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            int split = line.IndexOf('=');
            if (split > 0)
                settings[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
        }
    }

    private static void ResetBody()
    {
        settings.Clear();
    }

    private static void CleanupBody()
    {
        foreach (string name in new List<string>(settings.Keys))
        {
            if (!IsAllowed(name))
                settings.Remove(name);
        }
    }

    private static string LookupTextBody(string key)
    {
        string value;
        return settings.TryGetValue(key, out value) ? value : defaultText;
    }

    private static bool HasKeyBody(string key)
    {
        return settings.ContainsKey(key);
    }

    private static bool IsEnabledBody(string key)
    {
        return LookupText(key) == "Yes";
    }

    private static bool IsAllowedBody(string key)
    {
        return Array.Exists(EncryptedStrings.lookupTable, row => row[0] == key);
    }

    private static void NotifyBody(string message)
    {
        MessageBox.Show(message, ResourceRegistry.GetTitle());
    }

    private static byte[] LoadBytesBody(string path, bool required)
    {
        if (!required && !File.Exists(path))
            return new byte[0];
        return File.ReadAllBytes(path);
    }

    private static string FormatBlockBody(int index, byte[] data, bool withData)
    {
        return withData ? index + " " + BitConverter.ToString(data).Replace("-", "") : index.ToString();
    }
}
