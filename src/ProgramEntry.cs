/*
 * Start runs Program.Main on a single-threaded apartment thread, as Windows Forms requires.
 */
using System;

internal static class ProgramEntry
{
  [STAThread]
  private static void Start() { Program.Main(); }
}
