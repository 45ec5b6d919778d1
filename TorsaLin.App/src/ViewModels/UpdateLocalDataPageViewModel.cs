/*
 * Adds the update page's last-update text, progress text, countdown time and a too-old data
 * service flag to the busy-state view model, each raising its change notification through
 * SetProperty.
 */
using System;

namespace TorsaLin.ViewModels
{
    internal class UpdateLocalDataPageViewModel : IsBusyViewModel
    {
        public const string LastUpdatePropertyName = "LastUpdate";
        public const string ProgressTextPropertyName = "ProgressText";
        public const string RemainingTimePropertyName = "RemainingTime";

        /// <summary>
        /// The dash is shown until a real timestamp or progress text is assigned.
        /// </summary>
        string lastUpdate = "–";
        string progressText = "–";
        /// <summary>
        /// A zero length makes the page's countdown converter return an empty string.
        /// </summary>
        TimeSpan remainingTime = new TimeSpan(0L);
        private bool _dataServiceTooOld;

        public string LastUpdate
        {
            get { return lastUpdate; }
            set { SetProperty(ref lastUpdate, value, LastUpdatePropertyName); }
        }

        public string ProgressText
        {
            get { return progressText; }
            set { SetProperty(ref progressText, value, ProgressTextPropertyName); }
        }

        public TimeSpan RemainingTime
        {
            get { return remainingTime; }
            set { SetProperty(ref remainingTime, value, RemainingTimePropertyName); }
        }

        public bool DataServiceTooOld
        {
            get => _dataServiceTooOld;
            set => SetProperty(ref _dataServiceTooOld, value, "DataServiceTooOld");
        }
    }
}
