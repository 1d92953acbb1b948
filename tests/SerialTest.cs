using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

/// <summary>The serial device through the Player's --com, with a socat pseudo-terminal pair standing in for the device.</summary>
public class SerialTest
{
    [Fact]
    public void DeviceLinesArriveAndAPoppedBalloonSendsNine()
    {
        string dir = Path.Combine(Path.GetTempPath(), "serial-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string dev = Path.Combine(dir, "DEV"), game = Path.Combine(dir, "GAME");
        var socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + dev + " pty,raw,echo=0,link=" + game) { UseShellExecute = false });
        FileStream device = null, fromGame = null;
        try
        {
            for (int i = 0; i < 100 && !(File.Exists(dev) && File.Exists(game)); i++) Thread.Sleep(50);
            device = new FileStream(dev, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            fromGame = new FileStream(dev, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            var received = new StringBuilder();
            Task.Run(() =>
            {
                var buffer = new byte[64];
                int n;
                while ((n = fromGame.Read(buffer, 0, buffer.Length)) > 0)
                    lock (received) received.Append(Encoding.ASCII.GetString(buffer, 0, n));
            });
            SerialManage.Decport = null;

            // Easy level from the title (a scene load: EasyScene's SerialManage shares the open
            // port); with seed 1 a balloon drifts under the pointer at (190, 705) and pops by 8.5 s.
            string output = Play.Run("TitleScene --seed 1 --com " + game, Commands());
            // The device's lines come once the port is open: a good one, then one with four commas.
            IEnumerable<string> Commands()
            {
                foreach (string c in new[] { "key Alpha1", "wait 0.04", "release Alpha1", "mouse 190 705" }) yield return c;
                device.Write(Encoding.ASCII.GetBytes("512,500,12,30,1,\n"));
                foreach (string c in new[] { "wait 2", "show" }) yield return c;
                device.Write(Encoding.ASCII.GetBytes("7,7,7,7,\n"));
                foreach (string c in new[] { "wait 1.5", "show", "wait 5", "show", "key Escape", "wait 0.1" }) yield return c;
            }

            string[] shows = output.Split("scene EasyScene time ");
            Assert.Equal(4, shows.Length);
            string values = "serial " + game + " open inVal=512 inMeanVal=500 inDiffVal=12 inThreshold=30 inSwitchState=1";
            Assert.Contains(values, shows[1]);
            Assert.Contains(values, shows[2]);
            Assert.Contains("text Score: Score:1", shows[3]);
            Assert.Contains("[quit]", output);
            // Esc closed the port.
            Assert.False(SerialManage.Decport.IsOpen);
            Thread.Sleep(200);
            lock (received) Assert.Equal("9", received.ToString());
        }
        finally
        {
            socat.Kill();
            socat.WaitForExit();
            device?.Dispose();
            fromGame?.Dispose();
            Directory.Delete(dir, true);
            SerialManage.Decport = null;
        }
    }
}
