/*
 * Keeps an unbounded, sparse set of live cell coordinates and draws only the part that fits in the
 * panel. It turns mouse, wheel and key input into cell edits, camera moves and zoom. Every handler
 * and OnPaint map pixels to world cells through the camera origin (_camX, _camY) and _cellSize, so
 * changing either moves everything together. A left click does one of three things, chosen by the
 * mode flags: it toggle-paints cells, drags a capture rectangle, or stamps the ghost shape. Edits
 * raise GridChanged. A finished capture passes the selected live cells to CaptureCompleted, or
 * raises CaptureCancelled when the selection is empty or the capture ends without one.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GameOfLife_Remaster;

/// <summary>
/// Panneau à dessiner optimisé pour une grille infinie.
/// Utilise un HashSet pour ne stocker que les cellules vivantes.
/// </summary>
public class GridPanel : Panel
{
    // Limites du zoom (taille d'une cellule en pixels)
    private const int CellSizeMin = 4;
    /// <summary>
    /// The wheel changes the size in steps of 2 starting from 16, so the reachable sizes are the
    /// even values from 4 to 64.
    /// </summary>
    private const int CellSizeMax = 64;

    // --- Visuel ---
    private int _cellSize = 16;
    private readonly Color _colorBackground = Color.FromArgb(10, 10, 14);
    private readonly Color _colorGrid = Color.FromArgb(35, 35, 50);
    private readonly Color _colorCell = Color.FromArgb(200, 230, 255);

    // Navigation (panning)
    private bool _isPanning = false;
    /// <summary>
    /// Pixel where the part of the current right-drag not yet turned into camera movement began;
    /// see OnMouseMove.
    /// </summary>
    private Point _panStart;
    /// <summary>
    /// World coordinates of the cell drawn at the panel's top-left corner, so cell (wx, wy) appears
    /// at pixel ((wx - _camX) * _cellSize, (wy - _camY) * _cellSize).
    /// </summary>
    private int _camX = 0;
    private int _camY = 0;

    // Cellules vivantes (HashSet de (x,y) sparse = infini)
    private HashSet<(int X, int Y)> _cells = new();

    // Dessin au clic gauche
    private bool _isPainting = false;
    /// <summary>
    /// Fixed once per stroke on mouse down, so a drag over mixed cells either only adds or only
    /// removes cells.
    /// </summary>
    private bool _paintValue = true; // true = allumer, false = éteindre

    // Mode capture
    private bool _captureMode = false;
    private bool _isSelecting = false;
    /// <summary>
    /// Selection corners stay in screen pixels and are converted to cells only in FinishCapture.
    /// </summary>
    private Point _selStart;
    private Point _selEnd;

    // Mode placement (fantôme)
    private bool _placementMode = false;
    /// <summary>
    /// Cell offsets relative to the cell under the cursor; R replaces the list with a rotated copy
    /// and a left click stamps it.
    /// </summary>
    private List<(int X, int Y)> _ghostShape = new();

    // Événements
    public event Action? CaptureCancelled;
    public event Action? GridChanged;
    /// <summary>
    /// Receives a new set holding the live cells inside the selection, still in absolute world
    /// coordinates.
    /// </summary>
    public event Action<HashSet<(int X, int Y)>>? CaptureCompleted;

    // ============================================================
    // Constructeur
    // ============================================================
    public GridPanel()
    {
        // Double buffering avoids flicker from the full repaint on every mouse move, and TabStop
        // lets Focus() take the keyboard so Escape, R and the arrow keys reach OnKeyDown.
        DoubleBuffered = true;
        ResizeRedraw = true;
        TabStop = true;

        MouseDown += OnMouseDown;
        MouseMove += OnMouseMove;
        MouseUp += OnMouseUp;
        MouseWheel += OnMouseWheel;
        KeyDown += OnKeyDown;
    }

    // ============================================================
    // Position caméra
    // ============================================================
    public (int X, int Y) GetCameraCenter()
    {
        // Integer division counts only whole visible cells; for example, an 800×600 panel at size
        // 16 shows 50×37 cells, so the result is the camera origin plus (25, 18).
        int cx = _camX + (Width / _cellSize) / 2;
        int cy = _camY + (Height / _cellSize) / 2;
        return (cx, cy);
    }

    public int Population => _cells.Count;

    /// <summary>
    /// Returns a copy, so callers can change it without touching the panel's own set.
    /// </summary>
    public HashSet<(int X, int Y)> GetCells() => new(_cells);

    public void SetCells(HashSet<(int X, int Y)> cells)
    {
        // The passed set itself becomes the live set, so later edits made through the panel show
        // up in the caller's instance too.
        _cells = cells;
        Invalidate();
    }

    public void Reset()
    {
        // Restores the starting camera and zoom; unlike SetCell, this raises no GridChanged.
        _cells.Clear();
        _camX = 0;
        _camY = 0;
        _cellSize = 16;
        bool wasCapturing = _captureMode;
        ExitCaptureMode();
        ExitPlacementMode();
        Invalidate();
        if (wasCapturing) CaptureCancelled?.Invoke();
    }

    // ============================================================
    // Capture
    // ============================================================
    public void EnterCaptureMode()
    {
        _captureMode = true;
        _isSelecting = false;
        Cursor = Cursors.Cross;
        Focus();
        Invalidate();
    }

    public void ExitCaptureMode()
    {
        _captureMode = false;
        _isSelecting = false;
        Cursor = Cursors.Default;
        Invalidate();
    }

    // ============================================================
    // Placement
    // ============================================================
    public void EnterPlacementMode(List<(int X, int Y)> shape)
    {
        _placementMode = true;
        // The list is kept by reference, so ExitPlacementMode's Clear empties the caller's list as
        // well, unless R has already swapped in a rotated copy.
        _ghostShape = shape;
        Cursor = Cursors.Hand;
        Focus();
        Invalidate();
    }

    public void ExitPlacementMode()
    {
        _placementMode = false;
        _ghostShape.Clear();
        Cursor = Cursors.Default;
        Invalidate();
    }

    // ============================================================
    // Peinture
    // ============================================================
    protected override void OnPaint(PaintEventArgs e)
    {
        Graphics g = e.Graphics;
        g.Clear(_colorBackground);

        // The two extra columns and rows cover cells that are only partly visible at the right and
        // bottom edges.
        int cols = (Width / _cellSize) + 2;
        int rows = (Height / _cellSize) + 2;

        using var brushCell = new SolidBrush(_colorCell);
        // Every visible screen cell is probed in the set, so the drawing cost grows with the
        // viewport area and not with the population.
        for (int x = 0; x < cols; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                int wx = x + _camX;
                int wy = y + _camY;
                if (_cells.Contains((wx, wy)))
                {
                    int sx = x * _cellSize;
                    int sy = y * _cellSize;
                    // The 1 px inset leaves a gap around each cell; at size 4 a cell is drawn 2×2.
                    g.FillRectangle(brushCell, sx + 1, sy + 1, _cellSize - 2, _cellSize - 2);
                }
            }
        }

        // Sizes are always even, so only the smallest zoom level, 4, is drawn without grid lines.
        if (_cellSize >= 6)
        {
            using var penGrid = new Pen(_colorGrid, 1);
            for (int x = 0; x <= cols; x++)
                g.DrawLine(penGrid, x * _cellSize, 0, x * _cellSize, Height);
            for (int y = 0; y <= rows; y++)
                g.DrawLine(penGrid, 0, y * _cellSize, Width, y * _cellSize);
        }

        if (_captureMode && _isSelecting)
        {
            var selRect = GetSelectionRect();
            using var penSel = new Pen(Color.FromArgb(255, 80, 80), 2);
            using var brushSel = new SolidBrush(Color.FromArgb(40, 255, 60, 60));
            g.FillRectangle(brushSel, selRect);
            g.DrawRectangle(penSel, selRect);
        }

        if (_placementMode && _ghostShape.Count > 0)
        {
            var (anchorX, anchorY) = ScreenToCell(_mousePos.X, _mousePos.Y);
            using var brushGhost = new SolidBrush(Color.FromArgb(100, 100, 220, 100));
            foreach (var (px, py) in _ghostShape)
            {
                int wx = anchorX + px;
                int wy = anchorY + py;
                // Converts the world cell back to pixels by subtracting the camera origin; offsets
                // beyond the panel simply fall outside the painted area.
                int sx = (wx - _camX) * _cellSize;
                int sy = (wy - _camY) * _cellSize;
                g.FillRectangle(brushGhost, sx + 1, sy + 1, _cellSize - 2, _cellSize - 2);
            }
        }
    }

    /// <summary>
    /// Last mouse position, updated on every move and read by OnPaint to place the ghost.
    /// </summary>
    private Point _mousePos;

    // ============================================================
    // Souris
    // ============================================================
    private void OnMouseDown(object? sender, MouseEventArgs e)
    {
        // The right button pans in every mode and returns before any left-button logic runs.
        if (e.Button == MouseButtons.Right)
        {
            _isPanning = true;
            _panStart = new Point(e.X, e.Y);
            Cursor = Cursors.SizeAll;
            return;
        }

        if (e.Button == MouseButtons.Left)
        {
            Focus();
            // Placement comes before capture and painting. One click adds the whole shape, leaving
            // existing live cells as they are, and ends placement.
            if (_placementMode)
            {
                var (cx, cy) = ScreenToCell(e.X, e.Y);
                foreach (var (px, py) in _ghostShape)
                    _cells.Add((cx + px, cy + py));
                // ExitPlacementMode clears _ghostShape, so the stamping loop must run before it.
                ExitPlacementMode();
                GridChanged?.Invoke();
                Invalidate();
                return;
            }

            if (_captureMode)
            {
                _isSelecting = true;
                _selStart = new Point(e.X, e.Y);
                _selEnd = new Point(e.X, e.Y);
            }
            else
            {
                var (cx, cy) = ScreenToCell(e.X, e.Y);
                // Clicking a dead cell starts an adding stroke; clicking a live cell starts an
                // erasing stroke.
                _paintValue = !_cells.Contains((cx, cy));
                _isPainting = true;
                SetCell(cx, cy, _paintValue);
            }
        }
    }

    private void OnMouseMove(object? sender, MouseEventArgs e)
    {
        _mousePos = new Point(e.X, e.Y);

        if (_isPanning)
        {
            int dx = e.X - _panStart.X;
            int dy = e.Y - _panStart.Y;
            // Only whole cells of movement are applied, and _panStart moves forward by the pixels
            // used, so the remainder carries over. At size 16, a 37 px drag moves the camera 2
            // cells and leaves 5 px pending.
            _camX -= dx / _cellSize;
            _camY -= dy / _cellSize;
            _panStart = new Point(_panStart.X + (dx / _cellSize * _cellSize),
                                  _panStart.Y + (dy / _cellSize * _cellSize));
            Invalidate();
            return;
        }

        // The ghost follows the cursor, so every move just repaints.
        if (_placementMode)
        {
            Invalidate();
            return;
        }

        if (_captureMode && _isSelecting)
        {
            _selEnd = new Point(e.X, e.Y);
            Invalidate();
            return;
        }

        if (_isPainting)
        {
            var (cx, cy) = ScreenToCell(e.X, e.Y);
            // SetCell ignores cells already in the target state, so lingering on one cell causes
            // no repaint.
            SetCell(cx, cy, _paintValue);
        }
    }

    private void OnMouseUp(object? sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right && _isPanning)
        {
            _isPanning = false;
            // The active mode keeps its cursor once the pan ends.
            Cursor = _captureMode ? Cursors.Cross : _placementMode ? Cursors.Hand : Cursors.Default;
            return;
        }

        // Releasing any button ends an active selection and runs the capture.
        if (_captureMode && _isSelecting)
        {
            _isSelecting = false;
            FinishCapture();
            return;
        }

        // Any other release ends a painting stroke.
        _isPainting = false;
    }

    private void OnMouseWheel(object? sender, MouseEventArgs e)
    {
        // Zoom keeps the cell under the cursor fixed: note that cell, change the size, then solve
        // for the camera. With cursor x=100, camera 0 and size 16, the cell is 6; at size 18 the
        // camera becomes 6 - 100/18 = 1, and 100/18 + 1 is still 6.
        var (beforeX, beforeY) = ScreenToCell(e.X, e.Y);

        // Only the sign of Delta counts: each event changes the size by 2 within [4, 64].
        _cellSize = e.Delta > 0
            ? Math.Min(CellSizeMax, _cellSize + 2)
            : Math.Max(CellSizeMin, _cellSize - 2);

        _camX = beforeX - (e.X / _cellSize);
        _camY = beforeY - (e.Y / _cellSize);

        Invalidate();
    }

    // ============================================================
    // Clavier
    // ============================================================
    // Arrow keys are input for the panel, not dialog keys that move the focus to another control.
    protected override bool IsInputKey(Keys keyData) =>
        keyData is Keys.Left or Keys.Right or Keys.Up or Keys.Down || base.IsInputKey(keyData);

    private void OnKeyDown(object? sender, KeyEventArgs e)
    {
        // Escape leaves whichever mode is active and is always marked handled.
        if (e.KeyCode == Keys.Escape)
        {
            if (_captureMode) { ExitCaptureMode(); CaptureCancelled?.Invoke(); }
            if (_placementMode) ExitPlacementMode();
            e.Handled = true;
            return;
        }

        // Outside placement mode, R falls through to the switch below, reaches default and stays
        // unhandled.
        if (e.KeyCode == Keys.R && _placementMode)
        {
            _ghostShape = RotateShape90(_ghostShape);
            Invalidate();
            e.Handled = true;
            return;
        }

        // Step in cells: 10 / 4 gives 2 at size 4, and every larger size gives 0 or 1, clamped up
        // to 1.
        int step = Math.Max(1, 10 / _cellSize);
        switch (e.KeyCode)
        {
            case Keys.Left: _camX -= step; break;
            case Keys.Right: _camX += step; break;
            case Keys.Up: _camY -= step; break;
            case Keys.Down: _camY += step; break;
            // Keys that are not arrows return without being marked handled and without a repaint.
            default: return;
        }

        e.Handled = true;
        Invalidate();
    }

    // ============================================================
    // Rotation
    // ============================================================
    private static List<(int X, int Y)> RotateShape90(List<(int X, int Y)> shape)
    {
        // Returned as is, because Min throws on an empty sequence.
        if (shape.Count == 0) return shape;

        // (x, y) → (y, -x) is a quarter turn counter-clockwise on screen, where y grows downward.
        // Shifting by the minimums then brings the top-left back to 0,0. For example, (0,0),(2,0)
        // becomes (0,0),(0,-2) and then (0,2),(0,0).
        var rotated = shape.Select(c => (X: c.Y, Y: -c.X)).ToList();
        int minX = rotated.Min(c => c.X);
        int minY = rotated.Min(c => c.Y);
        return rotated.Select(c => (X: c.X - minX, Y: c.Y - minY)).ToList();
    }

    // ============================================================
    // Logique interne
    // ============================================================
    private void FinishCapture()
    {
        var rect = GetSelectionRect();
        // A drag under 2 px in either direction counts as a click: capture ends and raises
        // CaptureCancelled.
        if (rect.Width < 2 || rect.Height < 2)
        {
            ExitCaptureMode();
            CaptureCancelled?.Invoke();
            return;
        }

        // Both corners convert inclusively, so every cell the rectangle touches, even partly,
        // falls inside the bounds below.
        var (x1, y1) = ScreenToCell(rect.Left, rect.Top);
        var (x2, y2) = ScreenToCell(rect.Right, rect.Bottom);

        var captured = new HashSet<(int X, int Y)>();
        foreach (var cell in _cells)
        {
            if (cell.X >= x1 && cell.X <= x2 && cell.Y >= y1 && cell.Y <= y2)
                captured.Add(cell);
        }

        // The mode is left before either event fires, so handlers find the panel back in normal
        // mode.
        ExitCaptureMode();

        if (captured.Count == 0)
        {
            MessageBox.Show("Aucune cellule vivante dans la sélection.", "Capture vide",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            CaptureCancelled?.Invoke();
            return;
        }

        CaptureCompleted?.Invoke(captured);
    }

    private Rectangle GetSelectionRect()
    {
        // Turns a drag in any direction into a rectangle with non-negative width and height.
        int x = Math.Min(_selStart.X, _selEnd.X);
        int y = Math.Min(_selStart.Y, _selEnd.Y);
        int w = Math.Abs(_selEnd.X - _selStart.X);
        int h = Math.Abs(_selEnd.Y - _selStart.Y);
        return new Rectangle(x, y, w, h);
    }

    /// <summary>
    /// Rounds down to whole cells, also for the negative pixels of a drag past the left or top
    /// edge; the camera offset may be negative.
    /// </summary>
    private (int X, int Y) ScreenToCell(int px, int py) =>
        ((int)Math.Floor((double)px / _cellSize) + _camX, (int)Math.Floor((double)py / _cellSize) + _camY);

    private void SetCell(int cx, int cy, bool alive)
    {
        // HashSet Add and Remove report whether the set changed, so repeated passes over a cell
        // raise no event.
        bool changed = alive
            ? _cells.Add((cx, cy))
            : _cells.Remove((cx, cy));

        if (changed)
        {
            Invalidate();
            GridChanged?.Invoke();
        }
    }
}
