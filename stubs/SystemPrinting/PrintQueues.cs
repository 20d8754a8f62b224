// Stand-in for System.Printing (the print queues of the local print server), which Mono does not
// have. Only the members FForm's print preview and printer-problem dialog use. The queues are the
// installed printers (CUPS on Linux, through System.Drawing); state, port and jobs come from the
// CUPS command line (lpstat, cancel, cupsenable) where it is installed.
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Printing
{
    [Flags]
    public enum PrintQueueStatus
    {
        None = 0, Paused = 1, Error = 2, PendingDeletion = 4, PaperJam = 8, PaperOut = 16, ManualFeed = 32,
        PaperProblem = 64, Offline = 128, IOActive = 256, Busy = 512, Printing = 1024, OutputBinFull = 2048,
        NotAvailable = 4096, Waiting = 8192, Processing = 16384, Initializing = 32768, WarmingUp = 65536,
        TonerLow = 131072, NoToner = 262144, PagePunt = 524288, UserIntervention = 1048576, OutOfMemory = 2097152,
        DoorOpen = 4194304, ServerUnknown = 8388608, PowerSave = 16777216,
    }

    [Flags]
    public enum PrintQueueAttributes
    {
        None = 0, Queued = 1, Direct = 2, Shared = 4, Hidden = 32, Fax = 0x4000,
    }

    public enum PrintSystemDesiredAccess
    {
        None = 0, AdministrateServer = 983041, EnumerateServer = 131074, UsePrinter = 131080, AdministratePrinter = 983052,
    }

    public class PrintServer
    {
        public PrintServer() { }
        public PrintServer(PrintSystemDesiredAccess access) { }

        public PrintQueueCollection GetPrintQueues()
        {
            return new PrintQueueCollection(PrinterSettings.InstalledPrinters.Cast<string>().Select(n => new PrintQueue(this, n)));
        }
    }

    public class LocalPrintServer : PrintServer
    {
    }

    public class PrintQueueCollection : IEnumerable<PrintQueue>
    {
        readonly List<PrintQueue> queues;
        internal PrintQueueCollection(IEnumerable<PrintQueue> queues) { this.queues = queues.ToList(); }
        public IEnumerator<PrintQueue> GetEnumerator() => queues.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => queues.GetEnumerator();
    }

    public class PrintPort
    {
        public string Name { get; internal set; }
    }

    public class PrintQueue
    {
        public PrintQueue(PrintServer server, string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string FullName => Name;

        /// <summary>The device the queue prints to ("NUL:" for a queue that writes nowhere).</summary>
        public PrintPort QueuePort
        {
            get
            {
                string uri = Lp("lpstat", "-v " + Name);
                int i = uri.IndexOf(": ");
                uri = i >= 0 ? uri.Substring(i + 2).Trim() : "";
                return new PrintPort { Name = uri == "file:///dev/null" ? "NUL:" : uri };
            }
        }

        /// <summary>
        /// Always Queued, whatever the printer; System.Printing reads the queue's own attributes,
        /// such as Shared or Direct.
        /// </summary>
        public PrintQueueAttributes QueueAttributes => PrintQueueAttributes.Queued;

        public PrintQueueStatus QueueStatus
        {
            get
            {
                // Only Paused, Printing or None come out here; System.Printing also reports flags
                // such as Offline, PaperOut or Error.
                string state = Lp("lpstat", "-p " + Name);
                if (state.Length == 0) return PrintQueueStatus.None;
                if (state.Contains("disabled")) return PrintQueueStatus.Paused;
                if (state.Contains("printing")) return PrintQueueStatus.Printing;
                return PrintQueueStatus.None;
            }
        }

        public bool IsPaused => QueueStatus == PrintQueueStatus.Paused;

        public void Resume()
        {
            Lp("cupsenable", Name);
        }

        public int NumberOfJobs => GetPrintJobInfoCollection().Count();

        public IEnumerable<PrintSystemJobInfo> GetPrintJobInfoCollection()
        {
            return Lp("lpstat", "-o " + Name).Split('\n').Where(l => l.Trim().Length > 0)
                .Select(l => new PrintSystemJobInfo(this, l.Split(' ')[0]));
        }

        /// <summary>
        /// Empty: each property here asks lpstat anew, while System.Printing keeps the values it
        /// read and updates them only on Refresh.
        /// </summary>
        public void Refresh()
        {
        }

        internal static string Lp(string exe, string args)
        {
            try
            {
                var psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
                using (Process p = Process.Start(psi))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit(3000);
                    return output;
                }
            }
            catch
            {
                // No CUPS command line: nothing is known about the queue.
                return "";
            }
        }
    }

    public class PrintSystemJobInfo
    {
        readonly PrintQueue queue;
        readonly string id;

        internal PrintSystemJobInfo(PrintQueue queue, string id)
        {
            this.queue = queue;
            this.id = id;
        }

        /// <summary>
        /// Reports the whole queue's state, not the job's own as System.Printing does.
        /// </summary>
        public bool IsPaused => queue.QueueStatus == PrintQueueStatus.Paused;

        public void Cancel()
        {
            PrintQueue.Lp("cancel", id);
        }

        /// <summary>
        /// Enables the whole queue instead of resuming only this job as System.Printing does.
        /// </summary>
        public void Resume()
        {
            PrintQueue.Lp("cupsenable", queue.Name);
        }
    }
}
