/*
 * One test a job of the main window, driven through Form1 and GridPanel as Program joins them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using Xunit;

namespace GameOfLife_Remaster.Tests;

/// <summary>
/// Runs one job of the main window per test. Each test opens Form1 through Ui.Start, which first
/// writes a settings file that by default only hides the intro. It then feeds GridPanel
/// pixel-placed mouse and key events and checks cells, labels, timer, files and the library list.
/// Expected cells follow from the starting view, where pixel 8 lies in cell 0, 40 in cell 2 and 72
/// in cell 4 on both axes. A dialog is answered by Ui.Answer wrapped around the step that opens it.
/// The Library folder is wiped before and after each test, because xUnit builds and disposes one
/// instance per test.
/// </summary>
public class JobsTests : IDisposable
{
    /// <summary>
    /// Wiping in the constructor too keeps a folder left by an earlier run from adding entries that
    /// the list assertions count.
    /// </summary>
    public JobsTests() => Dispose();

    public void Dispose()
    {
        if (Directory.Exists(Ui.Library)) Directory.Delete(Ui.Library, true);
    }

    private static HashSet<(int, int)> Cells(params (int, int)[] cells) => new(cells);

    [Fact]
    public void Draw_ClickTogglesACellAndADragPaints()
    {
        using var form = Ui.Start();
        var grid = Ui.Grid(form);
        var population = Ui.Get<Label>(form, "_lblPopulation");

        // Clicking the same cell twice turns it on and then off again, and the population label
        // follows each change.
        Ui.Click(grid, 8, 8);
        Assert.Equal(Cells((0, 0)), grid.GetCells());
        Assert.Equal("Population  : 1", population.Text);
        Ui.Click(grid, 8, 8);
        Assert.Empty(grid.GetCells());

        // The 4-pixel steps along row 2 from x 8 to 72 pass through every column from 0 to 4, so
        // all five cells are painted, not just the ends.
        Ui.Drag(grid, MouseButtons.Left, 8, 40, 72, 40);
        Assert.Equal(Cells((0, 2), (1, 2), (2, 2), (3, 2), (4, 2)), grid.GetCells());
        Assert.Equal("Population  : 5", population.Text);
    }

    [Fact]
    public void Navigate_PansZoomsAndMovesTheCamera()
    {
        using var form = Ui.Start();
        var grid = Ui.Grid(form);
        var (x, y) = grid.GetCameraCenter();

        // A right drag of 37 pixels left and 48 up moves the camera centre by +2 and +3 cells,
        // opposite to the drag.
        Ui.Drag(grid, MouseButtons.Right, 100, 100, 63, 52);
        Assert.Equal((x + 2, y + 3), grid.GetCameraCenter());

        // One wheel notch (delta 120) gives 18-pixel cells, while the cell under the cursor at
        // (150, 90) stays the same.
        var underCursor = Ui.Call(grid, "ScreenToCell", 150, 90);
        Ui.Mouse(grid, "OnMouseWheel", MouseButtons.None, 150, 90, 120);
        Assert.Equal(18, Ui.Get<int>(grid, "_cellSize"));
        Assert.Equal(underCursor, Ui.Call(grid, "ScreenToCell", 150, 90));

        (x, y) = grid.GetCameraCenter();
        // Arrow keys step the camera one cell, and Up lowers y, matching rows that grow downwards
        // on screen.
        Ui.Key(grid, Keys.Right);
        Ui.Key(grid, Keys.Up);
        Assert.Equal((x + 1, y - 1), grid.GetCameraCenter());
    }

    [Fact]
    public void Simulate_StartTicksPauseHoldsResetClears()
    {
        using var form = Ui.Start("{\"hideIntro\":true,\"intervalMs\":200}");
        var grid = Ui.Grid(form);
        var generation = Ui.Get<Label>(form, "_lblGeneration");
        // These clicks set column 1, rows 0 to 2, a vertical blinker that one generation turns
        // into the horizontal row checked after pausing.
        Ui.Click(grid, 24, 8);
        Ui.Click(grid, 24, 24);
        Ui.Click(grid, 24, 40);

        // In this test buttons 1, 2 and 3 start, pause and reset.
        Ui.Button(form, 1).PerformClick();
        Assert.True(Ui.Pump(() => generation.Text == "Génération : 1", 3000));
        Ui.Button(form, 2).PerformClick();
        Assert.Equal(Cells((0, 1), (1, 1), (2, 1)), grid.GetCells());

        // Half a second spans two more 200 ms intervals, so an unchanged generation shows that the
        // pause holds.
        Ui.Pump(() => false, 500);
        Assert.Equal("Génération : 1", generation.Text);
        Assert.Equal(3, grid.Population);

        Ui.Button(form, 3).PerformClick();
        Assert.Equal(0, grid.Population);
        Assert.Equal("Génération : 0", generation.Text);
        Assert.Equal("Population  : 0", Ui.Get<Label>(form, "_lblPopulation").Text);
    }

    [Fact]
    public void Speed_TimeButtonsHalveAndDoubleWithinLimitsAndAreSaved()
    {
        using (var form = Ui.Start())
        {
            var label = Ui.Get<ToolStripLabel>(form, "toolStripLabel1");
            // These settings carry no interval, so one halving gives 500 ms, which is written to
            // the settings file at once.
            Ui.Button(form, 4).PerformClick();
            Assert.Equal("⏱ 500 ms/gén", label.Text);
            Assert.Equal(500, Ui.Get<Timer>(form, "timer1").Interval);
            Assert.Contains("\"intervalMs\":500", File.ReadAllText(Ui.SettingsPath));

            // Eight halvings stop at the 62 ms floor (500, 250, 125, 62, 62…), and eight doublings
            // stop at the 8-second ceiling.
            for (int i = 0; i < 8; i++) Ui.Button(form, 4).PerformClick();
            Assert.Equal("⏱ 62 ms/gén", label.Text);
            for (int i = 0; i < 8; i++) Ui.Button(form, 5).PerformClick();
            Assert.Equal("⏱ 8 s/gén", label.Text);
            // Two halvings from 8000 give 2000 ms, which Ui.Open reads back from the untouched
            // file into both the label and the timer.
            Ui.Button(form, 4).PerformClick();
            Ui.Button(form, 4).PerformClick();
            Assert.Equal("⏱ 2 s/gén", label.Text);
        }
        using var again = Ui.Open();
        Assert.Equal("⏱ 2 s/gén", Ui.Get<ToolStripLabel>(again, "toolStripLabel1").Text);
        Assert.Equal(2000, Ui.Get<Timer>(again, "timer1").Interval);
    }

    [Fact]
    public void Save_CapturedCellsAreWrittenShiftedAndListed()
    {
        using var form = Ui.Start();
        var grid = Ui.Grid(form);
        var view = Ui.Get<ListView>(form, "_libraryView");
        // This paints columns 3 to 5 of row 2, plus a lone cell far below that the capture box
        // leaves out.
        Ui.Drag(grid, MouseButtons.Left, 56, 40, 88, 40);
        Ui.Click(grid, 8, 200);

        Ui.Button(form, 6).PerformClick();
        using (Ui.Answer(d => { d.Controls.OfType<TextBox>().Single().Text = "Ligne"; d.AcceptButton.PerformClick(); }))
            Ui.Drag(grid, MouseButtons.Left, 40, 24, 110, 60);

        // Saved cells are shifted so the smallest captured x and y become 0: (3, 2) to (5, 2) are
        // stored as (0, 0) to (2, 0).
        var saved = JsonSerializer.Deserialize<List<Dictionary<string, int>>>(File.ReadAllText(Path.Combine(Ui.Library, "Ligne.json")))!;
        Assert.Equal(new[] { (0, 0), (1, 0), (2, 0) }, saved.Select(c => (c["x"], c["y"])).OrderBy(c => c));
        Assert.True(File.Exists(Path.Combine(Ui.Library, "Ligne.png")));
        Assert.Equal("Ligne", Assert.Single(view.Items.Cast<ListViewItem>()).Text);

        // A second capture over an empty area, with any dialog closed rather than accepted, adds
        // no file and no list entry.
        Ui.Button(form, 6).PerformClick();
        using (Ui.Answer(d => d.Close()))
            Ui.Drag(grid, MouseButtons.Left, 200, 200, 260, 260);
        Assert.Equal(2, Directory.GetFiles(Ui.Library).Length);
        Assert.Single(view.Items);
    }

    [Fact]
    public void Library_ActivatedEntryGivesAGhostThatTurnsAndStamps()
    {
        // The library is seeded before Start so that the form lists Barre as it opens.
        Directory.CreateDirectory(Ui.Library);
        File.WriteAllText(Path.Combine(Ui.Library, "Barre.json"), "[{\"x\":0,\"y\":0},{\"x\":1,\"y\":0},{\"x\":2,\"y\":0}]");
        using var form = Ui.Start();
        var grid = Ui.Grid(form);
        var view = Ui.Get<ListView>(form, "_libraryView");

        view.Items[0].Selected = true;
        Ui.Call(form, "LibraryView_ItemActivate", view, EventArgs.Empty);
        Assert.Equal(new[] { (0, 0), (1, 0), (2, 0) }, Ui.Get<List<(int, int)>>(grid, "_ghostShape"));
        // R turns the ghost a quarter: here each (x, y) becomes (y, 2 − x), so the bar stands
        // upright.
        Ui.Key(grid, Keys.R);
        Assert.Equal(new[] { (0, 2), (0, 1), (0, 0) }, Ui.Get<List<(int, int)>>(grid, "_ghostShape"));

        // The ghost is stamped with its (0, 0) on the clicked cell (2, 2). The next click adds
        // just one cell, so the ghost is gone after one stamp.
        Ui.Click(grid, 40, 40);
        Assert.Equal(Cells((2, 2), (2, 3), (2, 4)), grid.GetCells());
        Assert.Equal("Population  : 3", Ui.Get<Label>(form, "_lblPopulation").Text);
        Ui.Click(grid, 200, 200);
        Assert.Equal(4, grid.Population);
    }

    [Fact]
    public void Delete_RemovesFilesAndEntryAndLaterEntriesKeepTheirThumbnails()
    {
        Directory.CreateDirectory(Ui.Library);
        // Solid-colour thumbnails let each remaining item be matched to its own image by the
        // centre pixel.
        var colors = new Dictionary<string, Color> { ["Rouge"] = Color.Red, ["Vert"] = Color.Lime, ["Bleu"] = Color.Blue };
        foreach (var entry in colors)
        {
            File.WriteAllText(Path.Combine(Ui.Library, entry.Key + ".json"), "[{\"x\":0,\"y\":0}]");
            using var png = new Bitmap(64, 64);
            using (var g = Graphics.FromImage(png)) g.Clear(entry.Value);
            png.Save(Path.Combine(Ui.Library, entry.Key + ".png"), ImageFormat.Png);
        }
        using var form = Ui.Start();
        var view = Ui.Get<ListView>(form, "_libraryView");
        var images = Ui.Get<ImageList>(form, "_libraryImages");
        // The name of the first entry is read, not assumed, because the list decides the order.
        string deleted = view.Items[0].Text;

        view.Items[0].Selected = true;
        // Setting DialogResult closes the modal confirmation with Yes.
        using (Ui.Answer(d => d.DialogResult = DialogResult.Yes))
            Ui.Call(form, "LibraryDelete_Click", view, EventArgs.Empty);

        Assert.False(File.Exists(Path.Combine(Ui.Library, deleted + ".json")));
        Assert.False(File.Exists(Path.Combine(Ui.Library, deleted + ".png")));
        Assert.Equal(2, view.Items.Count);
        // Each remaining item's ImageIndex must still reach its own thumbnail after the deleted
        // entry's image is gone.
        foreach (ListViewItem item in view.Items)
            Assert.Equal(colors[item.Text].ToArgb(), ((Bitmap)images.Images[item.ImageIndex]).GetPixel(32, 32).ToArgb());
    }

    [Fact]
    public void Soup_FillsASquareAroundTheCameraCentre()
    {
        using var form = Ui.Start();
        var grid = Ui.Grid(form);
        var (x, y) = grid.GetCameraCenter();

        // Accepting the soup dialog with its preset values fills part of a square within 30 cells
        // of the camera centre, but not all 3600 cells.
        using (Ui.Answer(d => d.AcceptButton.PerformClick()))
            Ui.Button(form, 8).PerformClick();
        Assert.InRange(grid.Population, 1, 60 * 60 - 1);
        Assert.All(grid.GetCells(), c => Assert.True(Math.Abs(c.X - x) <= 30 && Math.Abs(c.Y - y) <= 30));

        Ui.Button(form, 3).PerformClick();
        // Called directly with 0 as the second argument, GenerateSoup adds nothing. With 100 it
        // fills the whole 4 by 4 square from x − 2 to x + 1 and y − 2 to y + 1.
        Ui.Call(form, "GenerateSoup", 4, 0);
        Assert.Equal(0, grid.Population);
        Ui.Call(form, "GenerateSoup", 4, 100);
        var square = from cx in Enumerable.Range(x - 2, 4) from cy in Enumerable.Range(y - 2, 4) select (cx, cy);
        Assert.Equal(new HashSet<(int, int)>(square), grid.GetCells());
        Assert.Equal("Population  : 16", Ui.Get<Label>(form, "_lblPopulation").Text);
    }

    [Fact]
    public void Music_ButtonTurnsOnAndOffAndIsSaved()
    {
        using var form = Ui.Start();
        var music = Ui.Button(form, 7);

        // Any dialog that opens as the music starts is closed. Each toggle changes the button text
        // and is saved at once.
        using (Ui.Answer(d => d.Close()))
            music.PerformClick();
        Assert.Equal("🔊 Music : ON (by LordeTo)", music.Text);
        Assert.Contains("\"musicOn\":true", File.ReadAllText(Ui.SettingsPath));
        music.PerformClick();
        Assert.Equal("🔇 Music : OFF", music.Text);
        Assert.Contains("\"musicOn\":false", File.ReadAllText(Ui.SettingsPath));
        form.Close();
    }

    [Fact]
    public void Intro_TickedBoxHidesItForGoodAcrossSettingsSaves()
    {
        // The reply must exist before Start, because the intro opens inside form.Show. Its 50 ms
        // timer ticks the box and accepts before Open's 2-second guard fires.
        using (Ui.Answer(d => { var box = d.Controls.OfType<CheckBox>().Single(); box.Checked = box.Visible; d.AcceptButton.PerformClick(); }))
        using (var form = Ui.Start(settings: null))
        {
            Assert.Contains("\"hideIntro\":true", File.ReadAllText(Ui.SettingsPath));
            // Halving the interval forces another settings save, which must keep hideIntro.
            Ui.Button(form, 4).PerformClick();
        }
        Assert.Contains("\"hideIntro\":true", File.ReadAllText(Ui.SettingsPath));

        // Reopening with the saved file must show no dialog, and the flag records whether one
        // appeared.
        bool shown = false;
        using (Ui.Answer(d => { shown = true; d.Close(); }))
        using (Ui.Open())
            Assert.False(shown);
    }

    [Fact]
    public void Capture_EndedWithoutASaveLeavesSauverEnabled()
    {
        using var form = Ui.Start();
        var grid = Ui.Grid(form);
        var save = Ui.Button(form, 6);

        // Starting a capture disables the save button, and Escape ends the capture and enables it
        // again.
        save.PerformClick();
        Assert.False(save.Enabled);
        Ui.Key(grid, Keys.Escape);
        Assert.True(save.Enabled);

        save.PerformClick();
        // A one-point capture over an empty cell, and a reset during a capture, also leave the
        // button enabled.
        Ui.Click(grid, 50, 50);
        Assert.True(save.Enabled);

        save.PerformClick();
        Ui.Button(form, 3).PerformClick();
        Assert.True(save.Enabled);
    }
}
