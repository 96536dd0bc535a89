/*
 * Builds the StepViewModel for each kiosk workflow step from optional caller overrides. Every
 * factory method follows one pattern: it fills a new StepParameters field by field, using the
 * caller's Name, Title, Description and ControlParameters where they are non-null and a
 * step-specific default otherwise, then passes the result to the StepViewModel constructor. The
 * default ControlParameters ties the step to its view model type, loads that type's help content
 * through FileHelpers.ReadControlHelpFile and supplies a new, empty params object of the matching
 * type. The caller's object itself is never handed to StepViewModel; only its four values are
 * copied into the new one.
 */
namespace CyvaTro.Lite.Configurations
{
	public static class StepFactory
	{
		/// <summary>
		/// With no argument this gives Name "Introduction", a null Title, the overview description
		/// and introduction control parameters with AutoNext false. A supplied ControlParameters is
		/// taken whole, so the help file is read only when the default is built.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel IntroductionStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Introduction",
				Title = stepParams?.Title,
				Description = stepParams?.Description ?? "Get an overview of how to use the kiosk",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.IntroductionControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.IntroductionStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.IntroductionStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.IntroductionControlParams()
					}
			});
		}

		/// <summary>
		/// This is one of only two steps with a default Title. For example, AnnotationStep(new
		/// StepParameters { Name = "Fingers" }) keeps "Fingers" as the Name but still gets
		/// "Fingerprint Annotations", the default description and AnnotationsStepViewModel control
		/// parameters, because each field falls back on its own.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel AnnotationStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Annotation",
				Title = stepParams?.Title ?? "Fingerprint Annotations",
				Description = stepParams?.Description ?? "Select any fingers which are unable to be printed",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.AnnotationsControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.AnnotationsStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.AnnotationsStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.AnnotationsControlParams()
					}
			});
		}

		/// <summary>
		/// This is the only step whose default control parameters set AutoNext to true; every other
		/// method here defaults it to false. A caller that supplies its own ControlParameters
		/// replaces the whole object, AutoNext included, so the true default is lost unless the
		/// supplied object sets it.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel FingerprintCaptureStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Fingerprint Capture",
				Title = stepParams?.Title,
				Description = stepParams?.Description ?? "Capture fingerprint",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.FingerprintCaptureControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? true,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.FingerprintCaptureStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.FingerprintCaptureStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.FingerprintCaptureControlParams()
					}
			});
		}

		/// <summary>
		/// Title has no fallback here, so it stays null unless the caller gives one. The control
		/// parameters target FingerprintSummaryStepViewModel with a fresh
		/// FingerprintSummaryControlParams.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel FingerprintSummaryStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Fingerprint Summary",
				Title = stepParams?.Title,
				Description = stepParams?.Description ?? "Review the fingerprints taken",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.FingerprintSummaryControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.FingerprintSummaryStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.FingerprintSummaryStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.FingerprintSummaryControlParams()
					}
			});
		}

		/// <summary>
		/// This step shares its default Description with PhotographStep but differs in Name
		/// ("PrePhotograph"). Unlike PhotographStep it defaults Title to "Photograph", which is
		/// PhotographStep's default Name. The two differ by Name and by the view model type in
		/// their control parameters.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel PrePhotographStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "PrePhotograph",
				Title = stepParams?.Title ?? "Photograph",
				Description = stepParams?.Description ?? "Take a photo of yourself",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.PrePhotographControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.PrePhotographStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.PrePhotographStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.PrePhotographControlParams()
					}
			});
		}

		/// <summary>
		/// Defaults to Name "Photograph" and a null Title. The control parameters point at
		/// PhotographStepViewModel with a fresh PhotographControlParams.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel PhotographStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Photograph",
				Title = stepParams?.Title,
				Description = stepParams?.Description ?? "Take a photo of yourself",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.PhotographControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.PhotographStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.PhotographStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.PhotographControlParams()
					}
			});
		}

		/// <summary>
		/// The default Name is "Biometric Data Collection", not the method's own name, and Title
		/// stays null unless supplied. The control parameters target BiometricConsentStepViewModel.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel BiometricConsentStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Biometric Data Collection",
				Title = stepParams?.Title,
				Description = stepParams?.Description ?? "Consent For Collection of Biometric Data",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.BiometricConsentControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.BiometricConsentStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.BiometricConsentStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.BiometricConsentControlParams()
					}
			});
		}

		/// <summary>
		/// Defaults to Name "Disclaimer" and a null Title. Every call that builds default control
		/// parameters calls ReadControlHelpFile again for DisclaimerStepViewModel.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel DisclaimerStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Disclaimer",
				Title = stepParams?.Title,
				Description = stepParams?.Description ?? "Legal disclaimer about our service",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.DisclaimerControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.DisclaimerStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.DisclaimerStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.DisclaimerControlParams()
					}
			});
		}

		/// <summary>
		/// With defaults this yields Name "Signature", a null Title and SignatureStepViewModel
		/// control parameters with AutoNext false.
		/// </summary>
		public static CyvaTro.Lite.ViewModel.Core.StepViewModel SignatureStep(CyvaTro.Lite.ViewModel.Core.StepParameters stepParams = null)
		{
			return new CyvaTro.Lite.ViewModel.Core.StepViewModel(new CyvaTro.Lite.ViewModel.Core.StepParameters
			{
				Name = stepParams?.Name ?? "Signature",
				Title = stepParams?.Title,
				Description = stepParams?.Description ?? "Enter your signature",
				ControlParameters = stepParams?.ControlParameters
					?? new CyvaTro.Lite.ViewModel.Core.ControlParameters<CyvaTro.Lite.ViewModel.Steps.SignatureControlParams>
					{
						AutoNext = stepParams?.ControlParameters?.AutoNext ?? false,
						Type = typeof(CyvaTro.Lite.ViewModel.Steps.SignatureStepViewModel),
						HelpContent = CyvaTro.Lite.Helpers.FileHelpers.ReadControlHelpFile(typeof(CyvaTro.Lite.ViewModel.Steps.SignatureStepViewModel)),
						Params = new CyvaTro.Lite.ViewModel.Steps.SignatureControlParams()
					}
			});
		}
	}
}
