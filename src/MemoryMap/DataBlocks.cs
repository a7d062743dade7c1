/*
 * Declares the five shared data blocks: SharedBlock names each block's temp-folder file after the
 * outer class and sizes it by the nested Data struct, so renaming a class or reordering its int
 * fields changes the file that every program using it maps.
 */
namespace MemoryMap
{
    public sealed class EnviroData : SharedBlock<EnviroData.Data>
    {
        public struct Data { public int IsDark; }
    }

    public sealed class AutoPilotData : SharedBlock<AutoPilotData.Data>
    {
        public struct Data
        {
            public int FlightDirectorMode, AltitudeHold, HeadingHold, GlideSlopeHold, TOGAHoldB58;
            public int NavHold, ApproachHold, BackCourseHold, PitchMisTrim;
        }
    }

    public sealed class AcfSystemsData : SharedBlock<AcfSystemsData.Data>
    {
        public struct Data { public int Battery1PowerOn, Battery2PowerOn; }
    }

    public sealed class AudioPanelData : SharedBlock<AudioPanelData.Data>
    {
        public struct Data { public int InnerMarker, OuterMarker, MiddleMarker; }
    }

    public sealed class HSIData : SharedBlock<HSIData.Data>
    {
        public struct Data { public int SRCPilot; }
    }
}
