using System.IO;
using StbImageWriteSharp;

namespace HeatMap_Calc
{
    /// <summary>
    /// Heat map of the gaze samples, written to test.png in the working directory. GazeView runs it
    /// on a worker thread and reads the file back when it is done.
    /// </summary>
    public class Calc_Class
    {
        /// <summary>
        /// Each of the first datacount samples (pixel x, y up from the bottom) adds weight to the
        /// pixels within radius, falling off with distance. Weights are scaled to the highest; a pixel
        /// that got none is transparent, the rest run from blue through green and yellow to red.
        /// </summary>
        public void Calc(int[,] pos, int[] resolution, int datacount, int radius)
        {
            int width = resolution[0];
            int height = resolution[1];
            float[] weight = new float[width * height];
            float max = 0;

            for (int i = 0; i < datacount; i++)
            {
                int px = pos[i, 0];
                int py = pos[i, 1];
                for (int y = System.Math.Max(0, py - radius); y <= System.Math.Min(height - 1, py + radius); y++)
                {
                    for (int x = System.Math.Max(0, px - radius); x <= System.Math.Min(width - 1, px + radius); x++)
                    {
                        float d = (float)System.Math.Sqrt((x - px) * (x - px) + (y - py) * (y - py));
                        if (d > radius)
                        {
                            continue;
                        }
                        weight[y * width + x] += 1 - d / (radius + 1);
                        if (weight[y * width + x] > max)
                        {
                            max = weight[y * width + x];
                        }
                    }
                }
            }

            // The image's top row first, so y is flipped.
            byte[] rgba = new byte[width * height * 4];
            for (int row = 0; row < height; row++)
            {
                for (int x = 0; x < width; x++)
                {
                    float w = weight[(height - 1 - row) * width + x];
                    if (w <= 0)
                    {
                        continue;
                    }
                    int p = (row * width + x) * 4;
                    Colour(w / max, rgba, p);
                    rgba[p + 3] = 255;
                }
            }

            using (FileStream stream = new FileStream("test.png", FileMode.Create))
            {
                new ImageWriter().WritePng(rgba, width, height, ColorComponents.RedGreenBlueAlpha, stream);
            }
        }

        /// <summary>0 is blue, 1/3 green, 2/3 yellow, 1 red.</summary>
        static void Colour(float v, byte[] rgba, int p)
        {
            float r, g, b;
            if (v < 1f / 3)
            {
                r = 0; g = v * 3; b = 1 - v * 3;
            }
            else if (v < 2f / 3)
            {
                r = (v - 1f / 3) * 3; g = 1; b = 0;
            }
            else
            {
                r = 1; g = 1 - (v - 2f / 3) * 3; b = 0;
            }
            rgba[p] = (byte)(r * 255);
            rgba[p + 1] = (byte)(g * 255);
            rgba[p + 2] = (byte)(b * 255);
        }
    }
}
