using System.Windows;

namespace ElleTec {
    /// <summary>
    /// Starts the program: ElleTec.exe &lt;address&gt;.
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Creates the window, navigates it to the first argument and shows it.
        /// </summary>
        private void OnStartup(object sender, StartupEventArgs e) {
            var window = new MainWindow();
            window.NavigateTo(e.Args[0]);
            window.Show();
        }
    }
}
