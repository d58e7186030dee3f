// Stand-in for the game's script compiler (UCC), which is part of the game engine and can't be had.
// Own code, written from what UnrealScript.Build.Tasks.Ucc runs and parses: "make" reads the Classes/*.uc
// files of each package under the source base, reports a line where the braces stop balancing as
// "<file>.uc(<line>) : Error, <message>", and otherwise writes an empty <Package>.u into the output
// folder and prints "- saving package '<path>'". The real compiler finds its folders in the game's
// ini files; this one takes them from its command line (the project's BuildArgs):
//   ucc make [-nopause] [-debug] [-useunpublished] [-full] -src=<source base> -out=<output folder> [-packages=A,B]
// Without -packages it builds every folder under the source base that has a Classes folder, by name.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnrealScript.Stubs.Ucc
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length == 0 || !args[0].Equals("make", StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine("Error, Unknown command; usage: ucc make -src=<dir> -out=<dir> [-packages=A,B]");
                return 1;
            }

            string src = Option(args, "-src=");
            string output = Option(args, "-out=");
            if (src == null || output == null || !Directory.Exists(src))
            {
                Console.WriteLine("Error, Missing or invalid -src=<dir> or -out=<dir>");
                return 1;
            }

            Console.WriteLine("make{0}{1}{2}", Flag(args, "-full", " (full build)"), Flag(args, "-debug", " (debug)"), Flag(args, "-useunpublished", " (unpublished)"));
            string packages = Option(args, "-packages=");
            IEnumerable<string> names = packages != null
                ? packages.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                : Directory.GetDirectories(src).Where(d => Directory.Exists(Path.Combine(d, "Classes"))).Select(Path.GetFileName).OrderBy(n => n, StringComparer.OrdinalIgnoreCase);

            Directory.CreateDirectory(output);
            foreach (string package in names)
            {
                Console.WriteLine("Analyzing package {0}", package);
                string classes = Path.Combine(Path.Combine(src, package), "Classes");
                string[] files = Directory.Exists(classes) ? Directory.GetFiles(classes, "*.uc").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
                if (files.Length == 0)
                {
                    Console.WriteLine("Error, Package {0} has no classes in '{1}'", package, classes);
                    return 1;
                }

                int errors = files.Sum(file => CheckBraces(file));
                if (errors > 0)
                {
                    Console.WriteLine("Failure - {0} error(s)", errors);
                    return 1;
                }

                string saved = Path.Combine(output, package + ".u");
                File.WriteAllBytes(saved, new byte[0]);
                Console.WriteLine("Scripts successfully compiled - saving package '{0}'", Path.GetFullPath(saved));
            }
            return 0;
        }

        /// <summary>
        /// Prints an error for an unmatched '}' and for each '{' still open at the end of the file,
        /// and returns how many it printed.
        /// </summary>
        static int CheckBraces(string file)
        {
            Stack<int> open = new Stack<int>();
            int errors = 0;
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                foreach (char c in lines[i])
                {
                    if (c == '{')
                    {
                        open.Push(i + 1);
                    }
                    else if (c == '}' && open.Count > 0)
                    {
                        open.Pop();
                    }
                    else if (c == '}')
                    {
                        Console.WriteLine("{0}({1}) : Error, Unexpected '}}'", Path.GetFullPath(file), i + 1);
                        errors++;
                    }
                }
            }

            foreach (int line in open.Reverse())
            {
                Console.WriteLine("{0}({1}) : Error, '{{' is not closed", Path.GetFullPath(file), line);
                errors++;
            }
            return errors;
        }

        static string Option(string[] args, string name)
        {
            string arg = args.LastOrDefault(a => a.StartsWith(name, StringComparison.OrdinalIgnoreCase));
            return arg == null ? null : arg.Substring(name.Length);
        }

        static string Flag(string[] args, string name, string text)
        {
            return args.Contains(name, StringComparer.OrdinalIgnoreCase) ? text : String.Empty;
        }
    }
}
