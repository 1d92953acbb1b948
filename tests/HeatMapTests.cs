/*
 * Calls Calc directly with four samples on a 40 by 20 image, then reads test.png back to check
 * colour and alpha at chosen pixels. Rows are flipped: sample (10, 5) shows at PNG row 20 - 1 - 5
 * = 14. Samples 3 or more pixels from every drawn one stay clear, and the fourth sample, at (30,
 * 15), leaves row 4 clear.
 */
using System.IO;
using Xunit;

public class HeatMapTests
{
    [Fact]
    public void HottestAtTheSamplesFlippedClearOutsideTheRadiusAndOnlyTheFirstSamplesCount()
    {
        // test.png is read from the current directory, so each run uses a fresh temporary one.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        int[,] samples = { { 10, 5 }, { 10, 5 }, { 13, 5 }, { 30, 15 } };

        new HeatMap_Calc.Calc_Class().Calc(samples, new[] { 40, 20 }, 3, 4);

        var png = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes("test.png"), StbImageSharp.ColorComponents.RedGreenBlueAlpha);
        // Takes four RGBA bytes at column x, row from the PNG's top.
        byte[] Pixel(int x, int row) { int p = (row * 40 + x) * 4; return png.Data[p..(p + 4)]; }
        // Two samples at (10, 5) make it the hottest point: opaque pure red.
        Assert.Equal(new byte[] { 255, 0, 0, 255 }, Pixel(10, 14));
        Assert.Equal(255, Pixel(13, 14)[3]);
        Assert.True(Pixel(13, 14)[1] > 0, "a lighter sample is as hot as the hottest");
        // The unflipped row stays clear, so y really is flipped.
        Assert.Equal(0, Pixel(10, 5)[3]);
        Assert.Equal(0, Pixel(20, 14)[3]);
        Assert.Equal(0, Pixel(30, 4)[3]);
    }
}
