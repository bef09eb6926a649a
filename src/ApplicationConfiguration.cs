/*
 * Applies the application-wide Windows Forms settings that Program.Main asks for before it runs
 * Form1; net48 has no generator that writes this class.
 */
using System.Windows.Forms;

namespace GameOfLife_Remaster;

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
