/*
 * Turns a command and up to two arguments into a space-separated ASCII line that ends in one
 * carriage return, and returns it in a new ByteBuffer. For example, BuildMessage("IG", "2", "Q")
 * yields the bytes of "IG 2 Q\r".
 */
using System;
using System.Text;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport
{
    public static class MessageBuilder
    {
        public static ByteBuffer BuildMessage(string Command, string Param)
        {
            ByteBuffer message = new ByteBuffer();
            string buildMessage = String.Format("{0} {1}{2}", Command, Param, '\r');
            // Encoding.ASCII replaces any non-ASCII character with '?', so only ASCII text reaches
            // the device unchanged.
            message.Append(Encoding.ASCII.GetBytes(buildMessage));

            return message;
        }

        public static ByteBuffer BuildMessage(string Command, string Param, string Value)
        {
            ByteBuffer message = new ByteBuffer();
            string buildMessage = String.Format("{0} {1} {2}{3}", Command, Param, Value, '\r');
            message.Append(Encoding.ASCII.GetBytes(buildMessage));

            return message;
        }

        public static ByteBuffer BuildMessage(string Command)
        {
            ByteBuffer message = new ByteBuffer();
            // With no parameter the line is just the command, for example "VERSION\r".
            string buildMessage = String.Format("{0}{1}", Command, '\r');
            message.Append(Encoding.ASCII.GetBytes(buildMessage));

            return message;
        }
    }
}
