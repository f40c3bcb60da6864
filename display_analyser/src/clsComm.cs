using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

namespace display_analyser
{
    /// <summary>
    /// The serial link to the meter.
    /// </summary>
    public class clsComm
    {
        public struct sPort
        {
            public string Name;
        }

        public struct sCommResponse
        {
            /// <summary>
            /// Milliseconds waited; it reaches the timeout when no complete reply came.
            /// </summary>
            public int Elapsed;
            public bool SyntaxError;
            public string Response;
        }

        private SerialPort Port = new SerialPort();
        private bool autoReception;

        public List<sPort> PortsAvailable = new List<sPort>();

        public bool IsOpen
        {
            get { return Port.IsOpen; }
        }

        /// <summary>
        /// The handler that AutoReception attaches to the port's DataReceived event.
        /// </summary>
        public SerialDataReceivedEventHandler ReceiverHandler;

        public bool AutoReception
        {
            get { return autoReception; }
            set
            {
                if (value == autoReception) return;
                if (value) Port.DataReceived += ReceiverHandler;
                else Port.DataReceived -= ReceiverHandler;
                autoReception = value;
            }
        }

        public void UpdatePortsList()
        {
            PortsAvailable.Clear();
            foreach (string name in SerialPort.GetPortNames())
            {
                PortsAvailable.Add(new sPort { Name = name });
            }
        }

        public bool OpenPort(string PortName, int BaudRate)
        {
            try
            {
                if (Port.IsOpen) Port.Close();
                Port.PortName = PortName;
                Port.BaudRate = BaudRate;
                // Mono's ReadExisting waits for data up to ReadTimeout, which is infinite by
                // default; the replies are polled, so a read must come back at once.
                Port.ReadTimeout = 50;
                Port.Open();
                return (true);
            }
            catch
            {
                return (false);
            }
        }

        public void ClosePort()
        {
            if (Port.IsOpen) Port.Close();
        }

        /// <summary>
        /// Sends one command line. Input not yet read is dropped first, so the next reply read
        /// belongs to this command.
        /// </summary>
        public void SendCommand(string Command)
        {
            if (!Port.IsOpen) return;
            Port.DiscardInBuffer();
            Port.Write(Command + "\r");
        }

        /// <summary>
        /// Reads one reply up to EndOfReply, waiting at most Timeout ms after StartDelay ms.
        /// </summary>
        public sCommResponse ReceiveData(int Timeout, int StartDelay, string EndOfReply, bool KeepEndOfReply)
        {
            sCommResponse reply = new sCommResponse { Response = "" };
            Thread.Sleep(StartDelay);
            Stopwatch watch = Stopwatch.StartNew();
            string buffer = "";
            int end;
            while ((end = buffer.IndexOf(EndOfReply)) == -1)
            {
                if (watch.ElapsedMilliseconds >= Timeout || !Port.IsOpen)
                {
                    reply.Elapsed = Timeout;
                    return (reply);
                }
                buffer += ReceiveAllData();
                if (buffer.IndexOf(EndOfReply) == -1) Thread.Sleep(5);
            }
            reply.Elapsed = (int)watch.ElapsedMilliseconds;
            reply.Response = buffer.Substring(0, KeepEndOfReply ? end + EndOfReply.Length : end);
            reply.SyntaxError = reply.Response.StartsWith("SYNTAX ERROR");
            return (reply);
        }

        /// <summary>
        /// Everything received and not yet read; empty when the port is closed.
        /// </summary>
        public string ReceiveAllData()
        {
            try
            {
                return Port.IsOpen ? Port.ReadExisting() : "";
            }
            catch
            {
                return "";
            }
        }
    }
}
