/*
 * Code-behind for the horizon view; it only loads its XAML content.
 */
using System.Windows.Controls;

namespace Common.HorizonControl.Views
{
    public partial class HorizonView : UserControl
    {
        public HorizonView()
        {
            InitializeComponent();
        }
    }
}
