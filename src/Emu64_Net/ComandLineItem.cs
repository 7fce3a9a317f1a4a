using System;
using System.IO;

namespace Emu64_Net
{
    // Ein Argument der Kommandozeile: Emu64 <Datei> [<Nummer>] [<Befehl>]
    public class ComandLineItem
    {
        public int typ;          // 1 = Befehl, 2 = Nummer, 3 = Datei
        public int dateityp = -1; // 0 = D64, 1 = G64, 2 = PRG, 3 = P00, 4 = T64, 5 = FRZ, 6 = CRT
        public int comand = -1;  // 0 = Hardreset, 1 = Softreset, 2 = Beenden, 3 = Nur einlegen, 4 = Exportieren und starten, 5 = Cube Modus
        public int nummer;
        public string arg_str;

        static readonly string[] Befehle = { "-hardreset", "-softreset", "-exit", "-insert", "-autostart", "-cube" };
        static readonly string[] Dateitypen = { ".d64", ".g64", ".prg", ".p00", ".t64", ".frz", ".crt" };

        /// <summary>
        /// Anything starting with '-' is a command, even "-5"; an unknown command or extension
        /// gives -1.
        /// </summary>
        public ComandLineItem(string arg)
        {
            arg_str = arg;
            if (arg.StartsWith("-"))
            {
                typ = 1;
                comand = Array.IndexOf(Befehle, arg.ToLowerInvariant());
            }
            else if (int.TryParse(arg, out nummer))
            {
                typ = 2;
            }
            else
            {
                typ = 3;
                // Extensions match without regard to case, so ".D64" counts as D64.
                dateityp = Array.IndexOf(Dateitypen, Path.GetExtension(arg).ToLowerInvariant());
            }
        }
    }
}
