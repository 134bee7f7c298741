using System;
using System.Reflection;
namespace PelvoLin.UI {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using PelvoLin.UI.Resources;
    
    
    [XamlFilePathAttribute("App.xaml")]
    public class App : Application {
        
        public App() {
            InitializeComponent();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                if (Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                        AssemblyName = typeof(App).GetTypeInfo().Assembly.GetName(),
                        ResourcePath = "App.xaml",
                        Instance = this,
                    }))
                {
                    __InitComponentRuntime();
                    return;
                }
            }

            if (Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null &&
                Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null)
            {
                __InitComponentRuntime();
                return;
            }
            {
global::PelvoLin.UI.Resources.Styles __resource5 = new global::PelvoLin.UI.Resources.Styles();
Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__resource5, new System.Uri("App.xaml;assembly=PelvoLin.UI", System.UriKind.RelativeOrAbsolute), 13, 18);
global::PelvoLin.UI.Resources.FontIcons __resource6 = new global::PelvoLin.UI.Resources.FontIcons();
Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__resource6, new System.Uri("App.xaml;assembly=PelvoLin.UI", System.UriKind.RelativeOrAbsolute), 14, 18);
Xamarin.Forms.ResourceDictionary __resource3 = new Xamarin.Forms.ResourceDictionary();
Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__resource3, new System.Uri("App.xaml;assembly=PelvoLin.UI", System.UriKind.RelativeOrAbsolute), 11, 10);
global::PelvoLin.UI.App __resource7 = this;
Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__resource7, new System.Uri("App.xaml;assembly=PelvoLin.UI", System.UriKind.RelativeOrAbsolute), 2, 2);
Xamarin.Forms.Internals.INameScope __namescope1 = Xamarin.Forms.Internals.NameScope.GetNameScope(__resource7) as Xamarin.Forms.Internals.INameScope ?? new Xamarin.Forms.Internals.NameScope();
Xamarin.Forms.Internals.NameScope.SetNameScope (__resource7, __namescope1);
__resource7.Resources = __resource3;
__resource3.MergedDictionaries.Add(__resource5);
__resource3.MergedDictionaries.Add(__resource6);
__resource7.Resources = __resource3;
}
        }
        
        private void __InitComponentRuntime() {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(App));
        }
    }
}
