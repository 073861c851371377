using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class SettingsFormTests
{
    [Fact]
    public void OkSavesTheChosenValues()
    {
        FormDriver.DropSettings();
        using (SettingsForm2 form = new SettingsForm2())
        {
            form.Show();
            FormDriver.Field<ComboBox>(form, "comboBox1").SelectedItem = "COM4";
            FormDriver.Field<ComboBox>(form, "comboBox7").SelectedItem = "64";
            FormDriver.Field<NumericUpDown>(form, "numericUpDown1").Value = 2500;
            FormDriver.Click(form, "okButton");
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
        Assert.Equal("COM4", HostBridge.LookupText("Port"));
        Assert.Equal("64", HostBridge.LookupText("BlockSize"));
        Assert.Equal("2500", HostBridge.LookupText("Timeout"));
        // BaudRate was left alone, so OK saves the form's default of 9600.
        Assert.Equal("9600", HostBridge.LookupText("BaudRate"));
        Assert.True(EncryptedStrings.AreSettingsComplete());
    }

    [Fact]
    public void EscapeSavesNothing()
    {
        FormDriver.DropSettings();
        using (SettingsForm2 form = new SettingsForm2())
        {
            form.Show();
            FormDriver.Field<ComboBox>(form, "comboBox1").SelectedItem = "COM3";
            Message message = new Message();
            // Escape must report the key as handled and leave the dialog Cancelled without writing
            // the settings file.
            Assert.True((bool)FormDriver.Call(typeof(SettingsForm2), form, "ProcessCmdKey", message, Keys.Escape));
            Assert.Equal(DialogResult.Cancel, form.DialogResult);
        }
        Assert.False(File.Exists(HostBridge.SettingsPath));
        Assert.False(HostBridge.HasKey("Port"));
    }

    [Fact]
    public void TheConnectionCheckAfterOkLogsTheRadiosAnswer()
    {
        FormDriver.DropSettings();
        using (MainForm form = FormDriver.OpenMainForm("zone.bin"))
        {
            // OK is pressed from Application.Idle, which runs while the settings dialog's loop is
            // open.
            EventHandler pressOk = (sender, e) =>
            {
                SettingsForm2 settings = Application.OpenForms.OfType<SettingsForm2>().FirstOrDefault();
                if (settings != null && settings.Visible)
                    FormDriver.Click(settings, "okButton");
            };
            Application.Idle += pressOk;
            try
            {
                FormDriver.Click(form, "button3");
            }
            finally
            {
                // Removed in finally so the handler cannot press OK in later tests.
                Application.Idle -= pressOk;
            }
            FormDriver.WaitUntilIdle(form);
            Assert.Contains("Connected to SA800", FormDriver.Log(form));
        }
        Assert.True(EncryptedStrings.AreSettingsComplete());
    }
}
