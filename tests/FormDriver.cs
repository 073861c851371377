using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

internal static class FormDriver
{
    /// <summary>
    /// Static is included so Call can also reach static members, passing null as owner.
    /// </summary>
    private const BindingFlags Private = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, Private).GetValue(owner);
    }

    public static object Call(Type type, object owner, string name, params object[] arguments)
    {
        return type.GetMethod(name, Private).Invoke(owner, arguments);
    }

    /// <summary>
    /// Runs the message loop until done holds, failing after 60 seconds. DoEvents lets the form's
    /// events run on the test thread.
    /// </summary>
    public static void Pump(Func<bool> done)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "timed out");
            Application.DoEvents();
            Thread.Sleep(1);
        }
    }

    public static void SaveSettings(string port, string baudRate = "9600", string timeout = "1000")
    {
        File.WriteAllLines(HostBridge.SettingsPath, new[] { "Port=" + port, "BaudRate=" + baudRate, "DataBits=8", "Parity=None",
            "StopBits=One", "Handshake=None", "BlockSize=16", "Erase=Yes", "Verify=Yes", "Timeout=" + timeout });
        HostBridge.Warm();
    }

    public static void DropSettings()
    {
        File.Delete(HostBridge.SettingsPath);
        HostBridge.Warm();
    }

    public static MainForm OpenMainForm(string zoneFile)
    {
        MainForm form = new MainForm(false);
        // Set before Show so the form starts with this zone file.
        typeof(MainForm).GetField("filePath", Private).SetValue(form, zoneFile);
        form.Show();
        return form;
    }

    public static string ZoneFile(int length)
    {
        byte[] data = new byte[length];
        // Seeding with the length gives the same bytes for a given size on every run.
        new Random(length).NextBytes(data);
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, data);
        return path;
    }

    public static void Click(object form, string button)
    {
        Field<Button>(form, button).PerformClick();
    }

    public static string Log(MainForm form)
    {
        return Field<TextBox>(form, "textBox").Text;
    }

    public static void WaitUntilIdle(MainForm form)
    {
        Pump(() => !Field<bool>(form, "isBusy"));
    }

    public static WorkResult Result(MainForm form)
    {
        // resultCode is read as an int and cast, so its values must follow WorkResult's order.
        return (WorkResult)Field<int>(form, "resultCode");
    }
}
