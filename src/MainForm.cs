/*
 * Every form method except GetResultCode and the constructor works the same way: it packs the form
 * instance into an object array, followed by that method's own parameters in order. It passes the
 * array, with the stream from ResourceProvider.GetResourceStream, to the CallDispatcher from
 * ResourceProvider.GetEngine, under a key string specific to that method. Methods with a result
 * call Evaluate and cast what it returns. Void methods call Execute. Construction runs
 * InitializeFields first, then Initialize. The dispatched code gets the form itself, which is how
 * the fields and controls declared here can be reached from it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BFDX.IO.Ports.Protocol_v1;

public sealed partial class MainForm : Form
{
  private ProSerialPort serialPort;
  private int progressValue;
  private int resultCode;
  private NotifyIcon notifyIcon;
  private PayloadInvoker payloadInvoker;
  private bool isBusy;
  private bool isConnected;
  private bool isClosing;
  private string filePath;
  private IContainer components;
  private ProgressBar progressBar;
  private Button button1;
  private Button button2;
  private BackgroundWorker backgroundWorker;
  private TableLayoutPanel tableLayoutPanel;
  private TextBox textBox;
  private Label label1;
  private Label label2;
  private Button button3;

  /// <summary>
  /// InitializeFields runs first, so payloadInvoker and filePath already hold their written-back
  /// values when Initialize hands the form to the dispatcher.
  /// </summary>
  public MainForm(bool autoStart)
  {
    MainForm.InitializeFields(ref this.payloadInvoker, ref this.filePath);
    this.Initialize(autoStart);
  }

  /// <summary>
  /// Reads the field directly, the only member here that does not go through the dispatcher.
  /// </summary>
  private int GetResultCode()
  {
    return this.resultCode;
  }

  private void MainForm_Load(object sender, EventArgs e)
  {
    // The slot order is the contract with the dispatched routine: 0 is the form, 1 is the sender
    // and 2 is the event args; the other methods follow the same pattern with their own
    // parameters.
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    // Execute returns nothing to the handler, and the engine and stream are fetched anew on every
    // call rather than kept in a field.
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "Hk_R$NK'![", arguments);
  }

  private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "#qV'sNK'![", arguments);
  }

  private void UpdateControls()
  {
    object[] arguments = new object[1];
    arguments[0] = this;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "OtVfUNK'![", arguments);
  }

  private void Button1_Click(object sender, EventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "Eu'arNK'![", arguments);
  }

  private void Button2_Click(object sender, EventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "Oq<V6NK'![", arguments);
  }

  private void StartWork()
  {
    object[] arguments = new object[1];
    arguments[0] = this;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "![s%hNK'![", arguments);
  }

  private void StopWork()
  {
    object[] arguments = new object[1];
    arguments[0] = this;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "cmt*:NK'![", arguments);
  }

  private void AppendMessage(string message)
  {
    object[] arguments = new object[2];
    arguments[0] = this;
    arguments[1] = message;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "Ot_lVNK'![", arguments);
  }

  /// <summary>
  /// Evaluate returns object, so a result that is not a WorkResult fails the cast with
  /// InvalidCastException here.
  /// </summary>
  private WorkResult ExecuteWork(bool verify, BackgroundWorker worker, DoWorkEventArgs e)
  {
    object[] arguments = new object[4];
    arguments[0] = this;
    arguments[1] = verify;
    arguments[2] = worker;
    arguments[3] = e;
    return (WorkResult) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), ",Vk@?NK'![", arguments);
  }

  /// <summary>
  /// The boxed result is unboxed to bool, so a null result throws NullReferenceException and a
  /// boxed value of another type throws InvalidCastException.
  /// </summary>
  private bool CheckValues(string sent, string answered)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sent;
    arguments[2] = answered;
    return (bool) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "'M+4ENK'![", arguments);
  }

  private bool RunSteps(bool erase, bool write, bool verify, BackgroundWorker worker, DoWorkEventArgs e)
  {
    object[] arguments = new object[6];
    arguments[0] = this;
    arguments[1] = erase;
    arguments[2] = write;
    arguments[3] = verify;
    arguments[4] = worker;
    arguments[5] = e;
    return (bool) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "WCi/2NK'![", arguments);
  }

  /// <summary>
  /// The array follows the parameter order, so verify sits in slot 3 here but in slot 1 in
  /// ExecuteWork; reordering parameters means reordering slots.
  /// </summary>
  private bool RunStep(BackgroundWorker worker, DoWorkEventArgs e, bool verify)
  {
    object[] arguments = new object[4];
    arguments[0] = this;
    arguments[1] = worker;
    arguments[2] = e;
    arguments[3] = verify;
    return (bool) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "AjhW>NK'![", arguments);
  }

  private void DoWorkCore(BackgroundWorker worker, DoWorkEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = worker;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "!C;^+NK'![", arguments);
  }

  private void DoSecondaryWorkCore(BackgroundWorker worker, DoWorkEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = worker;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "h*[0_NK'![", arguments);
  }

  private bool TryConnect(BackgroundWorker worker, DoWorkEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = worker;
    arguments[2] = e;
    return (bool) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "@pP(TNK'![", arguments);
  }

  private WorkItemInfo ParseWorkItem(string text)
  {
    object[] arguments = new object[2];
    arguments[0] = this;
    arguments[1] = text;
    return (WorkItemInfo) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "`a4XcNK'![", arguments);
  }

  /// <summary>
  /// DoWorkEventArgs travels by reference, so any Result or Cancel the dispatched routine sets on
  /// it is what BackgroundWorker later reports to RunWorkerCompleted.
  /// </summary>
  private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "Z<E6KNK'![", arguments);
  }

  /// <summary>
  /// Same slot layout as ParseWorkItem for the text, with worker, event args and verify appended as
  /// slots 2 to 4.
  /// </summary>
  private WorkItemInfo ProcessWorkItem(string text, BackgroundWorker worker, DoWorkEventArgs e, bool verify)
  {
    object[] arguments = new object[5];
    arguments[0] = this;
    arguments[1] = text;
    arguments[2] = worker;
    arguments[3] = e;
    arguments[4] = verify;
    return (WorkItemInfo) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), ")f1LpNK'![", arguments);
  }

  private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "F)R&!NK'![", arguments);
  }

  private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "NbaW8NK'![", arguments);
  }

  /// <summary>
  /// Its signature matches MessageFilterHandler, so it can serve as that delegate's target; the
  /// bool comes from unboxing Evaluate's result.
  /// </summary>
  private bool OnWorkerMessage(object sender, WorkerMessageEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    return (bool) ResourceProvider.GetEngine().Evaluate(ResourceProvider.GetResourceStream(), "en9u'NK'![", arguments);
  }

  private void Button3_Click(object sender, EventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "4VNg9NK'![", arguments);
  }

  private void SecondaryWorker_DoWork(object sender, DoWorkEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "Pu3O%NK'![", arguments);
  }

  private void SecondaryWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), ">%rtWNK'![", arguments);
  }

  private void SecondaryWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
  {
    object[] arguments = new object[3];
    arguments[0] = this;
    arguments[1] = sender;
    arguments[2] = e;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "05HQ.NK'![", arguments);
  }

  /// <summary>
  /// The disposing flag goes to the dispatcher in slot 1, alongside the form in slot 0.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    object[] arguments = new object[2];
    arguments[0] = this;
    arguments[1] = disposing;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "%2Fk`NK'![", arguments);
  }

  private void InitializeComponent()
  {
    object[] arguments = new object[1];
    arguments[0] = this;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "Hm4Q2NK'![", arguments);
  }

  /// <summary>
  /// Static, so the array holds only the two ref values and no form instance.
  /// </summary>
  private static void InitializeFields(ref PayloadInvoker invoker, ref string path)
  {
    object[] arguments = new object[2]
    {
      invoker,
      path
    };
    // Engine and stream are obtained before the try, so a failure in either leaves both ref
    // arguments untouched.
    CallDispatcher engine = ResourceProvider.GetEngine();
    Stream stream = ResourceProvider.GetResourceStream();
    try
    {
      engine.Execute(stream, ")]F]sNK'![", arguments);
    }
    finally
    {
      // The finally copies slots 0 and 1 back even when Execute throws. A slot holding the wrong
      // type makes this cast throw InvalidCastException, which then replaces the original
      // exception.
      invoker = (PayloadInvoker) arguments[0];
      path = (string) arguments[1];
    }
  }

  private void Initialize(bool autoStart)
  {
    object[] arguments = new object[2];
    arguments[0] = this;
    arguments[1] = autoStart;
    ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "T,!?HNK'![", arguments);
  }

  private partial struct ResourceStrings
  {
    /// <summary>
    /// Static field whose value can only come from the dispatched code run by the static
    /// constructor below.
    /// </summary>
    public static string ErrorPrefix;

    /// <summary>
    /// Runs once, before the first access to ResourceStrings, and passes null instead of an
    /// argument array.
    /// </summary>
    static ResourceStrings()
    {
      ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "`FFmgNK'![", null);
    }
  }

  private sealed partial class WorkerMessageEventArgs : EventArgs
  {
    private string message;
    private WorkItemInfo item;

    /// <summary>
    /// The constructor forwards both values to Initialize, which dispatches with the event-args
    /// instance in slot 0, not the form.
    /// </summary>
    public WorkerMessageEventArgs(string message, WorkItemInfo item)
    {
      this.Initialize(message, item);
    }

    private void Initialize(string message, WorkItemInfo item)
    {
      object[] arguments = new object[3];
      arguments[0] = this;
      arguments[1] = message;
      arguments[2] = item;
      ResourceProvider.GetEngine().Execute(ResourceProvider.GetResourceStream(), "\"CmFPNK'![", arguments);
    }
  }

  /// <summary>
  /// Same parameter and return types as OnWorkerMessage.
  /// </summary>
  private delegate bool MessageFilterHandler(object sender, WorkerMessageEventArgs e);
}
