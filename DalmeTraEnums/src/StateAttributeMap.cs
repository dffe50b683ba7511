/*
 * Maps numeric state-attribute indexes, covering mutes and logic input and output states, to model
 * objects held by static instances. Each private constructor call adds its instance to a shared
 * static list during class initialization, so all fifteen entries exist before GetModel is
 * reachable. GetModel searches that list and returns the matching model, or null.
 */
using DalmeTra.ProtocolSupport.Models;
using System;
using System.Collections.Generic;

namespace DalmeTra.Enums
{
    public sealed class StateAttributeMap
    {
        /// <summary>
        /// Keep this declaration before the instances below; static fields initialize in text
        /// order, and a list declared after them would be null when the constructors reach Add.
        /// </summary>
        private static List<StateAttributeMap> myList = new List<StateAttributeMap>();

        /// <summary>
        /// Indexes are 1 to 15 and unique; these numbers are separate from the level indexes, so
        /// index 1 here means input mute, not input volume.
        /// </summary>
        public static readonly StateAttributeMap InputMute = new StateAttributeMap(1, new InputStateModel());
        public static readonly StateAttributeMap OutputMute = new StateAttributeMap(2, new OutputStateModel());
        public static readonly StateAttributeMap GainModuleMute = new StateAttributeMap(3, new GainModuleStateModel());
        public static readonly StateAttributeMap StandardMixerInputMute = new StateAttributeMap(4, new StandardMixerInputStateModel());
        public static readonly StateAttributeMap StandardMixerOutputMute = new StateAttributeMap(5, new StandardMixerOutputStateModel());
        public static readonly StateAttributeMap PSTNInputMute = new StateAttributeMap(6, new PSTNInputStateModel());
        public static readonly StateAttributeMap PSTNOutputMute = new StateAttributeMap(7, new PSTNOutputStateModel());
        public static readonly StateAttributeMap VoipInputMute = new StateAttributeMap(8, new VoipInputStateModel());
        public static readonly StateAttributeMap VoipOutputMute = new StateAttributeMap(9, new VoipOutputStateModel());
        public static readonly StateAttributeMap UsbInputMute = new StateAttributeMap(10, new UsbInputStateModel());
        public static readonly StateAttributeMap UsbOutputMute = new StateAttributeMap(11, new UsbOutputStateModel());
        public static readonly StateAttributeMap AutomixerInputMute = new StateAttributeMap(12, new AutomixerInputStateModel());
        public static readonly StateAttributeMap AutomixerOutputMute = new StateAttributeMap(13, new AutomixerOutputStateModel());
        public static readonly StateAttributeMap LogicInputState = new StateAttributeMap(14, new LogicInputStateModel());
        public static readonly StateAttributeMap LogicOutputState = new StateAttributeMap(15, new LogicOutputStateModel());

        public UInt16 Index { get; private set; }

        public INorvivexModel Model { get; private set; }

        private StateAttributeMap(UInt16 Index, INorvivexModel Model)
        {
            this.Index = Index;
            this.Model = Model;

            myList.Add(this);
        }

        public static INorvivexModel GetModel(ushort Index)
        {
            // Scans entries in registration order; for example, Index 14 returns the
            // LogicInputState model, while 0 or 16 match nothing.
            var x = myList.Find(item => item.Index == Index);

            // No match gives null rather than throwing; each index always maps to the same shared
            // model object.
            if (x != null)
                return x.Model;
            else
                return null;
        }
    }
}
