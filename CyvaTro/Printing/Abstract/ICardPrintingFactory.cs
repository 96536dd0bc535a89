/*
 * Produces an ICardPrintService on demand for callers that print cards.
 */
namespace CyvaTro.Printing.Abstract;
public interface ICardPrintingFactory
{
    ICardPrintService Create();
}
