/*
 * Classifies fingerprint impressions as live-scan or not. It can also read the impression type
 * stored in an EftsFile's fingerprint records, or pick one from a finger position.
 * IsLiveScan(EftsFile) chains GetImpressionType into the enum test.
 */
using System.Linq;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Extension;

namespace CyvaTro.Efts.Classes
{
    public static class ImpressionTypes
    {
        public static bool IsLiveScan(ImpressionType type)
        {
            switch (type)
            {
                case ImpressionType.LiveScanPlain:
                case ImpressionType.LiveScanRolled:
                case ImpressionType.LiveScanPalm:
                    return true;
            }
            return false;
        }

        public static bool IsLiveScan(EftsFile eftsFile)
        {
            return IsLiveScan(GetImpressionType(eftsFile));
        }

        /// <summary>
        /// Walks enum values in declared order and uses the first position that exists. That
        /// record's IMP alone decides the result for the whole file.
        /// </summary>
        public static ImpressionType GetImpressionType(EftsFile eftsFile)
        {
            foreach (FingerPosition p in (FingerPosition[])System.Enum.GetValues(typeof(FingerPosition)))
            {
                if (!eftsFile.Fingerprints.Exists(p))
                {
                    continue;
                }
                // The record type chooses which fingerprint collection to read. A type other than
                // 4, 7 or 14 returns Unknown at once, without trying later positions.
                switch (eftsFile.Fingerprints.RecordType)
                {
                    case RecordType.FingerprintsType4:
                        return eftsFile.Fingerprints04.GetFingerprintRecord(p).IMP;
                    case RecordType.FingerprintsType7:
                        return eftsFile.Fingerprints07.GetFingerprintRecord(p).IMP;
                    case RecordType.FingerprintsType14:
                        return eftsFile.Fingerprints14.GetFingerprintRecord(p).IMP;
                    default:
                        return ImpressionType.Unknown;
                }
            }

            // Reached when no position exists in the file.
            return ImpressionType.Unknown;
        }

        /// <summary>
        /// Flat positions give a plain type and the rest a rolled type, each in its live-scan or
        /// non-live-scan form.
        /// </summary>
        public static ImpressionType DetermineImpressionType(FingerPosition position, bool isLiveScan = true)
        {
            return position.IsFlat() ? (isLiveScan ? ImpressionType.LiveScanPlain : ImpressionType.NonLiveScanPlain)
                : (isLiveScan ? ImpressionType.LiveScanRolled : ImpressionType.NonLiveScanRolled);
        }
    }
}
