/*
 * Starts the client by copying res\cli.bin over ClientLoader.dll when the update exists, loading
 * that assembly and constructing ClientLoader.EntryPoint with the command-line arguments. Any
 * failure is shown as a message box listing the nested exception messages.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ClientLoaderStarter {
  static class Program {
    static void start(Assembly a, string[] args) {
      // The created instance is not kept; args is passed as the single constructor argument.
      a.CreateInstance("ClientLoader.EntryPoint", false, BindingFlags.CreateInstance, null,
        new object[] { args }, System.Globalization.CultureInfo.CurrentCulture, null);
    }

    static string exception_str(Exception ex) {
      var r = "";
      // Walks outermost to innermost, one "->[message]" line per exception.
      for(var e = ex; e != null; e = e.InnerException) {
        r += String.Format("\n->[{0}]", e.Message);
      }
      return r;
    }

    [STAThread]
    static void Main(string[] args) {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      var cli_dir = Application.StartupPath;
      var dll_path = cli_dir + "\\ClientLoader.dll";
      var dll_update = cli_dir + "\\res\\cli.bin";
      try {
        if(File.Exists(dll_update)) {
          // The update file is not removed, so it is copied again at every start.
          File.Copy(dll_update, dll_path, true);
        }
        Assembly a = Assembly.LoadFrom(dll_path);
        start(a, args);
      } catch(Exception ex) {
        MessageBox.Show(String.Format("Критическая ошибка: {0}" +
          "\nПриложение будет закрыто.", exception_str(ex)), "MidaVik клиент", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }
  }
}
