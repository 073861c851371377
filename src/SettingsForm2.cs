using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

public sealed partial class SettingsForm2 : Form
{
    string _settingsPath;
    List<Record> _records;
    IContainer components;
    Button okButton;
    TableLayoutPanel tableLayoutPanel;
    Label label1;
    Label label2;
    ComboBox comboBox1;
    ComboBox comboBox2;
    Label label3;
    ComboBox comboBox3;
    Label label4;
    ComboBox comboBox4;
    ComboBox comboBox5;
    Label label5;
    NumericUpDown numericUpDown1;
    Label label6;
    Label label7;
    ComboBox comboBox6;
    Label label8;
    ComboBox comboBox7;
    Label label9;
    ComboBox comboBox8;
    ComboBox comboBox9;
    Label label10;

    public SettingsForm2()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Each member here forwards to the dispatcher with the form as the first argument. Event
    /// handlers append sender and e in that order, so keep that positional order.
    /// </summary>
    void LoadSettings()
    {
        object[] arguments = new object[] { this };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "(K-<TNK'![", arguments);
    }

    void ApplySettings()
    {
        object[] arguments = new object[] { this };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "qg=HcNK'![", arguments);
    }

    void SettingsForm2_Load(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "@]>BKNK'![", arguments);
    }

    /// <summary>
    /// Each of the nine combo handlers has its own identifier string. They are attached to
    /// comboBox1..9 in the same order in InitializeComponentBody.
    /// </summary>
    void ComboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "bG^G^NK'![", arguments);
    }

    void ComboBox2_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "#,mQCNK'![", arguments);
    }

    void ComboBox3_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "CT*8SNK'![", arguments);
    }

    void ComboBox4_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "lDor+NK'![", arguments);
    }

    void ComboBox5_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "CTEJVNK'![", arguments);
    }

    void ComboBox6_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "^8d3SNK'![", arguments);
    }

    void ComboBox7_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "or=%5NK'![", arguments);
    }

    void ComboBox8_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "9ra57NK'![", arguments);
    }

    void ComboBox9_SelectedIndexChanged(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "Kr'fjNK'![", arguments);
    }

    void OkButton_Click(object sender, EventArgs e)
    {
        object[] arguments = new object[] { this, sender, e };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "h5--mNK'![", arguments);
    }

    /// <summary>
    /// Message is a struct, so boxing it into arguments copies it. The finally block copies
    /// arguments[1] back into the caller's ref, even when Evaluate throws. Without that copy,
    /// changes made during dispatch would be lost.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        object[] arguments = new object[] { this, msg, keyData };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        try
        {
            // The unboxing cast throws NullReferenceException if Evaluate returns null, and
            // InvalidCastException if it returns a non-bool.
            return (bool)dispatcher.Evaluate(stream, "A>G6HNK'![", arguments);
        }
        finally
        {
            msg = (Message)arguments[1];
        }
    }

    /// <summary>
    /// The disposing flag is passed through unchanged as the second argument.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        object[] arguments = new object[] { this, disposing };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "j/7ouNK'![", arguments);
    }

    void UpdateState()
    {
        object[] arguments = new object[] { this };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "ooG,oNK'![", arguments);
    }

    /// <summary>
    /// The constructor calls this first, so controls, labels and _settingsPath exist only after it
    /// returns.
    /// </summary>
    void InitializeComponent()
    {
        object[] arguments = new object[] { this };
        CallDispatcher dispatcher = ResourceProvider.GetEngine();
        Stream stream = ResourceProvider.GetResourceStream();
        dispatcher.Execute(stream, "QrK--NK'![", arguments);
    }
}
