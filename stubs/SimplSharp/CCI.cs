// Replacement for the maker's CCI.SimplSharp.Library, which no registry serves: only the types and
// members that this project calls, written from those calls.
using System;
using System.Collections.Generic;
using System.Text;

namespace CCI.SimplSharp.Library.IO.Common
{
    /// <summary>
    /// A growable list of bytes, read as ASCII text.
    /// </summary>
    public class ByteBuffer
    {
        private List<byte> bytes = new List<byte>();

        public void Append(byte[] Data)
        {
            this.bytes.AddRange(Data);
        }

        public void Append(byte[] Data, int Count)
        {
            this.bytes.AddRange(new ArraySegment<byte>(Data, 0, Count));
        }

        public byte[] ToArray()
        {
            return this.bytes.ToArray();
        }

        public override string ToString()
        {
            return Encoding.ASCII.GetString(this.bytes.ToArray());
        }

        public int Length()
        {
            return this.bytes.Count;
        }

        public bool StartsWith(string Text)
        {
            return this.ToString().StartsWith(Text, StringComparison.Ordinal);
        }

        public bool Contains(string Text)
        {
            return this.IndexOf(Text) >= 0;
        }

        public int IndexOf(string Text)
        {
            return this.ToString().IndexOf(Text, StringComparison.Ordinal);
        }

        /// <summary>
        /// Removes the first occurrence of Text at or after Start.
        /// </summary>
        public void Remove(int Start, string Text)
        {
            int _index = this.ToString().IndexOf(Text, Start, StringComparison.Ordinal);
            if (_index >= 0)
                this.Delete(_index, Text.Length);
        }

        public ByteBuffer SubByteBuffer(int Start, int Count)
        {
            ByteBuffer _buffer = new ByteBuffer();
            _buffer.bytes.AddRange(this.bytes.GetRange(Start, Count));
            return _buffer;
        }

        public void Delete(int Start, int Count)
        {
            this.bytes.RemoveRange(Start, Count);
        }

        public void Clear()
        {
            this.bytes.Clear();
        }
    }
}

namespace CCI.SimplSharp.Library.IO.Utilities
{
    public static class CrestronSimplPlusHelper
    {
        public static ushort ToCrestronBool(bool Value)
        {
            return (ushort)(Value ? 1 : 0);
        }
    }
}

namespace CCI.SimplSharp.Library.Components.EventArguments
{
    public class GenericEventArgs<T> : EventArgs
    {
        private T _payload;
        public T Payload { get { return this._payload; } private set { this._payload = value; } }

        public GenericEventArgs(T Payload)
        {
            this.Payload = Payload;
        }
    }
}

namespace CCI.SimplSharp.Library.Comm.Common
{
    /// <summary>
    /// How a component hands a message to whatever sends it.
    /// </summary>
    public interface ICommUtil<T>
    {
        void SendMessage(T Message);
    }
}

namespace CCI.SimplSharp.Library.Components.Common
{
    public interface IComponent<TRequest, TResponse>
    {
    }
}
