/*
 * Step view model for an introduction screen. It adds only a bindable Source URI, whose changes go
 * through SetProperty, and Initialize defers entirely to the base class.
 */
using System.ComponentModel.Composition;
using CommunityToolkit.Mvvm.Input;
using CyvaTro.Lite.Abstract.Stores;
using CyvaTro.Lite.Concrete.Attributes;
using CyvaTro.Lite.Concrete.Events;
using CyvaTro.Lite.Helpers;
using CyvaTro.Lite.ViewModel.Core;
using System;
using System.Windows.Controls;
using CommunityToolkit.Mvvm.ComponentModel;
using Markdig;
using CyvaTro.Efts.Standard;

namespace CyvaTro.Lite.ViewModel.Steps;

[ControlType(typeof(IntroductionStepViewModel))]
[PartCreationPolicy(CreationPolicy.NonShared)]
public class IntroductionStepViewModel : ControlViewModel<IntroductionControlParams, IntroductionControlState>
{
    /// <summary>
    /// Backing field for Source, which stays null until something assigns it.
    /// </summary>
    private Uri _source;

    public override void Initialize()
    {
        base.Initialize();
    }

    public Uri Source
    {
        get
        {
            return _source;
        }
        set
        {
            this.SetProperty(ref _source, value);
        }
    }
}
