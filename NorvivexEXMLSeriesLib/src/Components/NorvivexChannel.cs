/*
 * Stands for one numbered input channel of a unit. Configure looks its processor up by ID,
 * registers with it and at once sends queries for the channel's current values, so Configure only
 * works once that processor's Initialize has added it to the lookup list. The Set methods build
 * commands through ProtocolUtil and pass them to the processor. Replies travel the other way: the
 * processor calls the Update methods on every registered channel, and each channel keeps only
 * those for its own number and raises the matching event, with states turned into ushort for the
 * event arguments.
 */
using System;

using Crestron.SimplSharp;

using CCI.SimplSharp.Library.IO.Utilities;

using NorvivexEXMLSeriesLib.Enums;
using NorvivexEXMLSeriesLib.EventArguments;
using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.ProtocolSupport;

namespace NorvivexEXMLSeriesLib.Components
{
    /// <summary>
    /// One input channel of the unit, with its two logic outputs and its logic input. It sends
    /// through the processor it is configured with, and raises an event for each reply about it.
    /// </summary>
    public class NorvivexChannel : INorvivexChannel
    {
        public event InputGainEventHandler OnInputGainChange;
        public event PhantomPowerEventHandler OnPhantomPowerChange;
        public event LogicOutputEventHandler OnLogicOutputChange;
        public event LogicInputEventHandler OnLogicInputChange;

        private ushort _channelNumber;
        public ushort ChannelNumber { get { return this._channelNumber; } private set { this._channelNumber = value; } }

        /// <summary>
        /// Null until Configure finds a processor; Refresh and Send both check it.
        /// </summary>
        private NorvivexProcessor processor;

        public void Configure(ushort ProcessorID, ushort ChannelNumber)
        {
            try
            {
                // Find sees only processors whose Initialize has already run, so configuring too
                // early logs the message and leaves the channel without a processor.
                NorvivexProcessor _processor = NorvivexProcessor.Find(ProcessorID);
                if (_processor == null)
                {
                    CrestronConsole.PrintLine("NorvivexChannel.Configure: no processor {0}", ProcessorID);
                    return;
                }

                // The number and processor are set before Register and Refresh, so replies to the
                // queries that Refresh sends are matched against the right channel number. Each
                // call to Configure registers the channel again, and a channel registered twice
                // raises each event twice per reply.
                this.ChannelNumber = ChannelNumber;
                this.processor = _processor;
                this.processor.Register(this);
                this.Refresh();
            }
            catch (Exception ex)
            {
                CrestronConsole.PrintLine(String.Format("NorvivexChannel.Configure.Exception.{0}", ex.Message));
            }
        }

        public void SetInputGain(ushort Value)
        {
            this.Send(ProtocolUtil.SetInputGain(this, this.ChannelNumber, Value));
        }

        public void SetPhantomPower(ushort State)
        {
            // Only 1 turns phantom power on; any other value sends off.
            this.Send(ProtocolUtil.SetPhantomPower(this, this.ChannelNumber, State == 1));
        }

        /// <summary>
        /// Index 0 or 1 selects one of the channel's two logic outputs.
        /// </summary>
        public void SetLogicOutput(ushort Index, ushort State)
        {
            // A channel with no entry in the map, or an Index at or past the array's length, sends
            // nothing. The command carries the unit's output number taken from the map, not the
            // Index.
            ushort[] _outputs = LogicOutputMap.FindOutputNumbers(this.ChannelNumber);
            if (_outputs != null && Index < _outputs.Length)
                this.Send(ProtocolUtil.SetLogicOutput(this, _outputs[Index], State == 1));
        }

        public void Refresh()
        {
            if (this.processor == null)
                return;

            // The processor calls Refresh for every channel when communication begins and after a
            // preset load, so these queries bring the events up to date. The last step also sends
            // the logic event setting again, which restores it on the unit after a reconnect.
            this.Send(ProtocolUtil.GetInputGain(this, this.ChannelNumber));
            this.Send(ProtocolUtil.GetPhantomPower(this, this.ChannelNumber));

            ushort[] _outputs = LogicOutputMap.FindOutputNumbers(this.ChannelNumber);
            if (_outputs != null)
                foreach (ushort _output in _outputs)
                    this.Send(ProtocolUtil.GetLogicOutput(this, _output));

            this.Send(ProtocolUtil.GetLogicInput(this, this.ChannelNumber));
            // With events disabled on the processor, OFF is still sent instead of nothing, so the
            // unit's event setting for this channel is cleared.
            this.Send(ProtocolUtil.SetLogicEvent(this, this.ChannelNumber, this.processor.EnableLogicEvents ? EventTypes.BOTH : EventTypes.OFF));
        }

        /// <summary>
        /// The processor passes each reply to every channel it holds, so this check on Channel is
        /// what keeps a channel from reacting to another channel's values.
        /// </summary>
        public void UpdateInputGain(ushort Channel, ushort Value)
        {
            if (Channel == this.ChannelNumber && this.OnInputGainChange != null)
                this.OnInputGainChange(this, new InputGainEventArgs(Value));
        }

        public void UpdatePhantomPower(ushort Channel, bool State)
        {
            if (Channel == this.ChannelNumber && this.OnPhantomPowerChange != null)
                this.OnPhantomPowerChange(this, new PhantomPowerEventArgs(CrestronSimplPlusHelper.ToCrestronBool(State)));
        }

        public void UpdateLogicOutput(ushort Channel, ushort LogicOutputNumber, bool State)
        {
            // Channel here was derived by the processor from the output number, and the index in
            // the event comes from the same map that SetLogicOutput reads, so it matches the Index
            // that method takes.
            if (Channel == this.ChannelNumber && this.OnLogicOutputChange != null)
                this.OnLogicOutputChange(this, new LogicOutputEventArgs(LogicOutputMap.FindIndexOfOutputNumber(LogicOutputNumber), CrestronSimplPlusHelper.ToCrestronBool(State)));
        }

        public void UpdateLogicInput(ushort Channel, bool State)
        {
            if (Channel == this.ChannelNumber && this.OnLogicInputChange != null)
                this.OnLogicInputChange(this, new LogicInputEventArgs(CrestronSimplPlusHelper.ToCrestronBool(State)));
        }

        /// <summary>
        /// Nothing is sent before Configure has found the processor.
        /// </summary>
        private void Send(MessageBundle Message)
        {
            if (this.processor != null)
                this.processor.SendMessage(Message);
        }
    }
}
