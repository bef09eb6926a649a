/*
 * A fixed modal dialog where the user picks the side of a square area in cells and a fill
 * percentage with two sliders. A label next to each slider shows its value as it moves. The values
 * are copied into GridSize and Density only when OK is clicked, so cancelling keeps the defaults
 * 60 and 35, which match the sliders' starting positions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GameOfLife_Remaster;

/// <summary>
/// Dialog pour générer une soupe de vie aléatoire au démarrage.
/// </summary>
public class SoupDialog : Form
{
    /// <summary>
    /// Side length of the square area in cells, limited by the slider to 10–150.
    /// </summary>
    public int GridSize { get; private set; } = 60;
    /// <summary>
    /// Percentage of cells to bring to life, limited by the slider to 5–80.
    /// </summary>
    public int Density { get; private set; } = 35;

    TrackBar _trackSize = null!;
    TrackBar _trackDensity = null!;
    Label _lblSizeVal = null!;
    Label _lblDensityVal = null!;

    public SoupDialog()
    {
        BuildUI();
    }

    private void BuildUI()
    {
        Text = "🍲 Générer une soupe de vie";
        Size = new Size(420, 280);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(18, 18, 28);
        ForeColor = Color.WhiteSmoke;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Font = new Font("Segoe UI", 9f);

        var lblTitle = new Label
        {
            Text = "Paramètres de la soupe",
            Font = new Font("Segoe UI", 12f, FontStyle.Bold),
            ForeColor = Color.FromArgb(140, 200, 255),
            AutoSize = true,
            Location = new Point(20, 16)
        };

        var lblSize = new Label
        {
            Text = "Taille de la zone :",
            Location = new Point(20, 58), AutoSize = true,
            ForeColor = Color.FromArgb(200, 200, 220)
        };
        _lblSizeVal = new Label
        {
            Text = "60 × 60",
            Location = new Point(310, 58), AutoSize = true,
            ForeColor = Color.FromArgb(140, 200, 255), Font = new Font("Segoe UI", 9f, FontStyle.Bold)
        };
        _trackSize = new TrackBar
        {
            Minimum = 10, Maximum = 150, Value = 60, TickFrequency = 10,
            Location = new Point(16, 76), Width = 370,
            BackColor = Color.FromArgb(18, 18, 28)
        };
        // Only the label follows the slider live; GridSize changes only when OK is clicked.
        _trackSize.ValueChanged += (s, e) => _lblSizeVal.Text = $"{_trackSize.Value} × {_trackSize.Value}";

        var lblDens = new Label
        {
            Text = "Densité de vie :",
            Location = new Point(20, 138), AutoSize = true,
            ForeColor = Color.FromArgb(200, 200, 220)
        };
        _lblDensityVal = new Label
        {
            Text = "35 %",
            Location = new Point(310, 138), AutoSize = true,
            ForeColor = Color.FromArgb(140, 200, 255), Font = new Font("Segoe UI", 9f, FontStyle.Bold)
        };
        _trackDensity = new TrackBar
        {
            Minimum = 5, Maximum = 80, Value = 35, TickFrequency = 5,
            Location = new Point(16, 156), Width = 370,
            BackColor = Color.FromArgb(18, 18, 28)
        };
        _trackDensity.ValueChanged += (s, e) => _lblDensityVal.Text = $"{_trackDensity.Value} %";

        var btnOk = new Button
        {
            Text = "🍲 Générer !", Size = new Size(130, 34),
            Location = new Point(258, 204),
            BackColor = Color.FromArgb(50, 140, 70), ForeColor = Color.White,
            FlatStyle = FlatStyle.Flat, Font = new Font("Segoe UI", 9f, FontStyle.Bold),
            Cursor = Cursors.Hand, DialogResult = DialogResult.OK
        };
        btnOk.FlatAppearance.BorderSize = 0;
        // Copies both slider values into the properties; because the button's DialogResult is OK,
        // the dialog closes after this click.
        btnOk.Click += (s, e) => { GridSize = _trackSize.Value; Density = _trackDensity.Value; };

        var btnCancel = new Button
        {
            Text = "Annuler", Size = new Size(90, 34),
            Location = new Point(158, 204),
            BackColor = Color.FromArgb(80, 40, 40), ForeColor = Color.White,
            FlatStyle = FlatStyle.Flat, Cursor = Cursors.Hand,
            DialogResult = DialogResult.Cancel
        };
        btnCancel.FlatAppearance.BorderSize = 0;

        Controls.AddRange(new Control[]
        {
            lblTitle, lblSize, _lblSizeVal, _trackSize,
            lblDens, _lblDensityVal, _trackDensity,
            btnOk, btnCancel
        });

        // Enter presses OK, which also raises its Click handler so the values are copied; Escape
        // closes with Cancel and leaves the properties untouched.
        AcceptButton = btnOk;
        CancelButton = btnCancel;
    }
}
