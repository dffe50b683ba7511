/*
 * Maps numeric level-attribute indexes to model objects through a fixed set of static instances.
 * Each private constructor call appends its instance to a shared static list while the class
 * initializes, so all sixteen entries are registered before GetModel can run. GetModel scans that
 * list for the index and returns the stored model, or null.
 */
using DalmeTra.ProtocolSupport.Models;
using System;
using System.Collections.Generic;

namespace DalmeTra.Enums
{
    public sealed class LevelAttributeMap
    {
        /// <summary>
        /// Must stay declared above the instances: static initializers run in text order, so placed
        /// below them it would still be null when the constructors call Add.
        /// </summary>
        private static List<LevelAttributeMap> myList = new List<LevelAttributeMap>();

        /// <summary>
        /// Indexes run 1 to 16 without gaps or repeats; a new entry needs an unused index, because
        /// lookups return only the first match.
        /// </summary>
        public static readonly LevelAttributeMap InputVolume = new LevelAttributeMap(1, new InputVolumeModel());
        public static readonly LevelAttributeMap InputGain = new LevelAttributeMap(2, new InputGainModel());
        public static readonly LevelAttributeMap Output = new LevelAttributeMap(3, new OutputVolumeModel());
        public static readonly LevelAttributeMap GainModule = new LevelAttributeMap(4, new GainModuleVolumeModel());
        public static readonly LevelAttributeMap StandardMixerInput = new LevelAttributeMap(5, new StandardMixerInputVolumeModel());
        public static readonly LevelAttributeMap StandardMixerOutput = new LevelAttributeMap(6, new StandardMixerOutputVolumeModel());
        public static readonly LevelAttributeMap PSTNInput = new LevelAttributeMap(7, new PSTNInputVolumeModel());
        public static readonly LevelAttributeMap PSTNOutput = new LevelAttributeMap(8, new PSTNOutputVolumeModel());
        public static readonly LevelAttributeMap VoipInput = new LevelAttributeMap(9, new VoipInputVolumeModel());
        public static readonly LevelAttributeMap VoipOutput = new LevelAttributeMap(10, new VoipOutputVolumeModel());
        public static readonly LevelAttributeMap UsbInput = new LevelAttributeMap(11, new UsbInputVolumeModel());
        public static readonly LevelAttributeMap UsbOutput = new LevelAttributeMap(12, new UsbOutputVolumeModel());
        public static readonly LevelAttributeMap AutomixerInput = new LevelAttributeMap(13, new AutomixerInputVolumeModel());
        public static readonly LevelAttributeMap AutomixerOutput = new LevelAttributeMap(14, new AutomixerOutputVolumeModel());
        public static readonly LevelAttributeMap PSTNRingVolume = new LevelAttributeMap(15, new PSTNRingVolumeModel());
        public static readonly LevelAttributeMap PSTNDTMFVolume = new LevelAttributeMap(16, new PSTNDTMFVolumeModel());

        public UInt16 Index { get; private set; }

        public INorvivexModel Model { get; private set; }

        private LevelAttributeMap(UInt16 Index, INorvivexModel Model)
        {
            this.Index = Index;
            this.Model = Model;

            myList.Add(this);
        }

        public static INorvivexModel GetModel(ushort Index)
        {
            // Linear search in registration order; for example, Index 7 yields the PSTNInput
            // model, while 0 or 17 match nothing.
            var x = myList.Find(item => item.Index == Index);

            // An unknown index gives null instead of an exception, so callers must check the
            // result; a known index returns the same model object on every call.
            if (x != null)
                return x.Model;
            else
                return null;
        }
    }

}
