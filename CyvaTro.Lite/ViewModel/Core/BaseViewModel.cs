/*
 * Base for the app's view models, with empty virtual Initialize and Dispose hooks plus ImportMEF,
 * which fills this instance's MEF imports from the shared container when one exists and otherwise
 * does nothing.
 */
using CyvaTro.Lite.Abstract.Core;
using CyvaTro.UI;
using CyvaTro.UI.ViewModel;
using System.ComponentModel.Composition;

namespace CyvaTro.Lite.ViewModel.Core
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public abstract class BaseViewModel : ViewModelBase, IBaseViewModel
    {
        public virtual void Initialize()
        {

        }

        public virtual void Dispose()
        {

        }

        public virtual void ImportMEF()
        {
            if (MEF.Container is null)
            {
                return;
            }

            MEF.Container.SatisfyImportsOnce(this);
        }
    }
}
