using System;
using System.Reflection;
namespace PelvoLin.UI.Resources {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlFilePathAttribute("Resources\\FontIcons.xaml")]
    public class FontIcons : ResourceDictionary {
        
        public FontIcons() {
            InitializeComponent();
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                if (Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery {
                        AssemblyName = typeof(FontIcons).GetTypeInfo().Assembly.GetName(),
                        ResourcePath = "Resources/FontIcons.xaml",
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
            
            string __val0 = "";
__val0 = "\uF070";
string ClosedEye = __val0;
string __val1 = "";
__val1 = "\uF06E";
string OpenedEye = __val1;
string __val2 = "";
__val2 = "\uF002";
string Search = __val2;
string __val3 = "";
__val3 = "\uF0F3";
string Bell = __val3;
string __val4 = "";
__val4 = "\uF2BD";
string UserProfile = __val4;
string __val5 = "";
__val5 = "\uF054";
string RightArrow = __val5;
string __val6 = "";
__val6 = "\uF060";
string LeftArrow = __val6;
string __val7 = "";
__val7 = "\uF0F2";
string Suitcase = __val7;
string __val8 = "";
__val8 = "\uF2C1";
string UserBage = __val8;
string __val9 = "";
__val9 = "\uF005";
string Star = __val9;
string __val10 = "";
__val10 = "\uF111";
string Circle = __val10;
string __val11 = "";
__val11 = "\uF067";
string Plus = __val11;
string __val12 = "";
__val12 = "\uF111";
string Dot = __val12;
string __val13 = "";
__val13 = "\uF3CD";
string MobilePhone = __val13;
string __val14 = "";
__val14 = "\uF3C5";
string LocationPin = __val14;
string __val15 = "";
__val15 = "\uF2F9";
string Refresh = __val15;
string __val16 = "";
__val16 = "\uF1FA";
string Mail = __val16;
string __val17 = "";
__val17 = "\uF0C0";
string Partner = __val17;
string __val18 = "";
__val18 = "\uF500";
string ContactPerson = __val18;
string __val19 = "";
__val19 = "\uF879";
string Phone = __val19;
string __val20 = "";
__val20 = "\uF0E0";
string Letter = __val20;
string __val21 = "";
__val21 = "\uF35D";
string OpenExternal = __val21;
string __val22 = "";
__val22 = "\uF15C";
string File = __val22;
string __val23 = "";
__val23 = "\uF153";
string Euro = __val23;
string __val24 = "";
__val24 = "\uF555";
string Wallet = __val24;
string __val25 = "";
__val25 = "\uF27A";
string Comments = __val25;
string __val26 = "";
__val26 = "\uF543";
string Receipt = __val26;
string __val27 = "";
__val27 = "\uF023";
string Lock = __val27;
string __val28 = "";
__val28 = "\uF2F5";
string Logout = __val28;
string __val29 = "";
__val29 = "\uF00D";
string Close = __val29;
string __val30 = "";
__val30 = "\uF078";
string ArrowDown = __val30;
string __val31 = "";
__val31 = "\uF133";
string Calendar = __val31;
string __val32 = "";
__val32 = "\uE253";
string Filter = __val32;
string __val33 = "";
__val33 = "\uF00C";
string check = __val33;
string __val34 = "";
__val34 = "\uF05A";
string Info = __val34;
string __val35 = "";
__val35 = "\uF095";
string Telephone = __val35;
global::PelvoLin.UI.Resources.FontIcons __resource325 = this;
Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__resource325, new System.Uri("Resources\\FontIcons.xaml;assembly=PelvoLin.UI", System.UriKind.RelativeOrAbsolute), 2, 2);
Xamarin.Forms.Internals.NameScope __namescope2 = new Xamarin.Forms.Internals.NameScope();
__resource325.Add("ClosedEye", ClosedEye);
__resource325.Add("OpenedEye", OpenedEye);
__resource325.Add("Search", Search);
__resource325.Add("Bell", Bell);
__resource325.Add("UserProfile", UserProfile);
__resource325.Add("RightArrow", RightArrow);
__resource325.Add("LeftArrow", LeftArrow);
__resource325.Add("Suitcase", Suitcase);
__resource325.Add("UserBage", UserBage);
__resource325.Add("Star", Star);
__resource325.Add("Circle", Circle);
__resource325.Add("Plus", Plus);
__resource325.Add("Dot", Dot);
__resource325.Add("MobilePhone", MobilePhone);
__resource325.Add("LocationPin", LocationPin);
__resource325.Add("Refresh", Refresh);
__resource325.Add("Mail", Mail);
__resource325.Add("Partner", Partner);
__resource325.Add("ContactPerson", ContactPerson);
__resource325.Add("Phone", Phone);
__resource325.Add("Letter", Letter);
__resource325.Add("OpenExternal", OpenExternal);
__resource325.Add("File", File);
__resource325.Add("Euro", Euro);
__resource325.Add("Wallet", Wallet);
__resource325.Add("Comments", Comments);
__resource325.Add("Receipt", Receipt);
__resource325.Add("Lock", Lock);
__resource325.Add("Logout", Logout);
__resource325.Add("Close", Close);
__resource325.Add("ArrowDown", ArrowDown);
__resource325.Add("Calendar", Calendar);
__resource325.Add("Filter", Filter);
__resource325.Add("check", check);
__resource325.Add("Info", Info);
__resource325.Add("Telephone", Telephone);
        }
        
        private void __InitComponentRuntime() {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(FontIcons));
        }
    }
}
