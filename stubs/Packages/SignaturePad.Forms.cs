// Stands in for the NuGet package Xamarin.Controls.SignaturePad.Forms (namespace SignaturePad.Forms):
// SignaturePadView, a Xamarin.Forms view. Nothing can be drawn by hand here, so the host sets the
// strokes (Strokes, Points, AddStroke); GetImageStreamAsync returns a PNG of them, written with
// System.IO.Compression's ZLibStream.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// Only Png exists in this stub; the package's enum also offers Jpeg.
    /// </summary>
    public enum SignatureImageFormat
    {
        Png
    }

    public class SignaturePadView : ContentView
    {
        private readonly List<Point[]> _strokes = new List<Point[]>();

        public SignaturePadView()
        {
            ClearLabel = new Label { Text = "Clear", HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.End };
            ClearLabel.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Clear) });
            Content = new Grid { Children = { ClearLabel } };
        }

        public event EventHandler StrokeCompleted;
        public event EventHandler Cleared;

        public Label ClearLabel { get; }

        public string ClearText
        {
            get => ClearLabel.Text;
            set => ClearLabel.Text = value;
        }

        public Color ClearTextColor
        {
            get => ClearLabel.TextColor;
            set => ClearLabel.TextColor = value;
        }

        /// <summary>
        /// In this stub these three colours are only stored and nothing is drawn with them; the
        /// package view paints its caption, prompt text and signature line in them.
        /// </summary>
        public Color CaptionTextColor { get; set; }
        public Color PromptTextColor { get; set; }
        public Color SignatureLineColor { get; set; }
        public Color StrokeColor { get; set; } = Color.Black;
        public float StrokeWidth { get; set; } = 2;

        public IEnumerable<IEnumerable<Point>> Strokes
        {
            get => _strokes.Select(x => (IEnumerable<Point>)x).ToList();
            set
            {
                _strokes.Clear();
                foreach (var stroke in value ?? Enumerable.Empty<IEnumerable<Point>>())
                    AddStroke(stroke);
            }
        }

        /// <summary>All points of all strokes; setting it makes them one stroke.</summary>
        public IEnumerable<Point> Points
        {
            get => _strokes.SelectMany(x => x).ToList();
            set => Strokes = new[] { value };
        }

        /// <summary>Adds a finished stroke, as a finger lifted from the pad would.</summary>
        public void AddStroke(IEnumerable<Point> stroke)
        {
            var points = stroke?.ToArray() ?? new Point[0];
            if (points.Length == 0) return;
            _strokes.Add(points);
            StrokeCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            _strokes.Clear();
            Cleared?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// PNG of the strokes on the view's background; null when nothing is drawn. Cropped to the
        /// strokes (plus the stroke width), else the whole pad from (0, 0).
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            var points = _strokes.SelectMany(x => x).ToList();
            if (points.Count == 0) return Task.FromResult<Stream>(null);

            double pad = Math.Max(1, StrokeWidth);
            double left = shouldCrop ? points.Min(p => p.X) - pad : 0;
            double top = shouldCrop ? points.Min(p => p.Y) - pad : 0;
            double right = Math.Max(points.Max(p => p.X) + pad, shouldCrop ? 0 : Width);
            double bottom = Math.Max(points.Max(p => p.Y) + pad, shouldCrop ? 0 : Height);
            int width = Math.Max(1, (int)Math.Ceiling(right - left));
            int height = Math.Max(1, (int)Math.Ceiling(bottom - top));

            var background = ToRgba(BackgroundColor, Color.White);
            var ink = ToRgba(StrokeColor, Color.Black);
            var pixels = new byte[width * height * 4];
            for (int i = 0; i < pixels.Length; i += 4)
                Array.Copy(background, 0, pixels, i, 4);

            double radius = Math.Max(0.5, StrokeWidth / 2.0);
            foreach (var stroke in _strokes)
            {
                for (int i = 0; i < stroke.Length; i++)
                {
                    var a = stroke[i];
                    var b = i + 1 < stroke.Length ? stroke[i + 1] : a;
                    int steps = Math.Max(1, (int)Math.Ceiling(Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y)) * 2));
                    for (int s = 0; s <= steps; s++)
                    {
                        double x = a.X + (b.X - a.X) * s / steps - left;
                        double y = a.Y + (b.Y - a.Y) * s / steps - top;
                        Dot(pixels, width, height, x, y, radius, ink);
                    }
                }
            }

            return Task.FromResult<Stream>(new MemoryStream(Png.Encode(pixels, width, height)));
        }

        private static void Dot(byte[] pixels, int width, int height, double cx, double cy, double radius, byte[] ink)
        {
            for (int y = (int)Math.Floor(cy - radius); y <= (int)Math.Ceiling(cy + radius); y++)
            {
                for (int x = (int)Math.Floor(cx - radius); x <= (int)Math.Ceiling(cx + radius); x++)
                {
                    if (x < 0 || y < 0 || x >= width || y >= height) continue;
                    double dx = x + 0.5 - cx, dy = y + 0.5 - cy;
                    if (dx * dx + dy * dy <= radius * radius)
                        Array.Copy(ink, 0, pixels, (y * width + x) * 4, 4);
                }
            }
        }

        private static byte[] ToRgba(Color color, Color fallback)
        {
            if (color.A < 0) color = fallback;
            return new[] { (byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255), (byte)(color.A * 255) };
        }
    }

    /// <summary>Smallest PNG writer: 8-bit RGBA, one IDAT chunk, no row filters.</summary>
    internal static class Png
    {
        private static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
        {
            uint c = (uint)n;
            for (int k = 0; k < 8; k++)
                c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            return c;
        }).ToArray();

        public static byte[] Encode(byte[] rgba, int width, int height)
        {
            var raw = new MemoryStream();
            using (var zlib = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < height; y++)
                {
                    zlib.WriteByte(0);
                    zlib.Write(rgba, y * width * 4, width * 4);
                }
            }

            var header = new byte[13];
            WriteUInt32(header, 0, (uint)width);
            WriteUInt32(header, 4, (uint)height);
            header[8] = 8;  // bit depth
            header[9] = 6;  // colour type RGBA

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteChunk(Stream output, string type, byte[] data)
        {
            var bytes = new byte[12 + data.Length];
            WriteUInt32(bytes, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) bytes[4 + i] = (byte)type[i];
            Array.Copy(data, 0, bytes, 8, data.Length);
            uint crc = 0xFFFFFFFFu;
            for (int i = 4; i < 8 + data.Length; i++)
                crc = CrcTable[(crc ^ bytes[i]) & 0xFF] ^ (crc >> 8);
            WriteUInt32(bytes, 8 + data.Length, crc ^ 0xFFFFFFFFu);
            output.Write(bytes, 0, bytes.Length);
        }

        private static void WriteUInt32(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
