using System;
using System.IO;
using BFDX.IO.Ports.Protocol_v1;
using Xunit;

public class RulesTests
{
    [Fact]
    public void SettingsAreCompleteOnlyWhenEveryValueIsAllowed()
    {
        // A missing file, an unlisted baud rate and a non-numeric timeout each leave the settings
        // incomplete.
        FormDriver.DropSettings();
        Assert.False(EncryptedStrings.AreSettingsComplete());
        FormDriver.SaveSettings("COM1", baudRate: "1234");
        Assert.False(EncryptedStrings.AreSettingsComplete());
        FormDriver.SaveSettings("COM1", timeout: "soon");
        Assert.False(EncryptedStrings.AreSettingsComplete());
        FormDriver.SaveSettings("COM1", timeout: "2500");
        Assert.True(EncryptedStrings.AreSettingsComplete());
    }

    [Fact]
    public void ABlocksWireTextIsParsedBack()
    {
        // The flag decides whether the hex bytes follow the index.
        Assert.Equal("3 0AFF", HostBridge.FormatBlock(3, new byte[] { 0x0A, 0xFF }, true));
        Assert.Equal("3", HostBridge.FormatBlock(3, new byte[] { 0x0A, 0xFF }, false));
        using (MainForm form = new MainForm(false))
        {
            WorkItemInfo item = (WorkItemInfo)FormDriver.Call(typeof(MainForm), form, "ParseWorkItem", "3 0AFF");
            Assert.Equal(3, item.GetIndex());
            Assert.Equal(new byte[] { 0x0A, 0xFF }, item.GetData());
            // An error answer or bad hex gives null instead of throwing.
            Assert.Null(FormDriver.Call(typeof(MainForm), form, "ParseWorkItem", "ERR 3"));
            Assert.Null(FormDriver.Call(typeof(MainForm), form, "ParseWorkItem", "3 0G"));
        }
    }

    [Fact]
    public void TheRegistryFindsEntriesByNameAndByKey()
    {
        Assert.Equal(ResourceRegistry.GetTitle(), ResourceRegistry.GetEntryByName("Title").GetText());
        Assert.Equal("PortCaption", ResourceRegistry.GetEntryByKey("Port").GetName());
        // The registry must hold exactly 26 entries, so adding or removing one changes this.
        Assert.Equal(26, ResourceRegistry.GetNames().Length);
        Assert.False(ResourceRegistry.HasEntry("Nothing"));
        Assert.Null(ResourceRegistry.GetEntryByKey("Nothing"));
    }

    [Fact]
    public void TheMachineCopiesRefArgumentsBack()
    {
        object[] fields = { null, null };
        // The owner is null because InitializeFields is static. Its ref results come back through
        // the fields array.
        FormDriver.Call(typeof(MainForm), null, "InitializeFields", fields);
        Assert.IsType<PayloadInvoker>(fields[0]);
        Assert.IsType<string>(fields[1]);
    }

    [Fact]
    public void TheMachinePassesABodysExceptionThroughAndNamesAnUnknownId()
    {
        // With true a missing file throws; with false it gives an empty array.
        Assert.Throws<FileNotFoundException>(() => HostBridge.LoadBytes(Path.Combine(Path.GetTempPath(), "no-such-zone.bin"), true));
        Assert.Empty(HostBridge.LoadBytes(Path.Combine(Path.GetTempPath(), "no-such-zone.bin"), false));
        // An unknown id must be named in the exception's message.
        Exception error = Assert.ThrowsAny<Exception>(() => ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "!!!!!!!!!!", null));
        Assert.Contains("!!!!!!!!!!", error.Message);
    }
}
