// Stand-in for miyasuku.SwitchBox, the switch-box device that SwitchBoxUsage drives. No box is
// attached here: it answers as an attached box, opens and closes, and keeps its output state and
// how many times the output was switched, so a run shows the pulses.
namespace miyasuku
{
    public class SwitchBox
    {
        public static SwitchBox Instance { get; } = new SwitchBox();

        public bool IsOpened { get; private set; }
        public bool OutputState { get; private set; }
        public int SwitchCount { get; private set; }

        public bool IsConnected() { return true; }

        public void Open() { IsOpened = true; }

        public void Close() { IsOpened = false; }

        public void SetOutputSwitchState(bool on)
        {
            OutputState = on;
            SwitchCount++;
        }
    }
}
