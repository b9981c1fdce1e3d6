/*
 * Code-behind of the horizon settings view; the constructor only loads its XAML.
 */
using System.Windows.Controls;

namespace Common.HorizonControl.Views
{
    public partial class HorizonSettingsView : UserControl
    {
        public HorizonSettingsView()
        {
            InitializeComponent();
        }
    }
}
