/*
 * Base settings view model for brush tools. IsMaskVisible raises PropertyChanged and then
 * MaskVisibilityChanged only when the value actually changes.
 */
using System;
using Common.Core.Interfaces;
using Common.Core.Models.Brush;
using Common.MVVM;

namespace Common.UI.ViewModels.BrushSettings
{
    public class BaseBrushSettingsViewModel : ObservableItem, INavigateAware
    {
        private bool _isMaskVisible;

        public event Action<bool> MaskVisibilityChanged;

        public bool IsMaskVisible
        {
            get => _isMaskVisible;
            set
            {
                if (SetProperty(ref _isMaskVisible, value))
                {
                    MaskVisibilityChanged?.Invoke(value);
                }
            }
        }

        public BaseBrushSettingsViewModel(BaseBrushModel brushModel)
        {
        }

        public virtual void OnNavigateTo(IImageDocument document)
        {
        }

        public virtual void OnNavigateFrom()
        {
            // Going through the setter means MaskVisibilityChanged(false) fires only if the mask
            // was showing.
            IsMaskVisible = false;
        }
    }
}
