// Stand-in for the BpNT application that BpNT.Application drives over COM; the real one can't be
// had here. The folder named by the environment variable BPNT_DATA holds a folder per firm and, in
// each, a folder per Mandant; the data set named N is the tab-separated file N.txt in there.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace BpNT
{
    public enum SpecialObjects
    {
        soLibApp
    }

    public class Application
    {
        private string firmPath;
        private string mandPath;
        private Process process;

        /// <summary>
        /// Signs in to a firm. The real application runs as a process of its own: a placeholder
        /// process that only waits stands for it, started once per instance. Once it has ended,
        /// the instance answers no more, as a COM object whose server is gone.
        /// </summary>
        public void Init(string firm, string option, string user, string password)
        {
            if (process != null && process.HasExited) throw new COMException("Der RPC-Server ist nicht verfügbar.");
            string path = Path.Combine(Environment.GetEnvironmentVariable("BPNT_DATA") ?? "", firm);
            if (!Directory.Exists(path)) throw new COMException("Firma " + firm + " nicht gefunden");
            firmPath = path;
            if (process == null) process = StartPlaceholder();
        }

        public void SelectMand(string mandant)
        {
            string path = Path.Combine(firmPath, mandant);
            if (!Directory.Exists(path)) throw new COMException("Mandant " + mandant + " nicht gefunden");
            mandPath = path;
        }

        public AutoDataSetInfos DataSetInfos
        {
            get { return new AutoDataSetInfos(mandPath); }
        }

        public object GetSpecialObject(SpecialObjects obj)
        {
            return new LibAppObject((uint)process.Id);
        }

        private static Process StartPlaceholder()
        {
            bool windows = Path.DirectorySeparatorChar == '\\';
            ProcessStartInfo info = new ProcessStartInfo(windows ? "powershell" : "sleep",
                windows ? "-NoProfile -Command Start-Sleep 2147483" : "infinity");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            return Process.Start(info);
        }
    }

    public class LibAppObject : AutoAppObject
    {
        private uint processId;

        public LibAppObject(uint processId)
        {
            this.processId = processId;
        }

        public uint GetAppProcessId()
        {
            return processId;
        }
    }
}
