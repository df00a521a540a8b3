using System.Windows;

namespace WinNotif.Views
{
    /// <summary>
    /// Interaction logic for UserGuide.xaml
    /// <para>A short text on how to use the program</para>
    /// </summary>
    public partial class UserGuide : Window
    {
        public UserGuide()
        {
            InitializeComponent();
        }
    }
}
