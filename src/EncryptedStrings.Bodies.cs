using System;

internal sealed partial class EncryptedStrings
{
    private static void StaticConstructorBody()
    {
        lookupTable = new string[][]
        {
            new string[] { "Port", "COM1", "COM2", "COM3", "COM4" },
            new string[] { "BaudRate", "9600", "19200", "38400", "57600", "115200" },
            new string[] { "DataBits", "8", "7" },
            new string[] { "Parity", "None", "Odd", "Even" },
            new string[] { "StopBits", "One", "Two" },
            new string[] { "Handshake", "None", "RequestToSend", "XOnXOff" },
            new string[] { "BlockSize", "16", "32", "64" },
            new string[] { "Erase", "Yes", "No" },
            new string[] { "Verify", "Yes", "No" },
            new string[] { "Timeout", "1000" }
        };
    }

    private static bool AreSettingsCompleteBody()
    {
        foreach (string[] row in lookupTable)
        {
            if (!HostBridge.HasKey(row[0]) || Resolve(row[0]) != HostBridge.LookupText(row[0]))
                return false;
        }
        return true;
    }

    private static int[] LookupBody(string text)
    {
        for (int row = 0; row < lookupTable.Length; row++)
        {
            int column = Array.IndexOf(lookupTable[row], text);
            if (column >= 0)
                return new int[] { row, column };
        }
        return null;
    }

    private static string ResolveBody(string name)
    {
        string[] row = lookupTable[Lookup(name)[0]];
        string value = HostBridge.LookupText(name);
        int number;
        bool allowed = row.Length == 2 ? int.TryParse(value, out number) : Array.IndexOf(row, value, 1) > 0;
        return allowed ? value : row[1];
    }
}
