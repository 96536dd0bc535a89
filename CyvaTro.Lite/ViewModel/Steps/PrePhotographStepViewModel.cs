/*
 * Step view model with no members of its own; all of its behavior comes from ControlViewModel over
 * its empty params and state types.
 */
using System.ComponentModel.Composition;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.ViewModel.Core;

namespace CyvaTro.Lite.ViewModel.Steps;

[ControlType(typeof(PrePhotographStepViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class PrePhotographStepViewModel : ControlViewModel<PrePhotographControlParams, PrePhotographControlState>
{
}
