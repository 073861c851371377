using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Windows.Forms;
using BFDX.IO.Ports.Protocol_v1;

public sealed partial class MainForm
{
  private static string Caption(string name)
  {
    return ResourceRegistry.GetEntryByName(name).GetText();
  }

  private void Report(BackgroundWorker worker, string message, WorkItemInfo item)
  {
    worker.ReportProgress(this.progressValue, new WorkerMessageEventArgs(message, item));
  }

  private void MainForm_LoadBody(object sender, EventArgs e)
  {
    this.UpdateControls();
  }

  /// <summary>
  /// While a worker runs, closing is cancelled and deferred. isClosing is set and cancellation is
  /// requested, and the completion handler calls Close again once isBusy has been cleared.
  /// </summary>
  private void MainForm_FormClosingBody(object sender, FormClosingEventArgs e)
  {
    if (!this.isBusy)
      return;
    e.Cancel = true;
    this.isClosing = true;
    this.StopWork();
  }

  /// <summary>
  /// Stop is usable only while busy, and Write and Settings only while idle, so at most one worker
  /// runs at a time.
  /// </summary>
  private void UpdateControlsBody()
  {
    this.button1.Enabled = !this.isBusy;
    this.button2.Enabled = this.isBusy;
    this.button3.Enabled = !this.isBusy;
  }

  private void Button1_ClickBody(object sender, EventArgs e)
  {
    this.StartWork();
  }

  private void Button2_ClickBody(object sender, EventArgs e)
  {
    this.StopWork();
  }

  private void StartWorkBody()
  {
    // RunWorkerAsync throws InvalidOperationException on a worker that is already running, and
    // this guard avoids reaching it.
    if (this.isBusy)
      return;
    if (!EncryptedStrings.AreSettingsComplete())
    {
      HostBridge.Notify(Caption("SettingsIncomplete"));
      return;
    }
    this.isBusy = true;
    // Reset so the bar does not start from the previous run's percentage.
    this.progressValue = 0;
    this.label2.Text = Caption("Write");
    this.UpdateControls();
    this.backgroundWorker.RunWorkerAsync();
  }

  private void StopWorkBody()
  {
    if (this.isBusy)
      this.backgroundWorker.CancelAsync();
  }

  private void AppendMessageBody(string message)
  {
    this.textBox.AppendText(message + Environment.NewLine);
  }

  private WorkResult ExecuteWorkBody(bool verify, BackgroundWorker worker, DoWorkEventArgs e)
  {
    // TryConnect closes the port itself on failure, so this path returns without the finally
    // block.
    if (!this.TryConnect(worker, e))
      return WorkResult.Failed;
    try
    {
      if (this.RunSteps(HostBridge.IsEnabled("Erase"), true, verify, worker, e))
        return WorkResult.Done;
      // RunSteps returns false both on cancellation and on a mismatch, and e.Cancel tells the two
      // apart.
      return e.Cancel ? WorkResult.Cancelled : WorkResult.Failed;
    }
    finally
    {
      // The port is released on success, failure, cancellation and exception alike.
      this.serialPort.Close();
      this.isConnected = false;
    }
  }

  private bool CheckValuesBody(string sent, string answered)
  {
    return sent == answered;
  }

  private bool RunStepsBody(bool erase, bool write, bool verify, BackgroundWorker worker, DoWorkEventArgs e)
  {
    // The erase reply is only reported and is never checked.
    if (erase)
      this.Report(worker, this.payloadInvoker.Invoke(this.serialPort, "E"), null);
    // Short-circuit evaluation means the verify pass runs only if the write pass succeeded.
    return (!write || this.RunStep(worker, e, false)) && (!verify || this.RunStep(worker, e, true));
  }

  private bool RunStepBody(BackgroundWorker worker, DoWorkEventArgs e, bool verify)
  {
    byte[] data = HostBridge.LoadBytes(this.filePath, true);
    int size = int.Parse(HostBridge.LookupText("BlockSize"));
    // Ceiling division. For example, 10 bytes with a size of 4 give 3 blocks of 4, 4 and 2 bytes.
    // Empty data gives 0 blocks and returns true without sending anything. A size of 0 throws
    // DivideByZeroException.
    int count = (data.Length + size - 1) / size;
    for (int index = 0; index < count; index++)
    {
      if (worker.CancellationPending)
      {
        e.Cancel = true;
        return false;
      }
      // The last block is cut to the remainder. In the example above, block 2 copies 10 - 8 = 2
      // bytes.
      byte[] block = new byte[Math.Min(size, data.Length - index * size)];
      Array.Copy(data, index * size, block, 0, block.Length);
      string sent = HostBridge.FormatBlock(index, block, true);
      // The read request leaves out the data. The reply is re-formatted with true, so both
      // compared texts come from the same formatter.
      string request = verify ? "R " + HostBridge.FormatBlock(index, block, false) : "W " + sent;
      WorkItemInfo answer = this.ProcessWorkItem(request, worker, e, verify);
      // A null answer, meaning an unparsable reply, counts as a difference.
      bool same = answer != null && this.CheckValues(sent, HostBridge.FormatBlock(answer.GetIndex(), answer.GetData(), true));
      // This is the percentage of blocks done. With 3 blocks, block 0 gives 33 and the last block
      // gives 100.
      this.progressValue = (index + 1) * 100 / count;
      this.Report(worker, Caption(!same ? "Differs" : verify ? "Verified" : "Written") + " " + index, answer);
      if (!same)
        return false;
    }
    return true;
  }

  private void DoWorkCoreBody(BackgroundWorker worker, DoWorkEventArgs e)
  {
    e.Result = this.ExecuteWork(HostBridge.IsEnabled("Verify"), worker, e);
  }

  private void DoSecondaryWorkCoreBody(BackgroundWorker worker, DoWorkEventArgs e)
  {
    // This only opens and closes the port to test the settings. The connect report is its only
    // outcome.
    if (!this.TryConnect(worker, e))
      return;
    this.serialPort.Close();
    this.isConnected = false;
  }

  private bool TryConnectBody(BackgroundWorker worker, DoWorkEventArgs e)
  {
    try
    {
      // Every setting is parsed from text. A malformed value throws here and is reported through
      // the catch below.
      this.serialPort = new ProSerialPort(HostBridge.LookupText("Port"), int.Parse(HostBridge.LookupText("BaudRate")),
        (Parity) Enum.Parse(typeof (Parity), HostBridge.LookupText("Parity")), int.Parse(HostBridge.LookupText("DataBits")),
        (StopBits) Enum.Parse(typeof (StopBits), HostBridge.LookupText("StopBits")),
        (Handshake) Enum.Parse(typeof (Handshake), HostBridge.LookupText("Handshake")));
      this.serialPort.ReadTimeout = int.Parse(HostBridge.LookupText("Timeout"));
      this.serialPort.Open();
      this.isConnected = true;
      this.Report(worker, Caption("Connected") + " " + this.payloadInvoker.Invoke(this.serialPort, "I"), null);
      return true;
    }
    catch (Exception error)
    {
      // If construction failed, serialPort may still refer to a port from an earlier run.
      if (this.serialPort != null)
        this.serialPort.Close();
      this.isConnected = false;
      this.Report(worker, ResourceStrings.ErrorPrefix + error.Message, null);
      return false;
    }
  }

  private WorkItemInfo ParseWorkItemBody(string text)
  {
    // Expected reply shape is "<index> <hex>". For example, "3 0AFF" gives index 3 and bytes 0x0A,
    // 0xFF. "3 " gives an empty array. Any other shape, an odd hex length or a bad digit gives
    // null.
    string[] parts = text.Split(' ');
    int index;
    if (parts.Length != 2 || !int.TryParse(parts[0], out index) || parts[1].Length % 2 != 0)
      return null;
    byte[] data = new byte[parts[1].Length / 2];
    for (int at = 0; at < data.Length; at++)
    {
      if (!byte.TryParse(parts[1].Substring(at * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out data[at]))
        return null;
    }
    return new WorkItemInfo(index, data);
  }

  private void BackgroundWorker_DoWorkBody(object sender, DoWorkEventArgs e)
  {
    this.DoWorkCore((BackgroundWorker) sender, e);
  }

  private WorkItemInfo ProcessWorkItemBody(string text, BackgroundWorker worker, DoWorkEventArgs e, bool verify)
  {
    return this.ParseWorkItem(this.payloadInvoker.Invoke(this.serialPort, text));
  }

  private void BackgroundWorker_RunWorkerCompletedBody(object sender, RunWorkerCompletedEventArgs e)
  {
    // The Result property throws when Error is set or the run was cancelled, so it is read only
    // when neither is true.
    WorkResult result = e.Error != null ? WorkResult.Failed : e.Cancelled ? WorkResult.Cancelled : (WorkResult) e.Result;
    if (e.Error != null)
      this.AppendMessage(ResourceStrings.ErrorPrefix + e.Error.Message);
    this.resultCode = (int) result;
    // The caption is looked up by the enum name, so each WorkResult name needs a registry entry.
    // Without one, Caption dereferences null.
    this.label2.Text = Caption(result.ToString());
    this.AppendMessage(this.label2.Text);
    this.notifyIcon.ShowBalloonTip(3000, this.Text, this.label2.Text, result == WorkResult.Done ? ToolTipIcon.Info : ToolTipIcon.Warning);
    this.isBusy = false;
    this.UpdateControls();
    // This completes a close that FormClosing deferred. isBusy is already false, so the close now
    // goes through.
    if (this.isClosing)
      this.Close();
  }

  private void BackgroundWorker_ProgressChangedBody(object sender, ProgressChangedEventArgs e)
  {
    // progressValue stays within 0..100, the ProgressBar's default range.
    this.progressBar.Value = e.ProgressPercentage;
    this.OnWorkerMessage(this, (WorkerMessageEventArgs) e.UserState);
  }

  private bool OnWorkerMessageBody(object sender, WorkerMessageEventArgs e)
  {
    this.AppendMessage(e.GetMessage());
    return true;
  }

  private void Button3_ClickBody(object sender, EventArgs e)
  {
    using (SettingsForm2 settings = new SettingsForm2())
    {
      // The dialog is disposed before the worker starts, and only OK continues.
      if (settings.ShowDialog(this) != DialogResult.OK)
        return;
    }
    // This is a fresh worker on each click, without cancellation support. StopWork cancels only
    // backgroundWorker, so Stop does not affect this run.
    BackgroundWorker worker = new BackgroundWorker();
    worker.WorkerReportsProgress = true;
    worker.DoWork += this.SecondaryWorker_DoWork;
    worker.ProgressChanged += this.SecondaryWorker_ProgressChanged;
    worker.RunWorkerCompleted += this.SecondaryWorker_RunWorkerCompleted;
    this.isBusy = true;
    this.UpdateControls();
    worker.RunWorkerAsync();
  }

  private void SecondaryWorker_DoWorkBody(object sender, DoWorkEventArgs e)
  {
    this.DoSecondaryWorkCore((BackgroundWorker) sender, e);
  }

  private void SecondaryWorker_RunWorkerCompletedBody(object sender, RunWorkerCompletedEventArgs e)
  {
    ((BackgroundWorker) sender).Dispose();
    // The worker disposed above is the per-click worker created in Button3_ClickBody.
    this.isBusy = false;
    this.UpdateControls();
    if (this.isClosing)
      this.Close();
  }

  private void SecondaryWorker_ProgressChangedBody(object sender, ProgressChangedEventArgs e)
  {
    this.OnWorkerMessage(this, (WorkerMessageEventArgs) e.UserState);
  }

  private void DisposeBody(bool disposing)
  {
    if (disposing && this.components != null)
    {
      // The icon is hidden before disposal so that it leaves the notification area.
      this.notifyIcon.Visible = false;
      this.components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponentBody()
  {
    this.components = new Container();
    this.tableLayoutPanel = new TableLayoutPanel();
    this.label1 = new Label();
    this.textBox = new TextBox();
    this.progressBar = new ProgressBar();
    this.label2 = new Label();
    this.button1 = new Button();
    this.button2 = new Button();
    this.button3 = new Button();
    this.backgroundWorker = new BackgroundWorker();
    this.notifyIcon = new NotifyIcon(this.components);
    this.label1.Text = Caption("File") + " " + this.filePath;
    this.textBox.Multiline = true;
    this.textBox.ReadOnly = true;
    this.textBox.ScrollBars = ScrollBars.Vertical;
    this.label2.Text = Caption("Ready");
    this.button1.Text = Caption("Write");
    this.button1.Click += this.Button1_Click;
    this.button2.Text = Caption("Stop");
    this.button2.Click += this.Button2_Click;
    this.button3.Text = Caption("Settings");
    this.button3.Click += this.Button3_Click;
    this.tableLayoutPanel.Dock = DockStyle.Fill;
    this.tableLayoutPanel.ColumnCount = 3;
    this.tableLayoutPanel.RowCount = 5;
    for (int column = 0; column < 3; column++)
      this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F / 3));
    Control[] rows = { this.label1, this.textBox, this.progressBar, this.label2 };
    for (int row = 0; row < rows.Length; row++)
    {
      rows[row].Dock = DockStyle.Fill;
      // Row 1, the text box, takes the remaining height, and the other rows size to their content.
      this.tableLayoutPanel.RowStyles.Add(new RowStyle(row == 1 ? SizeType.Percent : SizeType.AutoSize, 100F));
      this.tableLayoutPanel.Controls.Add(rows[row], 0, row);
      this.tableLayoutPanel.SetColumnSpan(rows[row], 3);
    }
    this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
    this.tableLayoutPanel.Controls.Add(this.button1, 0, 4);
    this.tableLayoutPanel.Controls.Add(this.button2, 1, 4);
    this.tableLayoutPanel.Controls.Add(this.button3, 2, 4);
    this.backgroundWorker.WorkerReportsProgress = true;
    this.backgroundWorker.WorkerSupportsCancellation = true;
    this.backgroundWorker.DoWork += this.BackgroundWorker_DoWork;
    this.backgroundWorker.ProgressChanged += this.BackgroundWorker_ProgressChanged;
    this.backgroundWorker.RunWorkerCompleted += this.BackgroundWorker_RunWorkerCompleted;
    this.Text = ResourceRegistry.GetTitle();
    this.notifyIcon.Icon = SystemIcons.Application;
    this.notifyIcon.Text = this.Text;
    this.notifyIcon.Visible = true;
    this.ClientSize = new Size(480, 360);
    this.Controls.Add(this.tableLayoutPanel);
    this.Load += this.MainForm_Load;
    this.FormClosing += this.MainForm_FormClosing;
  }

  private static void InitializeFieldsBody(ref PayloadInvoker invoker, ref string path)
  {
    invoker = new PayloadInvoker();
    string[] arguments = Environment.GetCommandLineArgs();
    // Program auto-starts writing only when this argument is present. Otherwise the file is
    // "zone.bin", relative to the working directory.
    path = arguments.Length > 1 ? arguments[1] : "zone.bin";
  }

  private void InitializeBody(bool autoStart)
  {
    this.InitializeComponent();
    // Writing starts while the form is still being constructed, before it is shown.
    if (autoStart)
      this.StartWork();
  }

  private partial struct ResourceStrings
  {
    private static void StaticConstructorBody()
    {
      // Caption needs a registry entry named "ErrorPrefix", or this initializer throws on first
      // use of ResourceStrings.
      ErrorPrefix = Caption("ErrorPrefix");
    }
  }

  private sealed partial class WorkerMessageEventArgs
  {
    private void InitializeBody(string message, WorkItemInfo item)
    {
      this.message = message;
      this.item = item;
    }

    public string GetMessage() { return this.message; }

    public WorkItemInfo GetItem() { return this.item; }
  }
}
