// The program's start: opens the main window.
using System;
using System.Windows.Forms;

namespace AbstractFormGenerator
{
  static class Program
  {
    [STAThread]
    static void Main()
    {
      Application.Run(new AbstractFormGeneratorForm());
    }
  }
}
