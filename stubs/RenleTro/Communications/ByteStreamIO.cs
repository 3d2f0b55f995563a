// Stand-in for the outside library RenleTro (RenleTro.Communications.ByteStreamIO).
// The real class is a line-oriented byte stream (serial port or FTDI USB port). This stand-in
// does the same: a background thread reads bytes, splits them on LineDelimiter and raises LineRx
// for each line; Send writes ASCII text. Disconnect and Dispose may be called any number of times.
using System;
using System.Text;
using System.Threading;

namespace RenleTro.Communications
{
    public abstract class ByteStreamIO : IDisposable
    {
        public delegate void LineRxDelegate(ByteStreamIO sender, string Line);

        /// <summary>Raised on the reader thread for each received line (delimiter removed).</summary>
        public event LineRxDelegate LineRx;

        private string _LineDelimiter = "\r";
        public string LineDelimiter
        {
            get { return _LineDelimiter; }
            set { _LineDelimiter = string.IsNullOrEmpty(value) ? "\r" : value; }
        }

        private Thread _RxThread;
        private volatile bool _Stop;
        private readonly StringBuilder _RxText = new StringBuilder();

        public abstract bool IsConnected { get; }

        /// <summary>Opens the device; true on success.</summary>
        protected abstract bool OpenDevice();
        /// <summary>Closes the device; must tolerate a closed device.</summary>
        protected abstract void CloseDevice();
        /// <summary>Writes all bytes.</summary>
        protected abstract void WriteDevice(byte[] data);
        /// <summary>Reads what is available, waiting at most about 100 ms; 0 when nothing came.</summary>
        protected abstract int ReadDevice(byte[] buffer);

        public void Connect()
        {
            if (IsConnected)
                return;
            // a device that cannot be opened leaves the stream disconnected (IsConnected false)
            try
            {
                if (!OpenDevice())
                    return;
            }
            catch (Exception)
            {
                try { CloseDevice(); } catch (Exception) { }
                return;
            }
            _Stop = false;
            _RxText.Length = 0;
            _RxThread = new Thread(RxLoop) { IsBackground = true, Name = "ByteStreamIO Rx" };
            _RxThread.Start();
        }

        public void Disconnect()
        {
            _Stop = true;
            Thread t = _RxThread;
            _RxThread = null;
            try { CloseDevice(); } catch (Exception) { }
            if (t != null && t != Thread.CurrentThread)
                t.Join(1000);
        }

        public void Dispose()
        {
            Disconnect();
        }

        public void Send(string text)
        {
            if (!IsConnected)
                throw new InvalidOperationException("Port is not open");
            WriteDevice(Encoding.ASCII.GetBytes(text ?? ""));
        }

        private void RxLoop()
        {
            byte[] buffer = new byte[256];
            while (!_Stop)
            {
                int n;
                try
                {
                    n = ReadDevice(buffer);
                }
                catch (Exception)
                {
                    if (_Stop || !IsConnected)
                        break;
                    Thread.Sleep(50);
                    continue;
                }
                if (n <= 0)
                    continue;
                _RxText.Append(Encoding.ASCII.GetString(buffer, 0, n));
                string text = _RxText.ToString();
                int pos;
                while ((pos = text.IndexOf(_LineDelimiter, StringComparison.Ordinal)) >= 0)
                {
                    string line = text.Substring(0, pos);
                    text = text.Substring(pos + _LineDelimiter.Length);
                    // a CR delimiter followed by LF leaves the LF at the start of the next line
                    if (_LineDelimiter == "\r")
                        line = line.TrimStart('\n');
                    LineRx?.Invoke(this, line);
                }
                _RxText.Length = 0;
                _RxText.Append(text);
            }
        }
    }
}
