// Stand-in for the Symbol device SDK (Symbol.Barcode2, Symbol.Audio),
// holding only the members the scanning client calls. The scanner reads one barcode a line from the
// program's standard input and raises OnScan on the thread that started the scan while a Scan is
// pending; the audio controller checks the wave file exists and writes its name to standard error.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

namespace Symbol.Barcode2
{
    public enum Results
    {
        SUCCESS,
        CANCELED,
        E_SCN_READTIMEOUT,
        E_SCN_DEVICEFAILURE,
        E_SCN_READINCOMPATIBLE
    }

    public enum READER_TYPES { IMAGER, LASER }
    public enum AIM_TYPE { AIM_TYPE_TRIGGER }
    public enum TRIGGERMODES { HARD, SOFT }
    public enum States { IDLE, READ, DISABLED }

    public class OperationFailureException : Exception
    {
        public int Result;
        public OperationFailureException(string message, int result) : base(message) { Result = result; }
    }

    public class InvalidRequestException : Exception
    {
        public InvalidRequestException(string message) : base(message) { }
    }

    public class InvalidIndexerException : Exception
    {
        public InvalidIndexerException(string message) : base(message) { }
    }

    public class Device
    {
        public string Name;
        public Device(string name) { Name = name; }
    }

    public static class Devices
    {
        public static Device[] SupportedDevices = new Device[] { new Device("stdin") };
    }

    public class AimSettings { public AIM_TYPE AimType; }

    public class ReaderSpecific
    {
        public AimSettings ImagerSpecific = new AimSettings();
        public AimSettings LaserSpecific = new AimSettings();
    }

    public class Reader
    {
        public READER_TYPES ReaderType = READER_TYPES.IMAGER;
        public ReaderSpecific ReaderSpecific = new ReaderSpecific();
        /// <summary>
        /// Set has an empty body in this stub, so reader and aim settings are only stored on these
        /// objects; in the Symbol SDK, Set applies them to the scanner.
        /// </summary>
        public void Set() { }
    }

    public class Config
    {
        public Reader Reader = new Reader();
        public TRIGGERMODES TriggerMode = TRIGGERMODES.HARD;
        public int ScanDataSize;
    }

    public class ScanData
    {
        public Results Result;
        public string Text;
        public ScanData(Results result, string text) { Result = result; Text = text; }
    }

    public class ScanDataCollection
    {
        private ScanData first;
        public ScanDataCollection(ScanData scanData) { first = scanData; }
        public ScanData GetFirst { get { return first; } }
    }

    public class StatusData
    {
        public States State;
        public string Text;
        public StatusData(States state, string text) { State = state; Text = text; }
    }

    public class Barcode2 : IDisposable
    {
        public delegate void OnScanHandler(ScanDataCollection scanDataCollection);
        public delegate void OnStatusHandler(StatusData statusData);
        public event OnScanHandler OnScan;
        public event OnStatusHandler OnStatus;
        public Config Config = new Config();

        // Lines of standard input, read by one thread for the whole program.
        private static BlockingCollection<string> lines;
        private readonly object sync = new object();
        private SynchronizationContext context;
        private bool pending;
        private bool disposed;

        public Barcode2(Device device)
        {
            lock (typeof(Barcode2))
            {
                if (lines == null)
                {
                    lines = new BlockingCollection<string>();
                    Thread stdin = new Thread(delegate ()
                    {
                        string line;
                        while ((line = Console.In.ReadLine()) != null)
                            lines.Add(line.Trim());
                        lines.CompleteAdding();
                    });
                    stdin.IsBackground = true;
                    stdin.Start();
                }
            }
            Thread deliver = new Thread(Deliver);
            deliver.IsBackground = true;
            deliver.Start();
        }

        // Hands each line to the pending scan, waiting while none is pending.
        private void Deliver()
        {
            foreach (string line in lines.GetConsumingEnumerable())
            {
                SynchronizationContext target;
                lock (sync)
                {
                    while (!pending && !disposed)
                        Monitor.Wait(sync);
                    if (disposed)
                        return;
                    pending = false;
                    target = context;
                }
                ScanDataCollection data = new ScanDataCollection(new ScanData(Results.SUCCESS, line));
                if (target != null)
                    target.Post(delegate { Raise(data); }, null);
                else
                    Raise(data);
            }
        }

        private void Raise(ScanDataCollection data)
        {
            OnScanHandler handler = OnScan;
            if (handler != null)
                handler(data);
        }

        /// <summary>
        /// This stub ignores timeout, so a pending read waits for the next input line and never
        /// ends with E_SCN_READTIMEOUT, unlike the Symbol SDK, where a read that gets no barcode
        /// within the timeout completes with that result.
        /// </summary>
        public void Scan(int timeout)
        {
            lock (sync)
            {
                if (disposed)
                    throw new InvalidRequestException("Scanner is disposed");
                context = SynchronizationContext.Current;
                pending = true;
                Monitor.PulseAll(sync);
            }
            OnStatusHandler status = OnStatus;
            if (status != null)
                status(new StatusData(States.IDLE, "Ready"));
        }

        public void ScanCancel()
        {
            lock (sync)
                pending = false;
        }

        public void Dispose()
        {
            lock (sync)
            {
                disposed = true;
                Monitor.PulseAll(sync);
            }
        }
    }
}

namespace Symbol.Audio
{
    public class Device
    {
        public string Name;
        public Device(string name) { Name = name; }
        public static Device[] AvailableDevices = new Device[] { new Device("stderr") };
    }

    public class Controller : IDisposable
    {
        private Device device;
        public Controller(Device device) { this.device = device; }

        /// <summary>
        /// This stub plays no sound and only names the file on standard error, unlike the Symbol
        /// SDK controller, which plays the wave file on the audio device.
        /// </summary>
        public void PlayWaveFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException("Wave file not found", fileName);
            Console.Error.WriteLine("play " + fileName);
        }

        public void Dispose() { }
    }
}
