/*
 * Builds the step list for an enrollment workflow from the services requested in a pre-enrollment
 * summary. The steps run in this order: fingerprint steps, photograph steps, disclaimer and
 * consent, then signature. The result is a Workflow whose ResultMap saves the EFTS file info.
 * NonShared means each import gets its own instance.
 */
using CyvaTro.Contracts.Enums;
using CyvaTro.Contracts.Models;
using CyvaTro.Contracts.Models.Appointment;
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.Lite.Abstract.Services;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Configurations;
using CyvaTro.Lite.Models;
using CyvaTro.UI;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace CyvaTro.Lite.Services
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class WorkflowService : IWorkflowService
    {
        [Import]
        private IAppStore AppStore { get; set; }

        public IWorkflow GetWorkflow(PreEnrollmentDataSummary data)
        {
            return FingerprintWorkflow(data);
        }

        private IWorkflow FingerprintWorkflow(PreEnrollmentDataSummary data)
        {
            List<IStepViewModel> views = new List<IStepViewModel>();

            if (data.RequestedServices.Contains(DeviceServices.Fingerprint))
            {
                views.Add(StepFactory.AnnotationStep());

                // The lifted negation yields null when AppStore or ServiceStore is missing, and
                // the fallback then adds the capture step. Capture is left out only when
                // SkipCapture is true.
                if (!AppStore?.ServiceStore?.SkipCapture ?? true)
                    views.Add(StepFactory.FingerprintCaptureStep());

                views.Add(StepFactory.FingerprintSummaryStep());
            }

            if (data.RequestedServices.Contains(DeviceServices.Photograph))
            {
                views.Add(StepFactory.PrePhotographStep());
                views.Add(StepFactory.PhotographStep());
            }

            views.Add(StepFactory.DisclaimerStep());
            views.Add(StepFactory.BiometricConsentStep());

            if (data.RequestedServices.Contains(DeviceServices.Signature))
                views.Add(StepFactory.SignatureStep());

            return new Workflow<FingerprintResult>(views)
            {
                ResultMap = () =>
                {
                    var result = new FingerprintResult();
                    // The save goes through the container's IAppStore rather than the imported
                    // property. The returned FingerprintResult is new and empty.
                    MEF.Container.GetExportedValue<IAppStore>().ServiceStore?.EftsFileInfo?.Save();
                    return result;
                }
            };
        }
    }
}
