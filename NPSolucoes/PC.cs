/*
 * Each public method returns the trimmed text of the first listed path that exists and is not
 * blank, trying paths in order and skipping any whose read throws; when none qualifies, the host's
 * machine name is returned.
 */
using System;
using System.IO;

namespace NPSolucoes
{
    /// <summary>Identificadores estáveis desta máquina (Linux: /etc/machine-id e os ficheiros DMI).</summary>
    public static class PC
    {
        private static string Ler(params string[] caminhos)
        {
            foreach (string c in caminhos)
            {
                try
                {
                    // Whitespace-only content trims to empty, so the next path is tried.
                    string v = File.Exists(c) ? File.ReadAllText(c).Trim() : "";
                    if (v.Length > 0) return v;
                }
                catch (Exception) { }
            }
            return Environment.MachineName;
        }

        public static string GetCPUId()
        {
            return Ler("/etc/machine-id", "/var/lib/dbus/machine-id");
        }

        public static string GetMotherBoardId()
        {
            return Ler("/sys/class/dmi/id/board_serial", "/sys/class/dmi/id/product_uuid", "/sys/class/dmi/id/board_name");
        }
    }
}
