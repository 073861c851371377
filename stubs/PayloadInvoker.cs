// Stand-in for the BFDX protocol v1 invoker and the SA800 radio (a device): each port name has one
// radio whose block memory lasts for the life of the process, and each answer takes the line's time.
// See README.
using System;
using System.Collections.Generic;
using System.Threading;

namespace BFDX.IO.Ports.Protocol_v1
{
    public class PayloadInvoker
    {
        private static readonly Dictionary<string, Dictionary<int, string>> radios = new Dictionary<string, Dictionary<int, string>>();

        public string Invoke(ProSerialPort port, string payload)
        {
            if (!port.IsOpen)
                throw new InvalidOperationException("The port " + port.PortName + " is closed.");
            string answer = Answer(port.PortName, payload);
            // Like a serial line: the payload and its answer at 10 bits a character.
            Thread.Sleep((payload.Length + answer.Length) * 10 * 1000 / port.BaudRate);
            return answer;
        }

        private static string Answer(string portName, string payload)
        {
            lock (radios)
            {
                Dictionary<int, string> memory;
                if (!radios.TryGetValue(portName, out memory))
                    radios[portName] = memory = new Dictionary<int, string>();
                string[] parts = payload.Split(' ');
                int index = 0;
                if (parts.Length > 1 && !int.TryParse(parts[1], out index))
                    return "ERR " + payload;
                switch (parts[0])
                {
                    case "I":
                        return "SA800";
                    case "E":
                        memory.Clear();
                        return "OK";
                    case "W":
                        if (parts.Length != 3)
                            return "ERR " + payload;
                        memory[index] = parts[2];
                        return index + " " + parts[2];
                    case "R":
                        string hex;
                        return memory.TryGetValue(index, out hex) ? index + " " + hex : "ERR " + index;
                    default:
                        return "ERR " + payload;
                }
            }
        }
    }
}
