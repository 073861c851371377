using System;
using System.Windows.Forms;

internal static class Program
{
  /// <summary>
  /// Windows Forms needs an STA thread. Passing any argument also starts writing at once.
  /// </summary>
  [STAThread]
  internal static void Main()
  {
    Application.EnableVisualStyles();
    Application.Run(new MainForm(Environment.GetCommandLineArgs().Length > 1));
  }
}
