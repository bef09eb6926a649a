/*
 * Runs the main window of a Life-style simulator. A timer advances the grid panel one generation
 * per tick, and the toolbar handlers start, pause and reset it or change its interval. Events from
 * the grid panel update the side labels and feed the shape library. Captured shapes are shifted to
 * the origin, named, saved beside the executable as a JSON cell list plus a 64-pixel PNG
 * thumbnail, and listed in a ListView whose item tags hold the name used to rebuild both file
 * paths. The music flag and interval are stored in a small settings file, read on load and
 * rewritten whenever speed or music changes.
 */
namespace GameOfLife_Remaster
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text.Json;
    using NAudio.Wave;

    public partial class Form1 : Form
    {
        /// <summary>
        /// Enforces a minimum window size by editing the size limits Windows asks for before the
        /// user can drag-resize the window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Only this message carries a MINMAXINFO pointer in LParam; every other message passes
            // straight through.
            if (m.Msg == 0x0024)
            {
                // Copies the structure out of unmanaged memory so its fields can be edited as a
                // managed value.
                var mmi = (MINMAXINFO)Marshal.PtrToStructure(
                              m.LParam, typeof(MINMAXINFO));
                mmi.ptMinTrackSize.X = 1280;
                mmi.ptMinTrackSize.Y = 730;
                // Writing the edited copy back is what makes the new minimum take effect; without
                // it Windows would read the untouched original.
                Marshal.StructureToPtr(mmi, m.LParam, true);
            }
            // Runs for every message, including the edited one, so default handling is never
            // skipped.
            base.WndProc(ref m);
        }
        // --- Controls ---
        private Panel _leftPanel;

        /// <summary>
        /// Hosts the cells and raises the population, capture and cancel events wired in BuildUI.
        /// </summary>
        private GridPanel _centerPanel;
        private Panel _rightPanel;
       
        private Label _lblGeneration;
        private Label _lblPopulation;
        private ListView _libraryView;
        private ImageList _libraryImages;
        /// <summary>
        /// Created in StartMusic and released together by StopMusic(dispose: true); null while no
        /// track is loaded.
        /// </summary>
        private WaveOutEvent _waveOut;
        private AudioFileReader _audioReader;

        
        // --- State --- 
        private int _intervalMs = 1000; //timer1 use to define the delay
        /// <summary>
        /// Mirrors timer1.Enabled and guards Start and Pause against acting twice.
        /// </summary>
        private bool _running = false;
        /// <summary>
        /// Counts ticks since the last reset; only the tick handler and reset change it.
        /// </summary>
        private int _generation = 0;
        /// <summary>
        /// Also holds the music state restored from settings, which the delayed startup timer in
        /// Form1_Load acts on.
        /// </summary>
        private bool _musicPlaying = false;

        // librairie
        private readonly string _saveFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Library");
        // setting
        private bool _hideIntro = false;
        /// <summary>
        /// Lives under the user's roaming application data; SaveSettings creates its folder on the
        /// first write.
        /// </summary>
        private readonly string _settingsPath = Path.Combine(
         Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
         "GameOfLife-Remaster", "settings.json");

        public Form1()
        {
            InitializeComponent();
            // BuildUI must run before LoadLibrary, which adds to the image list and ListView that
            // BuildUI creates.
            BuildUI();
            // Starts stopped at the default 1000 ms; Form1_Load later replaces the interval with
            // the saved one.
            SetupTimer();
            LoadLibrary(); //when the program start, see if files are already created, if so you have them in library.
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            toolStripButton1.Enabled = true;
            toolStripButton2.Enabled = false;
            toolStripButton6.Click += toolStripButton6_Click;
            // The intro comes first, so LoadSettings reads a hideIntro flag ticked in it.
            ToastForm.ShowIfNeeded(this);
            // Settings must load before the interval is copied to the timer and shown, or the
            // default 1000 ms would stay in effect.
            LoadSettings();
            timer1.Interval = _intervalMs;
            UpdateSpeedLabel();
            // A one-shot timer delays the music start by one second after load, then stops and
            // disposes itself on its first tick.
            var startupTimer = new System.Windows.Forms.Timer();
            startupTimer.Interval = 1000;
            startupTimer.Tick += (s, a) =>
            {
                startupTimer.Stop();
                startupTimer.Dispose();

                // Here _musicPlaying is the value read from settings, not a sign that audio is
                // already playing.
                if (_musicPlaying) StartMusic();
            };
            startupTimer.Start();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Disposing releases the audio device and file; StopMusic clears _musicPlaying first,
            // so the PlaybackStopped handler does not restart the track during shutdown.
            StopMusic(dispose: true);
            base.OnFormClosing(e);
        }

        // ----------------------------------------------------------
        // UI
        // ----------------------------------------------------------

        private void BuildUI()
        {
            WindowState = FormWindowState.Maximized;
            BackColor = Color.FromArgb(18, 18, 24);
            ForeColor = Color.WhiteSmoke;
            Font = new Font("Segoe UI", 9f);

            tableLayoutPanel1.BackColor = Color.Transparent;
            tableLayoutPanel1.Padding = new Padding(0);

            // --- Left panel ---
            _leftPanel = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(24, 24, 34),
                Padding = new Padding(12)
            };
            // The left panel is built before the grid so _lblPopulation exists when GridChanged
            // first fires.
            BuildLeftPanel();
            // Columns 0, 1 and 2 take 10, 70 and 20 percent of the width, as set in the designer.
            tableLayoutPanel1.Controls.Add(_leftPanel, 0, 0);  // colonne 0

            // --- Center --- Dessin
            _centerPanel = new GridPanel { Dock = DockStyle.Fill, Margin = new Padding(4) };
            _centerPanel.GridChanged += () => _lblPopulation.Text = $"Population  : {_centerPanel.Population}";
            _centerPanel.CaptureCompleted += OnCaptureCompleted;
            // A cancelled capture must re-enable the save button that toolStripButton6_Click
            // disabled, as OnCaptureCompleted does on success.
            _centerPanel.CaptureCancelled += () => toolStripButton6.Enabled = true;
            tableLayoutPanel1.Controls.Add(_centerPanel, 1, 0); // colonne 1

            // --- Right panel ---
            _rightPanel = new Panel
            {
                Dock = DockStyle.Fill,
                BackColor = Color.FromArgb(24, 24, 34),
                Padding = new Padding(12)
            };
            BuildRightPanel();
            tableLayoutPanel1.Controls.Add(_rightPanel, 2, 0); // colonne 2
        }

        private void BuildLeftPanel()
        {
            var lblSection = MakeLabel("📊 Simulation", 0, 0, bold: true);
            _lblGeneration = MakeLabel("Génération : 0", 0, 30);
            _lblPopulation = MakeLabel("Population  : 0", 0, 54);

            var lblHint = MakeLabel(
                "Dessinez sur la grille\npuis cliquez ▶ Start",
                0, 100, color: Color.FromArgb(120, 180, 120));

            _leftPanel.Controls.AddRange(new Control[]
            {
                lblSection, _lblGeneration, _lblPopulation, lblHint
            });
        }

        private void BuildRightPanel()
        {
            var lblSection = MakeLabel("📚 Bibliothèque", 0, 0, bold: true);
            var lblHint = MakeLabel("Clic = placer sur la grille",
                0, 20, color: Color.FromArgb(130, 130, 160));

            _libraryImages = new ImageList
            {
                ImageSize = new Size(64, 64),
                ColorDepth = ColorDepth.Depth32Bit
            };

            // The size comes from the panel's size at this moment, before it is docked; anchoring
            // on all four sides then keeps the same margins as the panel resizes.
            _libraryView = new ListView
            {
                Location = new Point(0, 50),
                Size = new Size(_rightPanel.Width - 24, _rightPanel.Height - 60),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom,
                View = View.LargeIcon,
                LargeImageList = _libraryImages,
                BackColor = Color.FromArgb(18, 18, 28),
                ForeColor = Color.WhiteSmoke,
                BorderStyle = BorderStyle.None,
                MultiSelect = false
            };
            _libraryView.ItemActivate += LibraryView_ItemActivate;

            // Menu contextuel supprimer
            var ctx = new ContextMenuStrip();
            var itemDelete = new ToolStripMenuItem("🗑 Supprimer");
            itemDelete.Click += LibraryDelete_Click;
            ctx.Items.Add(itemDelete);
            _libraryView.ContextMenuStrip = ctx;

            _rightPanel.Controls.AddRange(new Control[]
            {
                lblSection, lblHint, _libraryView
            });
        }

        // Pour supprimer les libraries sur le disques durs
        private void LibraryDelete_Click(object sender, EventArgs e)
        {
            if (_libraryView.SelectedItems.Count == 0) return;

            var item = _libraryView.SelectedItems[0];
            // The tag holds the name as typed; it is cleaned below exactly as SaveCreature cleaned
            // it, so both paths match the saved files.
            string name = item.Tag?.ToString() ?? "";

            var result = MessageBox.Show(
                $"Supprimer « {name} » de la bibliothèque ?",
                "Confirmation",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning);

            if (result != DialogResult.Yes) return;

            string safe = string.Concat(name.Split(Path.GetInvalidFileNameChars()));
            string jsonPath = Path.Combine(_saveFolder, safe + ".json");
            string pngPath = Path.Combine(_saveFolder, safe + ".png");

            // Missing files are skipped, so an entry whose PNG was never written still deletes
            // without error.
            if (File.Exists(jsonPath)) File.Delete(jsonPath);
            if (File.Exists(pngPath)) File.Delete(pngPath);

            int imgIdx = item.ImageIndex;
            _libraryView.Items.Remove(item);

            // Removing an image shifts every later image down one slot, so items pointing past it
            // are decremented; deleting index 1 of 0, 1, 2 turns the item at 2 into 1.
            if (imgIdx >= 0 && imgIdx < _libraryImages.Images.Count)
            {
                _libraryImages.Images.RemoveAt(imgIdx);
                foreach (ListViewItem other in _libraryView.Items)
                    if (other.ImageIndex > imgIdx) other.ImageIndex--;
            }
        }

        // ----------------------------------------------------------
        // Timer
        // ----------------------------------------------------------

        private void SetupTimer()
        {
            timer1.Interval = _intervalMs;
            timer1.Enabled = false;
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (_running) return;
            _running = true;
            timer1.Enabled = true;
            toolStripButton1.Enabled = false;
            toolStripButton2.Enabled = true;
        }

        /// <summary>
        /// Pausing keeps the cells and the generation count, so Start resumes from the same state.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (!_running) return;
            _running = false;
            timer1.Enabled = false;
            toolStripButton1.Enabled = true;
            toolStripButton2.Enabled = false;
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            _running = false;
            timer1.Enabled = false;
            // Re-applies the current interval, so a reset keeps the chosen speed while clearing
            // the counters and the grid.
            timer1.Interval = _intervalMs;
            _generation = 0;
            toolStripButton1.Enabled = true;
            toolStripButton2.Enabled = false;
            UpdateSpeedLabel();
            _lblGeneration.Text = "Génération : 0";
            _lblPopulation.Text = "Population  : 0";
            _centerPanel.Reset();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Halving the delay speeds the simulation up: 1000, 500, 250, 125, then 62 by integer
            // division, where the 62 ms floor holds.
            _intervalMs = Math.Max(62, _intervalMs / 2);
            timer1.Interval = _intervalMs;
            UpdateSpeedLabel();
            SaveSettings();
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Doubling slows it down: from 62 it goes 124, 248 and on to 3968 and 7936, then caps
            // at 8000.
            _intervalMs = Math.Min(8000, _intervalMs * 2);
            timer1.Interval = _intervalMs;
            UpdateSpeedLabel();
            SaveSettings();

        }

        private void toolStripLabel1_Click(object sender, EventArgs e)
        {

        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            _centerPanel.EnterCaptureMode();
            // The button stays disabled until the grid raises CaptureCompleted or
            // CaptureCancelled.
            toolStripButton6.Enabled = false;
        }
        
        private void timer1_Tick(object sender, EventArgs e)
        {
            // The whole cell set is replaced each tick, and the population is read back from the
            // panel after SetCells so it reflects the stored set.
            HashSet<(int x, int y)> next = ConwayEngine.NextGeneration(_centerPanel.GetCells());
            _centerPanel.SetCells(next);
            _generation++;
            _lblGeneration.Text = $"Génération : {_generation}";
            _lblPopulation.Text = $"Population  : {_centerPanel.Population}";
        }

        // ----------------------------------------------------------
        // Capture / sauvegarde
        // ----------------------------------------------------------

        private void OnCaptureCompleted(HashSet<(int x, int y)> captured)
        {
            // Re-enabled before prompting so the button comes back even when naming is cancelled.
            toolStripButton6.Enabled = true;
            string name = PromptName();
            // An empty or blank name, including one from a closed dialog, discards the capture.
            if (string.IsNullOrWhiteSpace(name)) return;

            // Normaliser les coordonnées (min → 0,0)
            int minX = captured.Min(c => c.x);
            int minY = captured.Min(c => c.y);

            // Shifts the shape so its lowest x and y become 0; for example (5,7), (6,7), (5,8)
            // become (0,0), (1,0), (0,1).
            var normalized = captured.Select(c => (x: c.x - minX, y: c.y - minY)).ToList();
            var thumb = GenerateThumbnail(normalized);

            SaveCreature(name, normalized, thumb);
            // A name already listed keeps its entry, which takes the new thumbnail.
            var listed = _libraryView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Tag?.ToString() == name);
            if (listed != null) _libraryImages.Images[listed.ImageIndex] = thumb;
            else AddToLibrary(name, thumb);
        }

        private void SaveCreature(string name, List<(int x, int y)> cells, Bitmap thumb)
        {
            Directory.CreateDirectory(_saveFolder);
            // Invalid file-name characters are dropped by splitting on them and joining the
            // pieces, so "a/b:c" becomes "abc".
            string safe = string.Concat(name.Split(Path.GetInvalidFileNameChars()));

            string jsonPath = Path.Combine(_saveFolder, safe + ".json");
            string pngPath = Path.Combine(_saveFolder, safe + ".png");

            // Sauvegarde JSON
            var data = cells.Select(c => new { x = c.x, y = c.y }).ToList();
            // Written as an array of objects with lowercase x and y, the shape CellPoint reads
            // back; an existing file of the same name is overwritten.
            File.WriteAllText(jsonPath, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));

            // Sauvegarde PNG thumbnail
            thumb.Save(pngPath, System.Drawing.Imaging.ImageFormat.Png);
        }

        private void LoadLibrary()
        {
            // With no Library folder there is nothing to list, and none exists until the first
            // save creates it.
            if (!Directory.Exists(_saveFolder)) return;

            foreach (string jsonPath in Directory.GetFiles(_saveFolder, "*.json"))
            {
                string name = Path.GetFileNameWithoutExtension(jsonPath);
                // The thumbnail is paired by file name; a JSON file with no PNG gets the default
                // thumbnail through AddToLibrary.
                string pngPath = Path.ChangeExtension(jsonPath, ".png");

                Bitmap thumb = null;
                if (File.Exists(pngPath))
                {
                    // Lecture en mémoire pour ne pas verrouiller le fichier
                    byte[] bytes = File.ReadAllBytes(pngPath);
                    using (var ms = new MemoryStream(bytes))
                    {
                        thumb = new Bitmap(ms);
                    }
                }

                AddToLibrary(name, thumb);
            }
        }

        private void AddToLibrary(string name, Bitmap thumb)
        {
            // The current count is the index the next image will receive, which keeps each item
            // and its image in step.
            int imgIdx = _libraryImages.Images.Count;
            _libraryImages.Images.Add(thumb ?? CreateDefaultThumb());

            // The tag keeps the name that delete and activation use to rebuild the file paths.
            var item = new ListViewItem(name)
            {
                ImageIndex = imgIdx,
                Tag = name
            };
            _libraryView.Items.Add(item);
        }

        private void LibraryView_ItemActivate(object sender, EventArgs e)
        {
            if (_libraryView.SelectedItems.Count == 0) return;

            string name = _libraryView.SelectedItems[0].Tag?.ToString() ?? "";

            // Building the path
            string safe = string.Concat(name.Split(Path.GetInvalidFileNameChars()));
            string jsonPath = Path.Combine(_saveFolder, safe + ".json");

            // A file removed outside the app simply makes the activation do nothing.
            if (!File.Exists(jsonPath)) return;

            string jsonStr = File.ReadAllText(jsonPath);


            // Property names are matched case-sensitively by default, so the JSON keys must stay
            // lowercase x and y, as SaveCreature writes them.
            var data = JsonSerializer.Deserialize<List<CellPoint>>(jsonStr);
            if (data == null) return;

            var cells = data.Select(c => (x: c.x, y: c.y)).ToList();
            // Hands the cells to the grid's placement mode instead of setting them directly.
            _centerPanel.EnterPlacementMode(cells);
        }

        // ----------------------------------------------------------
        // Thumbnails
        // ----------------------------------------------------------

        private static Bitmap GenerateThumbnail(List<(int x, int y)> cells)
        {
            var bmp = new Bitmap(64, 64);
            // An empty list yields a blank, fully transparent 64x64 bitmap.
            if (cells.Count == 0) return bmp;

            int maxX = cells.Max(c => c.x) + 1;
            int maxY = cells.Max(c => c.y) + 1;
            // The scale fits the larger side into 64 pixels and keeps proportions; a shape 3 wide
            // and 2 tall gets 64/3, about 21.3.
            float scale = 64f / Math.Max(maxX, maxY);
            // One pixel less than a cell's span leaves a gap between cells (20 pixels in that
            // example); shapes wider than 64 cells still draw 1-pixel dots, which may overlap.
            int px = Math.Max(1, (int)scale - 1);

            using (var g = Graphics.FromImage(bmp))
            using (var background = new SolidBrush(Color.FromArgb(10, 10, 14)))
            {
                using (var brush = new SolidBrush(Color.FromArgb(200, 230, 255)))
                {
                    g.FillRectangle(background, 0, 0, 64, 64);
                    foreach (var (x, y) in cells)
                    {
                        // In that example a cell at x = 2 lands at 42 and fills pixels 42 to 61.
                        int sx = (int)(x * scale);
                        int sy = (int)(y * scale);
                        g.FillRectangle(brush, sx, sy, px, px);
                    }
                }
            }
            return bmp;
        }

        private static Bitmap CreateDefaultThumb()
        {
            var bmp = new Bitmap(64, 64);
            using (var g = Graphics.FromImage(bmp))
                g.Clear(Color.FromArgb(30, 30, 40));
            return bmp;
        }

        // ----------------------------------------------------------
        // Dialogs
        // ----------------------------------------------------------


        private static string PromptName()
        {
            using (var dlg = new Form())
            {
                dlg.Text = "Nommer la créature";
                dlg.Size = new Size(340, 130);
                dlg.StartPosition = FormStartPosition.CenterScreen;
                dlg.BackColor = Color.FromArgb(30, 30, 40);
                dlg.ForeColor = Color.WhiteSmoke;
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.MaximizeBox = false;
                dlg.MinimizeBox = false;

                var lbl = new Label { Text = "Nom :", Location = new Point(12, 14), AutoSize = true };
                var txt = new TextBox { Location = new Point(12, 34), Width = 300, BackColor = Color.FromArgb(50, 50, 65), ForeColor = Color.WhiteSmoke };
                // Setting DialogResult on the button closes the dialog with OK, and AcceptButton
                // lets Enter do the same.
                var btn = new Button { Text = "Sauvegarder", Location = new Point(12, 62), Width = 300, BackColor = Color.FromArgb(50, 140, 70), ForeColor = Color.White, FlatStyle = FlatStyle.Flat, DialogResult = DialogResult.OK };
                dlg.AcceptButton = btn;
                dlg.Controls.AddRange(new Control[] { lbl, txt, btn });

                // Closing any other way returns an empty string, which OnCaptureCompleted treats
                // as cancel; the text is read before the using block disposes the form.
                return dlg.ShowDialog() == DialogResult.OK ? txt.Text.Trim() : "";
            }
        }

        // ----------------------------------------------------------
        // Helpers
        // ----------------------------------------------------------

        private void UpdateSpeedLabel()
        {
            // 1500 ms shows "1.5 s/gén", 2000 shows "2 s/gén" because of the 0.# format, and 500
            // shows "500 ms/gén".
            toolStripLabel1.Text = _intervalMs >= 1000
                ? $"⏱ {_intervalMs / 1000.0:0.#} s/gén"
                : $"⏱ {_intervalMs} ms/gén";
        }

        private Label MakeLabel(string text, int x, int y,
            bool bold = false, Color? color = null)
        {
            return new Label
            {
                Text = text,
                Location = new Point(x, y),
                AutoSize = true,
                ForeColor = color ?? Color.WhiteSmoke,
                BackColor = Color.Transparent,
                Font = new Font("Segoe UI", 9f,
                              bold ? FontStyle.Bold : FontStyle.Regular)
            };
        }
        private void StartMusic()
        {
            try
            {
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ambient.mp3");
                if (!File.Exists(path))
                {
                    MessageBox.Show("Fichier ambient.mp3 introuvable à côté de l'exe.",
                                    "Musique", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Releases any previous reader and device first; this also clears _musicPlaying,
                // which is set again only after playback has started.
                StopMusic(dispose: true);
                _audioReader = new AudioFileReader(path) { Volume = 0.5f };
                _waveOut = new WaveOutEvent();
                // PlaybackStopped fires at the end of the track and also after Stop; it rewinds
                // and replays only while _musicPlaying is true, so StopMusic must clear that flag
                // before stopping.
                _waveOut.PlaybackStopped += (s, a) =>
                {
                    if (_musicPlaying)
                    {
                        _audioReader.Position = 0;
                        _waveOut.Play();
                    }
                };
                _waveOut.Init(_audioReader);
                _waveOut.Play();
                _musicPlaying = true;
                toolStripButton7.Text = "🔊 Music : ON (by LordeTo)";
            }
            catch (Exception ex)
            {
                // A failure after the earlier StopMusic leaves _musicPlaying false and the button
                // showing OFF.
                MessageBox.Show($"Erreur lecture audio :\n{ex.Message}",
                                "Musique", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //music managing methods
        private void StopMusic(bool dispose = false)
        {
            // Cleared before Stop so the PlaybackStopped handler sees false and does not restart
            // the track.
            _musicPlaying = false;
            _waveOut?.Stop();
            // Without dispose, the device and reader are kept; StartMusic replaces them on the
            // next start anyway.
            if (dispose)
            {
                _waveOut?.Dispose();
                _audioReader?.Dispose();
                _waveOut = null;
                _audioReader = null;
            }
            toolStripButton7.Text = "🔇 Music : OFF";
        }
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            if (_musicPlaying)
            {
                StopMusic(dispose: false);
            }
            else
            {
                StartMusic();
            }
            // Saved after toggling so musicOn records the new state, or false if starting failed.
            SaveSettings();
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            using (var dlg = new SoupDialog())
            {
                if (dlg.ShowDialog() != DialogResult.OK) return;
                GenerateSoup(dlg.GridSize, dlg.Density);
            }
        }

        // Random soup: fills a size x size square centered on the camera,
        // each cell being alive with the given density (in percent).
        private void GenerateSoup(int size, int density)
        {
            var rnd = new Random();
            var cells = _centerPanel.GetCells();

            var (camCol, camRow) = _centerPanel.GetCameraCenter();
            // For size 5 around camera cell (10, 20) this gives columns 8 to 12 and rows 18 to 22;
            // an even size 4 gives 8 to 11, one cell more on the low side.
            int halfG = size / 2;
            int startX = camCol - halfG;
            int startY = camRow - halfG;

            // Cells are added to the existing ones; Next(100) returns 0 to 99, so density 30
            // passes on 30 of 100 values, 0 never passes and 100 always does.
            for (int x = startX; x < startX + size; x++)
                for (int y = startY; y < startY + size; y++)
                    if (rnd.Next(100) < density)
                        cells.Add((x, y));

            _centerPanel.SetCells(cells);
            _lblPopulation.Text = $"Population  : {_centerPanel.Population}";
        }
        private void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_settingsPath));
            // Built by hand in a compact form with no spaces; LoadSettings matches these exact
            // substrings, so the layout must stay as it is.
            string json = $"{{\"hideIntro\":{(_hideIntro ? "true" : "false")},\"musicOn\":{(_musicPlaying ? "true" : "false")},\"intervalMs\":{_intervalMs}}}";
            File.WriteAllText(_settingsPath, json);
        }

        private void LoadSettings()
        {
            if (!File.Exists(_settingsPath)) return;
            // Any read or parse error is swallowed, leaving the earlier values in place.
            try
            {
                // If neither form of musicOn appears, the current value stays.
                string json = File.ReadAllText(_settingsPath);
                // Restore music state
                if (json.Contains("\"musicOn\":false"))
                    _musicPlaying = false;
                else if (json.Contains("\"musicOn\":true"))
                    _musicPlaying = true;
                // Restore intro flag, so the next save keeps it
                _hideIntro = json.Contains("\"hideIntro\":true");
                // Restore speed
                var m = System.Text.RegularExpressions.Regex.Match(json, "\"intervalMs\":(\\d+)");
                // Values outside the speed buttons' range are pulled in, so 20 becomes 62; a
                // number too large for int fails TryParse and the interval stays unchanged.
                if (m.Success && int.TryParse(m.Groups[1].Value, out int ms))
                    _intervalMs = Math.Max(62, Math.Min(8000, ms));
            }
            catch { }
        }
        /// <summary>
        /// Lowercase property names mirror the keys SaveCreature writes, so the deserializer maps
        /// them.
        /// </summary>
        private class CellPoint { public int x { get; set; } public int y { get; set; } }


        /// <summary>
        /// Sequential layout with five Point fields mirrors the native structure, each Point
        /// matching two 32-bit ints, so PtrToStructure reads each field at the right offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MINMAXINFO
        {
            public Point ptReserved;
            public Point ptMaxSize;
            public Point ptMaxPosition;
            public Point ptMinTrackSize;
            public Point ptMaxTrackSize;
        }
    }
}
