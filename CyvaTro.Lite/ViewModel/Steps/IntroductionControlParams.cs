/*
 * Empty parameter type the introduction step view model is generic over.
 */
namespace CyvaTro.Lite.ViewModel.Steps
{
    public class IntroductionControlParams
    {
    }
}
