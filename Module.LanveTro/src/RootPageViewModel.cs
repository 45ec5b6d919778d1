/*
 * Adds a single numeric Progress value on top of the inherited IsBusyViewModel base.
 */
using System;
using TorsaLin.ViewModels;

namespace Module.LanveTro.Views
{
    class RootPageViewModel : IsBusyViewModel
    {
        private double progress;

        public double Progress
        {
            get
            {
                return progress;
            }
            set
            {
                // Writes go through the base class's SetProperty instead of assigning the field
                // directly.
                SetProperty(ref progress, value);
            }
        }
    }
}
