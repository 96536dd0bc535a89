/*
 * Describes a card form: its name, sort order and size, whether it is shown for scanning or
 * printing, and which transaction types or capture profiles it applies to.
 */
using CyvaTro.Efts.Enums;


namespace CyvaTro.Printing.Abstract;
public interface ICardLayout
{
    string                 CardName                { get; }
    int                    Order                   { get; }
    /// <summary>
    /// Width in inches: CardScanLayout multiplies it by dots per inch to get pixels.
    /// </summary>
    float                  CardWidth               { get; }
    float                  CardHeight              { get; }
    bool                   ScanVisible             { get; }
    bool                   PrintVisible            { get; set; }
    bool                   IsTransactionTypeSpecific { get; }
    List<string>           TypeOfTransactions        { get; }
    CaptureProfile[]?      CaptureProfiles         { get; }
}
