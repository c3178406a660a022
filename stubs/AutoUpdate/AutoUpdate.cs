/*
 * Stand-in for the updater program that the login screen's download button starts beside the
 * program. It is handed "X5_<version>$<address>", reports the version and the address, and
 * appends them to AutoUpdate.log beside it; it downloads nothing.
 */
using System;
using System.IO;

namespace AutoUpdate
{
    static class Program
    {
        static int Main(string[] args)
        {
            string arg = string.Join(" ", args);
            int sep = arg.IndexOf('$');
            if (!arg.StartsWith("X5_") || sep < 0)
            {
                Console.Error.WriteLine("AutoUpdate: expected X5_<version>$<address>, got: " + arg);
                return 1;
            }
            string line = "version=" + arg.Substring(3, sep - 3) + " address=" + arg.Substring(sep + 1);
            Console.WriteLine(line);
            string dir = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            File.AppendAllText(Path.Combine(dir, "AutoUpdate.log"), line + Environment.NewLine);
            return 0;
        }
    }
}
