/*
 * Worker and tick helpers of MainForm2: a worker probes one port and stores what it found, and the
 * tick and serial states echo text to the monitor window.
 */
using display_analyser;

public sealed partial class MainForm2
{
    private sealed partial class WorkerThread
    {
        /// <summary>
        /// Detects the device on the port of SharedState.Items[ThreadIndex], as
        /// Global.DetectDevice does for its entry.
        /// </summary>
        public void DetectDevice()
        {
            Global.sDevice dev = Global.ProbeDevice(SharedState.Items[ThreadIndex].PortName);
            // Items holds structs, so the entry is replaced whole; where no meter answered,
            // Hardware is empty and BaudRate 0.
            SharedState.Items[ThreadIndex] = new SharedState.StoredItem { PortName = dev.PortName, Hardware = dev.HwDescriptor, BaudRate = dev.BaudRate, SerialNumber = dev.SN, ResponseFormat = dev.ResponseFormat, FiberCount = dev.nFib };
        }
    }

    private sealed partial class MonitorTickState
    {
        public void ShowOutput() => Owner.monitorWindow.AddLineToTerminal(Output, true);
    }

    private sealed partial class SerialState
    {
        public void ShowReceived() => Owner.monitorWindow.AddLineToTerminal(Received, true);
    }
}
