using System;

namespace CyvaTro.Libraries.Greenbit.Enums
{
    /// <summary>
    /// Backed by uint because RollDirectionLeft uses bit 31 (0x80000000), which does not fit in a
    /// positive int. Ok is zero, so HasFlag(Ok) is true for every value; check for Ok with equality
    /// instead. Flat-finger messages use bits 0 to 9 and roll messages start at bit 17, leaving
    /// bits 10 to 16 and bit 26 (0x04000000) unused. The members are not declared in bit order:
    /// DryFinger, WetFinger and the up/down direction bits sit between the roll-border messages and
    /// the right/left direction bits. The direction members only describe progress, so a nonzero
    /// value is not always a failure. For example, 0x40040000 is RollDirectionRight | TooFastRoll
    /// (0x40000000 + 0x00040000): one informational bit plus one problem bit. Mask out the
    /// direction bits before deciding whether anything went wrong.
    /// </summary>
    [Flags]
    public enum DiagnosticMessage : uint
    {
        /// <summary>
        /// No diagnostics
        /// </summary>
        Ok = 0x00000000,

        /// <summary>
        /// Scanning area is damaged (DS84 only)
        /// </summary>
        ScannerSurfaceNotNormal = 0x00000001,

        /// <summary>
        /// Acquisition system is not working
        /// </summary>
        ScannerFailure = 0x00000002,

        /// <summary>
        /// image composition is too slow for an efficient rolling procedure
        /// </summary>
        CompositionSlow = 0x00000004,

        /// <summary>
        /// Sliding of the flat fingerprint on the platen (minimalvalue)
        /// </summary>
        FlatFingerSliding = 0x00000008,

        /// <summary>
        /// This diagnostic indicates that the FTIR efficiency is not good.
        /// The detected fingerprint has ridges and furrows upside down.
        /// The placed finger is too much dry or too wet.
        /// To fix this condition, do the following (in alternative):
        /// - wash your hands;
        /// - cover the scanning area to block external light;
        /// - press the finger on the scanning platen with more or less force;
        /// </summary>
        ExtLightTooStrong = 0x00000010,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on left side.
        /// No fingerprint image has been acquired
        /// </summary>
        FlatFingerOutOfRegionLeft = 0x00000020,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on right side.
        /// No fingerprint image has been acquired
        /// </summary>
        FlatFingerOutOfRegionRight = 0x00000040,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on top area.
        /// No fingerprint image has been acquired
        /// </summary>
        FlatFingerOutOfRegionTop = 0x00000080,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on bottom area.
        /// No fingerprint image has been acquired
        /// </summary>
        FlatFingerDisplacedDown = 0x00000100,

        /// <summary>
        /// This diagnostic is active when a rolled acquisition on MultiScan500
        /// or MultiScan1000 is underway and the scanner accuratly determine that a fake
        /// finger it has been placed on the scanning area.
        /// It indicates to the current acquisition to automatically abort the image
        /// acquisition as soon as possible without any image saving or showing 
        /// </summary>
        FakeFingerDetectedAutoCaptureBlocked = 0x00000200,

        // Rolled direction messages
        /// <summary>
        /// This diagnostic indicates that you've improperly placed the fingerprint
        /// on the acquisition zone.
        /// No fingerprint image has been acquired.
        /// </summary>
        ImproperRoll = 0x00020000,

        /// <summary>
        /// This diagnostic indicates that you're rolling too fast the
        /// fingerprint on the platen.
        /// Some roll data is missing.
        /// </summary>
        TooFastRoll = 0x00040000,

        /// <summary>
        /// This diagnostic indicates that you're rolling the fingerprint
        /// through a too narrow path on the platen surface.
        /// No fingerprint image has been acquired
        /// </summary>
        TooNarrowRoll = 0x00080000,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on left side.
        /// No fingerprint image has been acquired
        /// </summary>
        OutsideBorderLeft = 0x00100000,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on right side.
        /// No fingerprint image has been acquired
        /// </summary>
        OutsideBorderRight = 0x00200000,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on top area.
        /// No fingerprint image has been acquired.
        /// </summary>
        OutsideBorderTop = 0x00400000,

        /// <summary>
        /// This diagnostic indicates that you've placed the fingerprint
        /// out of acquisition region, on bottom area.
        /// No fingerprint image has been acquired.
        /// </summary>
        DisplacedDown = 0x00800000,

        /// <summary>
        /// This diagnostic indicates that you're rolling the fingerprint
        /// on the right direction
        /// </summary>
        RollDirectionRight = 0x40000000,

        /// <summary>
        /// This diagnostic indicates that you're rolling the fingerprint
        /// on the left direction
        /// </summary>
        RollDirectionLeft = 0x80000000,

        /// <summary>
        /// Bad finger placement, dry finger situated on plate
        /// </summary>
        DryFinger = 0x01000000,

        /// <summary>
        /// Bad finger placement, wet finger situated on plate
        /// </summary>
        WetFinger = 0x02000000,

        /// <summary>
        /// Too short vertical fingerprint rolling, rolling is not completed
        /// </summary>
        TooShortVerticalRoll = 0x20000000,

        /// <summary>
        /// Roll direction cannot be determined, roll was done down
        /// </summary>
        RollDirectionDown = 0x08000000,

        /// <summary>
        /// Roll direction cannot be determined, roll was done up
        /// </summary>
        RollDirectionUp = 0x10000000
    }
}
