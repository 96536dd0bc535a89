/*
 * Carries what is needed to set up a control: its type, help text, auto-advance flag and, in the
 * generic form, typed parameters.
 */
using CyvaTro.Lite.Abstract.Core;
using System;

namespace CyvaTro.Lite.ViewModel.Core
{
    public class ControlParameters : IControlParameters
    {
        public Type Type { get; set; }
        public string HelpContent { get; set; }
        public bool AutoNext { get; set; }
    }

    public class ControlParameters<P> : ControlParameters, IControlParameters<P>
    {
        public P Params { get; set; }
    }
}
