// Stand-in for the Unity build of ZXing.Net's BarcodeWriter (not the real ZXing library): the real
// ZXing.Net package supplies the encoder; this adds the non-generic BarcodeWriter whose Write(string)
// returns UnityEngine.Color32[], as PixManager calls it.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }
    }

    /// <summary>
    /// Turns the BitMatrix into black (set) and white pixels, width*height long, in Texture2D order:
    /// the first row of the array is the bottom row of the barcode, so SetPixels32 shows it upright.
    /// </summary>
    public class Color32Renderer : IBarcodeRenderer<Color32[]>
    {
        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            Color32 black = new Color32(0, 0, 0, 255);
            Color32 white = new Color32(255, 255, 255, 255);
            int width = matrix.Width, height = matrix.Height;
            Color32[] pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
            {
                int row = (height - 1 - y) * width;
                for (int x = 0; x < width; x++)
                    pixels[row + x] = matrix[x, y] ? black : white;
            }
            return pixels;
        }
    }
}
