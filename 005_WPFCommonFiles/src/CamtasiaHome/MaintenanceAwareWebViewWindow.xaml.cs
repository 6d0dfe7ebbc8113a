/*
 * Provides a WPF window whose constructor builds the layout declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using CommonManagedRes;
using InteropDependencies.ExternalWebAccess;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using Prism.Ioc;
using WPFCommonFiles.Analytics;
using Application = System.Windows.Application;

namespace WPFCommonFiles.CamtasiaHome
{
    public partial class MaintenanceAwareWebViewWindow : Window
    {
        public MaintenanceAwareWebViewWindow()
        {
            // Must run first, so elements declared in XAML exist before any code touches them.
            InitializeComponent();
        }
    }
}
