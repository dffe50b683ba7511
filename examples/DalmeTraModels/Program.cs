using System;

using DalmeTra.Enums;
using DalmeTra.ProtocolSupport.Models;

namespace DalmeTraModels
{
    /// <summary>
    /// Prints the model class for each pair of a map and a code on the command line, for example
    /// "level 2 state 14".
    /// </summary>
    public class Program
    {
        public static void Main(string[] Args)
        {
            for (int i = 0; i + 1 < Args.Length; i += 2)
            {
                ushort _code = UInt16.Parse(Args[i + 1]);
                INorvivexModel _model = Args[i] == "level" ? LevelAttributeMap.GetModel(_code) : StateAttributeMap.GetModel(_code);
                Console.WriteLine(_model != null ? _model.GetType().Name : "none");
            }
        }
    }
}
