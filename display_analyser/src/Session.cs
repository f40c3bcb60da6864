using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using display_analyser;

/// <summary>
/// clsComm under the names MainForm2 uses.
/// </summary>
public class Session : clsComm
{
    public delegate void ReceivedHandler(object sender, SerialDataReceivedEventArgs e);

    public struct Port
    {
        public string kg;
    }

    public struct ReadResult
    {
        public int kd;
        public bool ke;
        public string kf;
    }

    public List<Port> jv => PortsAvailable.Select(p => new Port { kg = p.Name }).ToList();

    public ReceivedHandler ka
    {
        set { ReceiverHandler = new SerialDataReceivedEventHandler(value); }
    }

    public void kb() => UpdatePortsList();

    public bool kb(string port, int baud) => OpenPort(port, baud);

    public void kc() => ClosePort();

    public void kb(bool on) => AutoReception = on;

    public void tw(string command) => SendCommand(command);

    public ReadResult kb(int timeout, int startDelay, string endOfReply, bool keepEndOfReply)
    {
        sCommResponse response = ReceiveData(timeout, startDelay, endOfReply, keepEndOfReply);
        return new ReadResult { kd = response.Elapsed, ke = response.SyntaxError, kf = response.Response };
    }

    public string tu() => ReceiveAllData();
}
