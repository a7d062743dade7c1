// Stand-in for the flight simulator's plug-in that fills the instrument's five data blocks.
// Usage: Simulator.exe Block.Field=value ... (for example AcfSystemsData.Battery1PowerOn=1). The
// named fields are set, the others keep what the blocks held, and the blocks are written back.
// An unknown block or field, or a value that does not parse, exits with 1 and writes nothing.
using MemoryMap;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

static class Simulator
{
    const BindingFlags Shared = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

    static int Main(string[] args)
    {
        var changes = new List<Tuple<Type, FieldInfo, object>>();
        foreach (string arg in args)
        {
            int dot = arg.IndexOf('.'), equals = arg.IndexOf('=');
            Type block = dot > 0 && equals > dot ? typeof(HSIData).Assembly.GetType("MemoryMap." + arg.Substring(0, dot)) : null;
            FieldInfo data = block == null || block.IsGenericTypeDefinition ? null : block.GetField("data", Shared);
            FieldInfo field = data == null ? null : data.FieldType.GetField(arg.Substring(dot + 1, equals - dot - 1));
            if (field == null)
            {
                Console.Error.WriteLine("Unknown block or field: " + arg);
                return 1;
            }
            try
            {
                changes.Add(Tuple.Create(block, field, Convert.ChangeType(arg.Substring(equals + 1), field.FieldType, CultureInfo.InvariantCulture)));
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                Console.Error.WriteLine("Value does not parse: " + arg);
                return 1;
            }
        }
        foreach (var byBlock in changes.GroupBy(c => c.Item1))
        {
            foreach (string step in new[] { "openOrCreate", "initialize", "read" })
                byBlock.Key.GetMethod(step, Shared).Invoke(null, null);
            FieldInfo data = byBlock.Key.GetField("data", Shared);
            object values = data.GetValue(null);
            foreach (var change in byBlock)
                change.Item2.SetValue(values, change.Item3);
            data.SetValue(null, values);
            byBlock.Key.GetMethod("write", Shared).Invoke(null, null);
        }
        return 0;
    }
}
