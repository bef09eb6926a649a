/*
 * Drives the real Form1 and GridPanel as Program joins them: private handlers and fields are
 * reached by reflection, and a modal dialog is answered from a timer through Application.OpenForms.
 * Settings go to a temporary XDG_CONFIG_HOME, which Mono's ApplicationData follows.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameOfLife_Remaster.Tests;

static class Ui
{
    private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static readonly string SettingsPath;
    public static readonly string Library = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Library");

    static Ui()
    {
        string configHome = Path.Combine(Path.GetTempPath(), "gol-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        SettingsPath = Path.Combine(configHome, "GameOfLife-Remaster", "settings.json");
    }

    /// <summary>Writes the settings file (none when null), then opens the main window.</summary>
    public static Form1 Start(string? settings = "{\"hideIntro\":true}")
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath)!);
        if (settings == null) File.Delete(SettingsPath);
        else File.WriteAllText(SettingsPath, settings);
        return Open();
    }

    /// <summary>
    /// Creates and shows Form1 as Program.Main does, keeping the settings file as it is; a dialog
    /// that no test answers within two seconds is closed and fails the test instead of hanging it.
    /// </summary>
    public static Form1 Open()
    {
        var form = new Form1();
        string? unexpected = null;
        using (Answer(d => { unexpected = d.Text; d.Close(); }, 2000))
            form.Show();
        Application.DoEvents();
        Assert.Null(unexpected);
        return form;
    }

    public static object? Call(object target, string method, params object?[] args) =>
        target.GetType().GetMethod(method, Any)!.Invoke(target, args);

    public static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, Any)!.GetValue(target)!;

    public static GridPanel Grid(Form1 form) => Get<GridPanel>(form, "_centerPanel");

    public static ToolStripButton Button(Form1 form, int number) => Get<ToolStripButton>(form, "toolStripButton" + number);

    public static void Mouse(GridPanel grid, string handler, MouseButtons button, int x, int y, int delta = 0) =>
        Call(grid, handler, grid, new MouseEventArgs(button, 1, x, y, delta));

    public static void Key(GridPanel grid, Keys key) => Call(grid, "OnKeyDown", grid, new KeyEventArgs(key));

    public static void Click(GridPanel grid, int x, int y) => Drag(grid, MouseButtons.Left, x, y, x, y);

    /// <summary>Presses at the first point, moves there in 4-pixel steps along x then y, releases.</summary>
    public static void Drag(GridPanel grid, MouseButtons button, int x1, int y1, int x2, int y2)
    {
        Mouse(grid, "OnMouseDown", button, x1, y1);
        for (int x = x1; x != x2; x += Math.Sign(x2 - x) * Math.Min(4, Math.Abs(x2 - x)))
            Mouse(grid, "OnMouseMove", button, x, y1);
        for (int y = y1; y != y2; y += Math.Sign(y2 - y) * Math.Min(4, Math.Abs(y2 - y)))
            Mouse(grid, "OnMouseMove", button, x2, y);
        Mouse(grid, "OnMouseMove", button, x2, y2);
        Mouse(grid, "OnMouseUp", button, x2, y2);
    }

    /// <summary>Answers the next modal dialog once it is open; disposing stops the wait.</summary>
    public static IDisposable Answer(Action<Form> reply, int interval = 50)
    {
        var timer = new System.Windows.Forms.Timer { Interval = interval };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (dialog == null) return;
            timer.Stop();
            reply(dialog);
        };
        timer.Start();
        return timer;
    }

    /// <summary>Runs the message loop until the condition holds or the time is up.</summary>
    public static bool Pump(Func<bool> until, int milliseconds)
    {
        var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
        while (!until() && DateTime.UtcNow < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return until();
    }
}
