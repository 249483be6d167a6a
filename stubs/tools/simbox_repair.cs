// Stand-in for the Simbox repair tool: stores a new ID for the device named by the argument, in the
// folder where the SimboxManager stand-in looks for it.
using System;
using System.IO;

class SimboxRepair
{
    static void Main(string[] args)
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Simbox");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, args[0]), Guid.NewGuid().ToString("N"));
    }
}
