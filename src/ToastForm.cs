/*
 * Shows a modal window that lists the mouse, keyboard and button controls, unless a settings file
 * in the user's roaming application data folder turns it off. ShowIfNeeded checks the file with a
 * plain substring test and builds the dialog only when the flag is absent. When OK is clicked with
 * the checkbox ticked, the handler creates the folder and writes the flag into that same file. It
 * overwrites an existing hideIntro value with a regex, or adds the key by text substitution on the
 * closing brace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace GameOfLife_Remaster;

/// <summary>
/// Message d'introduction affiché au premier démarrage de l'application.
/// Peut être désactivé de façon permanente via une case à cocher.
/// </summary>
public class ToastForm : Form
{
    /// <summary>
    /// Full path to settings.json in the application's folder under ApplicationData; it must match
    /// the path ShowIfNeeded builds.
    /// </summary>
    private readonly string _settingsPath;
    private CheckBox _chkHide = null!;

    public ToastForm()
    {
        string dir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "GameOfLife-Remaster");
        _settingsPath = Path.Combine(dir, "settings.json");
        BuildUI();
    }

    /// <summary>
    /// Affiche le message d'introduction, sauf si l'utilisateur a choisi de le cacher.
    /// </summary>
    public static void ShowIfNeeded(Form owner)
    {
        string path = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "GameOfLife-Remaster", "settings.json");

        bool hidden = false;
        if (File.Exists(path))
        {
            // The test needs the exact text "hideIntro":true with no space after the colon, which
            // is the form BtnOk_Click writes.
            string json = File.ReadAllText(path);
            // Mini-parsing pour éviter une dépendance supplémentaire
            if (json.Contains("\"hideIntro\":true"))
                hidden = true;
        }

        if (hidden) return;

        // using disposes the form once the modal dialog returns.
        using var dlg = new ToastForm();
        dlg.ShowDialog(owner);
    }

    // ------------------------------------------------------------------
    // Construction de l'interface
    // ------------------------------------------------------------------
    private void BuildUI()
    {
        Text = "Bienvenue dans Game of Life — Remaster";
        Size = new Size(560, 580);
        StartPosition = FormStartPosition.CenterScreen;
        BackColor = Color.FromArgb(18, 18, 28);
        ForeColor = Color.WhiteSmoke;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Font = new Font("Segoe UI", 9f);

        var lblTitle = new Label
        {
            Text = "🧬 Game of Life — Remaster",
            Font = new Font("Segoe UI", 16f, FontStyle.Bold),
            ForeColor = Color.FromArgb(140, 200, 255),
            AutoSize = true,
            Location = new Point(20, 18)
        };

        var lblSub = new Label
        {
            Text = "Automate cellulaire de John H. Conway — codé en C# .NET 8 par Quadeno DALDETIX",
            ForeColor = Color.FromArgb(120, 120, 160),
            AutoSize = true,
            Location = new Point(22, 52)
        };

        // A one-pixel-high panel used as a horizontal divider under the subtitle.
        var sep1 = new Panel { Location = new Point(20, 72), Size = new Size(500, 1), BackColor = Color.FromArgb(50, 50, 70) };

        var lblInfo = new Label
        {
            Text =
            "🖱  DESSIN SUR LA GRILLE\n" +
            "     • Clic gauche          → allumer / éteindre une cellule\n" +
            "     • Clic gauche maintenu  → dessiner en continu\n" +
            "     • Clic droit maintenu   → se déplacer dans la grille\n\n" +
            "🔍  NAVIGATION\n" +
            "     • Molette souris        → zoom / dézoom\n" +
            "     • Flèches directionnelles → déplacement caméra\n" +
            "     • Échap                 → annuler le mode en cours\n\n" +
            "⏱  SIMULATION\n" +
            "     • START                 → lancer la simulation\n" +
            "     • PAUSE                 → mettre en pause\n" +
            "     • RESET                 → tout effacer et recommencer\n" +
            "     • Time +2 / Time -2     → accélérer ou ralentir le temps\n\n" +
            "💾  BIBLIOTHÈQUE\n" +
            "     • Bouton Sauver         → sélectionner une zone à capturer\n" +
            "     • Double-clic biblio    → placer la créature sur la grille\n" +
            "     • Touche R              → faire une rotation de la cellule\n" +
            "     • Clic droit biblio     → supprimer une sauvegarde\n\n" +
            "🎵  MUSIQUE\n" +
            "     • Bouton Music          → activer / couper la musique de fond",
            Location = new Point(20, 84), Size = new Size(510, 390),
            ForeColor = Color.FromArgb(210, 210, 230), Font = new Font("Segoe UI", 9f)
        };

        // BtnOk_Click reads this box's Checked state to decide whether to write the flag.
        _chkHide = new CheckBox
        {
            Text = "Ne plus afficher au démarrage",
            Location = new Point(22, 498), AutoSize = true,
            ForeColor = Color.FromArgb(150, 150, 180)
        };

        var btnOk = new Button
        {
            Text = "C'est parti ! 🚀", Size = new Size(160, 36),
            Location = new Point(358, 490), BackColor = Color.FromArgb(50, 140, 70),
            ForeColor = Color.White, FlatStyle = FlatStyle.Flat,
            Font = new Font("Segoe UI", 10f, FontStyle.Bold), Cursor = Cursors.Hand,
            DialogResult = DialogResult.OK
        };
        btnOk.FlatAppearance.BorderSize = 0;
        // The handler runs on the OK click, and the button's DialogResult then closes the dialog.
        btnOk.Click += BtnOk_Click;

        Controls.AddRange(new Control[] { lblTitle, lblSub, sep1, lblInfo, _chkHide, btnOk });
        AcceptButton = btnOk;
    }

    private void BtnOk_Click(object? sender, EventArgs e)
    {
        if (_chkHide.Checked)
        {
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(_settingsPath)!);
            // Starts from an empty JSON object when no settings file exists yet.
            string json = File.Exists(_settingsPath) ? File.ReadAllText(_settingsPath) : "{}";
            // A present key is overwritten whatever its value, and the rest of the file's text is
            // kept.
            if (json.Contains("\"hideIntro\""))
                json = System.Text.RegularExpressions.Regex.Replace(
                    json, "\"hideIntro\":(true|false)", "\"hideIntro\":true");
            else
                // The key goes before the last closing brace, after a comma unless the object is
                // empty.
                json = System.Text.RegularExpressions.Regex.Replace(json, @"(\{?)\s*\}\s*$",
                    m => m.Groups[1].Value + (m.Groups[1].Length == 0 ? "," : "") + "\"hideIntro\":true}");
            File.WriteAllText(_settingsPath, json);
        }
    }
}
