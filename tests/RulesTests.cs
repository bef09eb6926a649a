/*
 * The rules the jobs rest on: Conway's counts, the ghost's quarter turn and the settings parsing.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace GameOfLife_Remaster.Tests;

/// <summary>
/// Checks the rules beneath the jobs directly: ConwayEngine on small patterns, GridPanel's private
/// quarter turn reached by reflection, and the interval limits applied when Form1 loads its
/// settings.
/// </summary>
public class RulesTests
{
    private static HashSet<(int, int)> Next(params (int, int)[] cells) => ConwayEngine.NextGeneration(new(cells));

    [Fact]
    public void Engine_AppliesBirthSurvivalAndDeathCounts()
    {
        Assert.Empty(Next((0, 0)));
        Assert.Empty(Next((0, 0), (1, 0)));
        Assert.Empty(Next((0, 0), (2, 0)));
        var block = new HashSet<(int, int)> { (0, 0), (1, 0), (0, 1), (1, 1) };
        Assert.Equal(block, Next((0, 0), (1, 0), (0, 1), (1, 1)));
        Assert.Equal(new HashSet<(int, int)> { (0, 0), (1, 0), (2, 0), (0, 1), (2, 1), (0, 2), (1, 2), (2, 2) },
            Next((1, 0), (0, 1), (1, 1), (2, 1), (1, 2)));
        Assert.Equal(block, Next((0, 0), (1, 0), (0, 1)));
    }

    [Fact]
    public void Rotation_TurnsAQuarterBackToTheOriginAndKeepsAnEmptyShape()
    {
        var rotate = typeof(GridPanel).GetMethod("RotateShape90", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)!;
        var l = new List<(int X, int Y)> { (0, 0), (0, 1), (0, 2), (1, 2) };
        // Here each (x, y) becomes (y, 1 − x), and an empty shape comes back empty.
        Assert.Equal(new[] { (0, 1), (1, 1), (2, 1), (2, 0) }, (List<(int X, int Y)>)rotate.Invoke(null, new object[] { l })!);
        Assert.Empty((List<(int X, int Y)>)rotate.Invoke(null, new object[] { new List<(int X, int Y)>() })!);
    }

    /// <summary>
    /// An interval of 20 rises to the 62 ms floor and 99999 drops to 8000. A value beyond int range
    /// gives 1000, and absent flags read as false.
    /// </summary>
    [Theory]
    [InlineData("{\"hideIntro\":true,\"musicOn\":true,\"intervalMs\":20}", 62, true, true)]
    [InlineData("{\"hideIntro\":false,\"musicOn\":false,\"intervalMs\":99999}", 8000, false, false)]
    [InlineData("{\"intervalMs\":99999999999}", 1000, false, false)]
    public void Settings_AreParsedAndTheIntervalPulledIntoRange(string json, int interval, bool music, bool hideIntro)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Ui.SettingsPath)!);
        File.WriteAllText(Ui.SettingsPath, json);
        using var form = new Form1();
        Ui.Call(form, "LoadSettings");
        Assert.Equal(interval, Ui.Get<int>(form, "_intervalMs"));
        Assert.Equal(music, Ui.Get<bool>(form, "_musicPlaying"));
        Assert.Equal(hideIntro, Ui.Get<bool>(form, "_hideIntro"));
    }
}
