/*
 * Empty parameter type the fingerprint summary step view model is generic over.
 */
namespace CyvaTro.Lite.ViewModel.Steps;

public class FingerprintSummaryControlParams
{
}
