/*
 * Holds a fixed table that pairs each of eight channels with two logic output numbers, and answers
 * lookups in both directions. Each instance adds itself to a static list as it is built. The three
 * static finders search that list with List.Find and return null or 0 when nothing matches.
 */
using System;
using System.Collections.Generic;

namespace NorvivexEXMLSeriesLib.Enums
{
    public sealed class LogicOutputMap
    {
        /// <summary>
        /// This field must stay declared above the CHANNEL_ fields. Static initializers run in
        /// textual order and each constructor adds to this list, so placing it below them would
        /// make the first Add fail on a null list.
        /// </summary>
        private static List<LogicOutputMap> myList = new List<LogicOutputMap>();

        /// <summary>
        /// Channel N owns outputs 2N-1 and 2N; for example, channel 3 owns outputs 5 and 6. Every
        /// array has exactly two entries, which the two output finders rely on.
        /// </summary>
        public static readonly LogicOutputMap CHANNEL_1 = new LogicOutputMap(1, new ushort[] { 1, 2 });
        public static readonly LogicOutputMap CHANNEL_2 = new LogicOutputMap(2, new ushort[] { 3, 4 });
        public static readonly LogicOutputMap CHANNEL_3 = new LogicOutputMap(3, new ushort[] { 5, 6 });
        public static readonly LogicOutputMap CHANNEL_4 = new LogicOutputMap(4, new ushort[] { 7, 8 });
        public static readonly LogicOutputMap CHANNEL_5 = new LogicOutputMap(5, new ushort[] { 9, 10 });
        public static readonly LogicOutputMap CHANNEL_6 = new LogicOutputMap(6, new ushort[] { 11, 12 });
        public static readonly LogicOutputMap CHANNEL_7 = new LogicOutputMap(7, new ushort[] { 13, 14 });
        public static readonly LogicOutputMap CHANNEL_8 = new LogicOutputMap(8, new ushort[] { 15, 16 });

        private ushort _channelNumber;
        public ushort ChannelNumber { get { return _channelNumber; } private set { _channelNumber = value; } }
        private ushort[] _logicOutputNumbers;
        public ushort[] LogicOutputNumbers { get { return _logicOutputNumbers; } private set { _logicOutputNumbers = value; } }

        private LogicOutputMap(ushort ChannelNumber, ushort[] LogicOutputNumbers) 
        {
            this.ChannelNumber = ChannelNumber;
            this.LogicOutputNumbers = LogicOutputNumbers;
            myList.Add(this);
        }

        public static ushort[] FindOutputNumbers(ushort ChannelNumber)
        {
            LogicOutputMap _output = myList.Find(x => x.ChannelNumber == ChannelNumber);
            if (_output != null)
                return _output.LogicOutputNumbers;

            return null;
        }

        public static ushort FindChannel(ushort OutputNumber)
        {
            // Only the two entries of each pair are checked. Output 6 matches CHANNEL_3 and
            // returns 3, while 0 or any number above 16 returns 0.
            LogicOutputMap _output = myList.Find(x => OutputNumber == x.LogicOutputNumbers[0] || OutputNumber == x.LogicOutputNumbers[1]);
            if (_output != null)
                return _output.ChannelNumber;

            return 0;
        }

        public static ushort FindIndexOfOutputNumber(ushort OutputNumber)
        {
            LogicOutputMap _output = myList.Find(x => OutputNumber == x.LogicOutputNumbers[0] || OutputNumber == x.LogicOutputNumbers[1]);
            if (_output != null)
                return (ushort)Array.IndexOf(_output.LogicOutputNumbers, OutputNumber);

            return 0;
        }
    }
}
