/*
 * Sends a short character sequence to a printer port. An optional single JSON argument is parsed
 * into J_DATA to override the port (default LPT1) and the characters sent. The string is then
 * written through ZebraDesigner, which opens, writes and closes the port.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace BarCodeLibrary
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine(args.Length);

            ZebraDesigner designer;
            var destination = "LPT1";
            // Default five-character sequence, sent when no Esc codes are supplied.
            var prnData = new String(new[] { Convert.ToChar(27), 'p', Convert.ToChar(0), Convert.ToChar(60), Convert.ToChar(255) });
            if (args.Length == 1)
            {
                Console.WriteLine(args[0]);
                try
                {
                    var config = JsonConvert.DeserializeObject<J_DATA>(args[0]);
                    if (config.Port!=null&&config.Port.Length>0) destination = config.Port;
                    if (config.Esc!=null && config.Esc.Count() > 0)
                    {
                        var list = new char[config.Esc.Count()];
                        var index = 0;
                        foreach (var s in config.Esc)
                        {
                            Console.WriteLine(s);
                            // Each entry is a decimal code, so "65" yields 'A'; a non-number
                            // throws to the catch below.
                            list[index++] = Convert.ToChar(Int32.Parse(s));
                        }
                        Console.WriteLine(list);
                        prnData = new string(list);
                    }
                }
                catch
                {
                    // A port already taken from the JSON stays set, but the characters stay at the
                    // default because prnData is only replaced after every code parses.
                    Console.WriteLine("args error ...");
                }
            }

            designer = new ZebraDesigner();
            
            Console.WriteLine(prnData);
            bool open = designer.Open(destination);
            if (open)
            {
                designer.Write(prnData);
                designer.Close();
            }
        }
    }
}
