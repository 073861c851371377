using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

internal sealed class CallDispatcher
{
    private const BindingFlags AnyMethod = BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    private readonly object tableLock = new object();
    private Dictionary<ulong, string[]> table;

    public void Execute(Stream stream, string id, object[] arguments)
    {
        Evaluate(stream, id, arguments);
    }

    public void Run(Stream stream, string id, object[] arguments)
    {
        Evaluate(stream, id, arguments);
    }

    public object Invoke(Stream stream, string id, object[] arguments)
    {
        return Evaluate(stream, id, arguments);
    }

    public object Evaluate(Stream stream, string id, object[] arguments)
    {
        string[] line;
        if (!ReadTable(stream).TryGetValue(Key(id), out line))
            throw new MissingMethodException("No method table line for id " + id);
        MethodInfo body = typeof(CallDispatcher).Assembly.GetType(line[1], true).GetMethod(line[2], AnyMethod);
        arguments = arguments ?? new object[0];
        int first = body.IsStatic ? 0 : 1;
        object[] parameters = new object[arguments.Length - first + line.Length - 3];
        Array.Copy(arguments, first, parameters, 0, arguments.Length - first);
        Array.Copy(line, 3, parameters, arguments.Length - first, line.Length - 3);
        try
        {
            return body.Invoke(body.IsStatic ? null : arguments[0], parameters);
        }
        catch (TargetInvocationException error)
        {
            ExceptionDispatchInfo.Capture(error.InnerException).Throw();
            throw;
        }
        finally
        {
            Array.Copy(parameters, 0, arguments, first, arguments.Length - first);
        }
    }

    private Dictionary<ulong, string[]> ReadTable(Stream stream)
    {
        lock (tableLock)
        {
            if (table == null)
            {
                Dictionary<ulong, string[]> lines = new Dictionary<ulong, string[]>();
                StreamReader reader = new StreamReader(stream);
                for (string text = reader.ReadLine(); text != null; text = reader.ReadLine())
                {
                    if (text.Length == 0)
                        continue;
                    string[] fields = text.Split('\t');
                    lines[Key(fields[0])] = fields;
                }
                table = lines;
            }
            return table;
        }
    }

    private static ulong Key(string id)
    {
        return BitConverter.ToUInt64(Ascii85Decoder.Decode(id), 0);
    }
}
