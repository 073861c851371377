using System;
using System.IO;
using System.IO.Ports;
using BFDX.IO.Ports.Protocol_v1;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void WriteLeavesTheZoneFileInTheRadio()
    {
        // Each test uses its own port name because the stub keeps each port's radio memory for the
        // whole process.
        FormDriver.SaveSettings("COM2");
        string zone = FormDriver.ZoneFile(40);
        using (MainForm form = FormDriver.OpenMainForm(zone))
        {
            FormDriver.Click(form, "button1");
            FormDriver.WaitUntilIdle(form);
            Assert.Equal(WorkResult.Done, FormDriver.Result(form));
            Assert.Contains("Verified block 2", FormDriver.Log(form));
        }
        ProSerialPort port = new ProSerialPort("COM2", 9600, Parity.None, 8, StopBits.One, Handshake.None);
        port.Open();
        // With BlockSize=16, 40 bytes make blocks 0, 1 and 2. Block 2 holds bytes 32 to 39, so "R
        // 2" should answer those 8 bytes as hex.
        byte[] tail = new byte[8];
        Array.Copy(File.ReadAllBytes(zone), 32, tail, 0, 8);
        Assert.Equal("2 " + BitConverter.ToString(tail).Replace("-", ""), new PayloadInvoker().Invoke(port, "R 2"));
    }

    [Fact]
    public void StopEndsTheWriteCancelled()
    {
        FormDriver.SaveSettings("COM3");
        // 64 KiB at 16 bytes a block is 4096 blocks, so the write is still running when Stop is
        // clicked.
        using (MainForm form = FormDriver.OpenMainForm(FormDriver.ZoneFile(1 << 16)))
        {
            FormDriver.Click(form, "button1");
            FormDriver.Click(form, "button2");
            FormDriver.WaitUntilIdle(form);
            Assert.Equal(WorkResult.Cancelled, FormDriver.Result(form));
        }
    }

    [Fact]
    public void AMissingZoneFileFailsWithTheErrorInTheLog()
    {
        FormDriver.SaveSettings("COM1");
        string zone = Path.Combine(Path.GetTempPath(), "no-such-zone.bin");
        using (MainForm form = FormDriver.OpenMainForm(zone))
        {
            FormDriver.Click(form, "button1");
            FormDriver.WaitUntilIdle(form);
            Assert.Equal(WorkResult.Failed, FormDriver.Result(form));
            Assert.Contains("Error: ", FormDriver.Log(form));
            Assert.Contains("no-such-zone.bin", FormDriver.Log(form));
        }
    }

    [Fact]
    public void ClosingWhileWritingStopsThenCloses()
    {
        FormDriver.SaveSettings("COM4");
        MainForm form = FormDriver.OpenMainForm(FormDriver.ZoneFile(1 << 16));
        FormDriver.Click(form, "button1");
        form.Close();
        // Close during a write must not dispose the form at once. It is disposed only after the
        // write ends Cancelled.
        Assert.False(form.IsDisposed);
        FormDriver.Pump(() => form.IsDisposed);
        Assert.Equal(WorkResult.Cancelled, FormDriver.Result(form));
    }
}
