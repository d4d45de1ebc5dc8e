// Stand-in for the native desktop program that loads this project's parts through COM.
// It holds no logic of the parts: each command (a public static int Name(string[] args) of a
// class *Commands under Commands/) creates a part's entry class as the desktop program would,
// hands in what the desktop program would hand in, and prints what comes back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace DesktopHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var commands = typeof(Program).Assembly.GetTypes()
                .Where(t => t.Name.EndsWith("Commands"))
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(m => m.ReturnType == typeof(int) && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(string[]))
                .ToDictionary(m => m.Name, StringComparer.OrdinalIgnoreCase);
            if (args.Length == 0 || !commands.TryGetValue(args[0], out var command))
            {
                Console.Error.WriteLine("usage: DesktopHost <command> [arguments]; commands:");
                foreach (var name in commands.Keys.OrderBy(n => n))
                    Console.Error.WriteLine("  " + name);
                return 2;
            }
            try
            {
                return (int)command.Invoke(null, new object[] { args.Skip(1).ToArray() });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return 1;
            }
        }

        /// <summary>The Name=value lines of a file (split at the first '=', both sides trimmed); other lines are skipped.</summary>
        public static IEnumerable<KeyValuePair<string, string>> Pairs(string path) =>
            File.ReadAllLines(path).Where(l => l.Contains("=")).Select(l => l.Split(new[] { '=' }, 2))
                .Select(p => new KeyValuePair<string, string>(p[0].Trim(), p[1].Trim()));

        /// <summary>Sets the property NAME of TYPE (the interface or class the file's names are of) on TARGET to VALUE, converted to its type.</summary>
        public static void Set(Type type, object target, string name, string value)
        {
            var property = type.GetProperty(name) ?? throw new ArgumentException(type.Name + " has no property " + name);
            property.SetValue(target, Convert.ChangeType(value, property.PropertyType), null);
        }
    }
}
