/*
 * Settings view model for the horizon brush. It passes the HorizonModel to the base brush-settings
 * view model and adds nothing of its own.
 */
using Common.Filters.Interfaces;
using Common.HorizonControl.Models;
using Common.Infrastructure.Logics;
using Common.UI.ViewModels.BrushSettings;
using Prism.Commands;

namespace Common.HorizonControl.ViewModels
{
    public class HorizonSettingsViewModel : BaseBrushSettingsViewModel
    {
        public HorizonSettingsViewModel(HorizonModel gradientModel) : base(gradientModel)
        {
        }
    }
}
