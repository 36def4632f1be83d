using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Provides a base class built on top of ViewModelBase that provides the ability
    /// to track dirty state.
    /// </summary>
    public class DirtyViewModelBase : ViewModelBase
    {
        /// <summary>
        /// The base class for view models: any property change marks the model dirty.
        /// </summary>
        private bool _dirty;

        /// <summary>
        /// A boolean value that represents the dirty state.
        /// </summary>
        public bool Dirty
        {
            get
            {
                return _dirty;
            }

            private set
            {
                // The notification is raised only on a real transition, which avoids redundant
                // Dirty events.
                if (_dirty != value)
                {
                    _dirty = value;
                    OnPropertyChanged("Dirty");
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the DirtyViewModelBase class that is in a clean state
        /// with Dirty set to false.
        /// </summary>
        public DirtyViewModelBase()
        {
            _dirty = false;
        }

        /// <summary>
        /// Represents a method that is called when a property is changed on the view model. If
        /// the property changing is the Dirty or DeepDirty property, the Dirty property is not
        /// automatically set. Otherwise, the Dirty property is automatically set to true.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that is changing.
        /// </param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // Changes to Dirty and DeepDirty are excluded; otherwise raising Dirty would mark the
            // model dirty again in an endless cycle.
            if ((propertyName != "Dirty") &&
                (propertyName != "DeepDirty"))
            {
                this.Dirty = true;
            }

            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Represents a method that is called when a clean property is changed on the view model, and
        /// should not be treated as a dirty event.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that is changing.
        /// </param>
        protected void OnCleanPropertyChanged(string propertyName)
        {
            // Skips the dirty marking, for display-only properties.
            base.OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Marks the state of the object as clean. This means that Dirty is set to false.
        /// </summary>
        public void SetClean()
        {
            this.Dirty = false;
        }
    }
}
