using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

public sealed partial class SettingsForm2
{
    /// <summary>
    /// The array order defines the row index. Row i pairs with lookupTable[i] and label i.
    /// numericUpDown1 must stay last, because only rows below combos.Length are treated as combos.
    /// </summary>
    Control[] SettingControls()
    {
        return new Control[] { comboBox1, comboBox2, comboBox3, comboBox4, comboBox5, comboBox6, comboBox7, comboBox8, comboBox9, numericUpDown1 };
    }

    void LoadSettingsBody()
    {
        _records = new List<Record>();
        Control[] controls = SettingControls();
        for (int row = 0; row < controls.Length; row++)
        {
            // setting[0] is the lookup key. For combo rows the rest are the choices; for the
            // numeric row setting[1] is the default.
            string[] setting = EncryptedStrings.lookupTable[row];
            string value = HostBridge.LookupText(setting[0]);
            ComboBox combo = controls[row] as ComboBox;
            decimal number;
            if (combo != null)
                combo.SelectedIndex = Math.Max(0, combo.Items.IndexOf(value));
            else
                numericUpDown1.Value = decimal.TryParse(value, out number) && number >= numericUpDown1.Minimum && number <= numericUpDown1.Maximum ? number : decimal.Parse(setting[1]);
        }
        // Records are built in a second pass, after every control has its final value. Setting
        // SelectedIndex above raises SelectedIndexChanged. UpdateStateBody walks _records, which
        // is still empty at that point, so those calls do nothing.
        for (int row = 0; row < controls.Length; row++)
            _records.Add(new Record(EncryptedStrings.lookupTable[row][0], controls[row].Text));
    }

    void ApplySettingsBody()
    {
        // Records are refreshed from the controls first, so the file holds the current selections,
        // one name=value per line. WriteAllLines replaces any existing file.
        UpdateState();
        File.WriteAllLines(_settingsPath, _records.ConvertAll(record => record.GetName() + "=" + record.GetValue()));
        HostBridge.Warm();
        DialogResult = DialogResult.OK;
    }

    void SettingsForm2_LoadBody(object sender, EventArgs e)
    {
        LoadSettings();
    }

    void ComboBox_SelectedIndexChangedBody(object sender, EventArgs e)
    {
        UpdateState();
    }

    void OkButton_ClickBody(object sender, EventArgs e)
    {
        ApplySettings();
    }

    /// <summary>
    /// Escape cancels and closes, and true marks the key as handled. All other keys go to the base
    /// form.
    /// </summary>
    bool ProcessCmdKeyBody(ref Message msg, Keys keyData)
    {
        if (keyData != Keys.Escape)
            return base.ProcessCmdKey(ref msg, keyData);
        DialogResult = DialogResult.Cancel;
        Close();
        return true;
    }

    void DisposeBody(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// This assumes _records is in the same order as SettingControls and holds no more entries than
    /// it.
    /// </summary>
    void UpdateStateBody()
    {
        Control[] controls = SettingControls();
        for (int row = 0; row < _records.Count; row++)
            _records[row].SetValue(controls[row].Text);
    }

    void InitializeComponentBody()
    {
        components = new Container();
        tableLayoutPanel = new TableLayoutPanel();
        okButton = new Button();
        numericUpDown1 = new NumericUpDown();
        Label[] labels = { label1 = new Label(), label2 = new Label(), label3 = new Label(), label4 = new Label(), label5 = new Label(),
            label6 = new Label(), label7 = new Label(), label8 = new Label(), label9 = new Label(), label10 = new Label() };
        ComboBox[] combos = { comboBox1 = new ComboBox(), comboBox2 = new ComboBox(), comboBox3 = new ComboBox(), comboBox4 = new ComboBox(),
            comboBox5 = new ComboBox(), comboBox6 = new ComboBox(), comboBox7 = new ComboBox(), comboBox8 = new ComboBox(), comboBox9 = new ComboBox() };
        EventHandler[] changes = { ComboBox1_SelectedIndexChanged, ComboBox2_SelectedIndexChanged, ComboBox3_SelectedIndexChanged,
            ComboBox4_SelectedIndexChanged, ComboBox5_SelectedIndexChanged, ComboBox6_SelectedIndexChanged,
            ComboBox7_SelectedIndexChanged, ComboBox8_SelectedIndexChanged, ComboBox9_SelectedIndexChanged };
        numericUpDown1.Minimum = 100;
        numericUpDown1.Maximum = 60000;
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.ColumnCount = 2;
        Control[] controls = SettingControls();
        // The loop runs over the labels but indexes controls, so both arrays must have the same
        // length of ten.
        for (int row = 0; row < labels.Length; row++)
        {
            string[] setting = EncryptedStrings.lookupTable[row];
            labels[row].Text = ResourceRegistry.GetEntryByKey(setting[0]).GetText();
            labels[row].AutoSize = true;
            controls[row].Dock = DockStyle.Fill;
            if (row < combos.Length)
            {
                combos[row].DropDownStyle = ComboBoxStyle.DropDownList;
                // Skip(1) drops the key, so the remaining strings become the list choices.
                combos[row].Items.AddRange(setting.Skip(1).ToArray());
                combos[row].SelectedIndexChanged += changes[row];
            }
            tableLayoutPanel.Controls.Add(labels[row], 0, row);
            tableLayoutPanel.Controls.Add(controls[row], 1, row);
        }
        okButton.Text = ResourceRegistry.GetEntryByName("OK").GetText();
        okButton.Click += OkButton_Click;
        // The OK button sits in column 1 of the row after the last setting.
        tableLayoutPanel.Controls.Add(okButton, 1, labels.Length);
        Text = ResourceRegistry.GetEntryByName("Settings").GetText();
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(360, 340);
        Controls.Add(tableLayoutPanel);
        Load += SettingsForm2_Load;
        // This path is fixed at initialization, and ApplySettingsBody writes to it.
        _settingsPath = HostBridge.SettingsPath;
    }
}
