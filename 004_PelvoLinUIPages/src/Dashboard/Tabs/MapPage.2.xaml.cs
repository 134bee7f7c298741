/*
 * Builds the map tab's content view for a MapViewModel. __InitComponentRuntime loads the page's
 * XAML into this instance and then looks up the label named Icon in the loaded tree. Most of the
 * remaining static functions reach one property of the view model, or of its InfoWindowViewModel,
 * in up to three shapes: a reader that returns the value with a success flag, a writer that
 * assigns it, and a function that returns the object holding the property. Readers and writers
 * share one rule: when the view model or the intermediate info window model is null, nothing is
 * read or written, and the reader reports false.
 */
using PelvoLin.Core.ViewModels;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    public partial class MapPage : MvxContentView<MapViewModel>
    {
        /// <summary>
        /// Holds the label named Icon from the XAML. It stays null until __InitComponentRuntime has
        /// run.
        /// </summary>
        private Xamarin.Forms.Label Icon;

        /// <summary>
        /// Loads the view's markup and then wires the named field. Both steps run against this
        /// instance, so the field points at an element of this view's own tree.
        /// </summary>
        private void __InitComponentRuntime() {
            // Must run first. Elements and their names exist only after the XAML has been loaded
            // into this object.
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml<MapPage>(this, typeof (MapPage));
            // Finds the element registered under the name Icon and casts it to Label. The lookup
            // depends on the load above, and an element with that name of another type would not
            // match the Label field.
            Icon = Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.Label>((Xamarin.Forms.Element)this, "Icon");
        }

        /// <summary>
        /// Reader pattern used throughout: the tuple's second item tells a real value apart from a
        /// missing source. For example, a non-null view model gives (ShowInfoWindow, true), even
        /// when the command itself is null.
        /// </summary>
        private static (MvvmCross.Commands.IMvxCommand, bool) bf(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.ShowInfoWindow, true);
            // The view model is null here, so the result is (null, false). Callers must check the
            // flag rather than treat a null command as a value that was read.
            return default;
        }

        /// <summary>
        /// Writer pattern used throughout: it assigns p to the property only when the view model
        /// exists, and otherwise does nothing without throwing.
        /// </summary>
        private static void bg(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            // A null view model skips the assignment, so a value pushed before a view model is
            // present is dropped, not stored.
            if(e != null)
                x.ShowInfoWindow = p;
        }

        /// <summary>
        /// Returns the view model itself as the object the ShowInfoWindow reader and writer act on.
        /// Every function of this shape in the file returns its argument unchanged.
        /// </summary>
        private static object bh(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Same reader pattern for SelectedSearchResult. A null view model gives (null, false),
        /// while a view model with no selection gives (null, true).
        /// </summary>
        private static (PelvoLin.Core.ViewModels.Map.PinItemViewModel, bool) bi(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.SelectedSearchResult, true);
            return default;
        }

        private static void bj(PelvoLin.Core.ViewModels.MapViewModel e, PelvoLin.Core.ViewModels.Map.PinItemViewModel p)
        {
            var x = e;
            if(e != null)
                x.SelectedSearchResult = p;
        }

        private static object bk(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Returns the Pins sequence as it is, without copying or enumerating it, so the caller
        /// sees whatever instance the view model holds.
        /// </summary>
        private static (System.Collections.Generic.IEnumerable<PelvoLin.Core.ViewModels.Map.PinItemViewModel>, bool) bl(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.Pins, true);
            return default;
        }

        private static void bm(PelvoLin.Core.ViewModels.MapViewModel e, System.Collections.Generic.IEnumerable<PelvoLin.Core.ViewModels.Map.PinItemViewModel> p)
        {
            var x = e;
            if(e != null)
                x.Pins = p;
        }

        private static object bn(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// For value types the flag matters most. With a null view model this returns (0, false),
        /// so a real map type of 0, which returns (0, true), stays distinguishable.
        /// </summary>
        private static (int, bool) bo(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.SelectedMapType, true);
            // default for (int, bool) is (0, false).
            return default;
        }

        /// <summary>
        /// Writes SelectedMapType as an int with no range check here, so any integer reaches the
        /// view model's setter.
        /// </summary>
        private static void bp(PelvoLin.Core.ViewModels.MapViewModel e, int p)
        {
            var x = e;
            if(e != null)
                x.SelectedMapType = p;
        }

        private static object bq(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Reader for FocusedCommand, following the same null rule as the other command readers.
        /// </summary>
        private static (MvvmCross.Commands.IMvxCommand, bool) br(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.FocusedCommand, true);
            return default;
        }

        private static void bs(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.FocusedCommand = p;
        }

        private static object bt(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Reader for Keyword. A null view model gives (null, false), and an empty keyword gives
        /// ("", true).
        /// </summary>
        private static (string, bool) bu(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.Keyword, true);
            return default;
        }

        private static void bv(PelvoLin.Core.ViewModels.MapViewModel e, string p)
        {
            var x = e;
            if(e != null)
                x.Keyword = p;
        }

        private static object bw(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static (MvvmCross.Commands.IMvxCommand, bool) bx(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.GoShowMapLayers, true);
            return default;
        }

        private static void bz(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.GoShowMapLayers = p;
        }

        private static object ca(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static (MvvmCross.Commands.IMvxCommand, bool) cb(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.GoToCurrentLocation, true);
            return default;
        }

        private static void cc(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.GoToCurrentLocation = p;
        }

        private static object cd(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// For bool properties, a null view model gives (false, false), so false with a false flag
        /// means "no source", not "not busy".
        /// </summary>
        private static (bool, bool) ce(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.ShowBusy, true);
            return default;
        }

        private static void cf(PelvoLin.Core.ViewModels.MapViewModel e, bool p)
        {
            var x = e;
            if(e != null)
                x.ShowBusy = p;
        }

        private static object cg(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Reader for ShowBanner. Its writer cj and its owner function ck follow below.
        /// </summary>
        private static (bool, bool) ci(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.ShowBanner, true);
            return default;
        }

        private static void cj(PelvoLin.Core.ViewModels.MapViewModel e, bool p)
        {
            var x = e;
            if(e != null)
                x.ShowBanner = p;
        }

        private static object ck(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static (MvvmCross.Commands.IMvxCommand, bool) cl(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.CloseBanner, true);
            return default;
        }

        private static void cm(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.CloseBanner = p;
        }

        private static object cn(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static (MvvmCross.Commands.IMvxCommand, bool) co(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.GoShowFilters, true);
            return default;
        }

        private static void cp(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.GoShowFilters = p;
        }

        private static object cq(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// HasSelectedFilters has a reader and an owner function but no writer in this file.
        /// </summary>
        private static (bool, bool) cr(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.HasSelectedFilters, true);
            return default;
        }

        private static object cs(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// SelectedFiltersNumber likewise has no writer here. A null view model yields (0, false),
        /// so it is not read as zero filters selected.
        /// </summary>
        private static (int, bool) ct(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.SelectedFiltersNumber, true);
            return default;
        }

        private static object cu(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Reader for IsInfoWindowVisible. The writer cw can set it through the view model.
        /// </summary>
        private static (bool, bool) cv(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.IsInfoWindowVisible, true);
            return default;
        }

        private static void cw(PelvoLin.Core.ViewModels.MapViewModel e, bool p)
        {
            var x = e;
            if(e != null)
                x.IsInfoWindowVisible = p;
        }

        private static object cx(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Two-step path: x starts as the view model and is then replaced by InfoWindowViewModel.
        /// The result is (Title, true) only when both links are non-null.
        /// </summary>
        private static (string, bool) cy(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            object x = e;
            if(e != null)
            {
                // The cast back from object is valid because x still holds e at this point.
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                // A present view model without an info window model also ends in (null, false). A
                // missing view model and a missing info window both give the same result.
                if(x != null)
                    return (((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Title, true);
            }
            // Reached when either link in the path is null.
            return default;
        }

        /// <summary>
        /// Writes Title on the info window model. If either the view model or its
        /// InfoWindowViewModel is null, the value is dropped.
        /// </summary>
        private static void cz(PelvoLin.Core.ViewModels.MapViewModel e, string p)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                // The Title assignment happens only after both null checks have passed.
                if(x != null)
                    ((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Title = p;
            }
        }

        private static object da(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Returns the info window model, the object that holds Title. Unlike the readers, it reads
        /// e.InfoWindowViewModel directly, so it expects a non-null view model and may return null.
        /// </summary>
        private static object db(PelvoLin.Core.ViewModels.MapViewModel e) => e.InfoWindowViewModel;

        /// <summary>
        /// PinStatus reader on the info window model. It has no writer here, and a missing path
        /// yields (default(PinStatusEnum), false).
        /// </summary>
        private static (PelvoLin.Core.Enums.PinStatusEnum, bool) dc(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    return (((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).PinStatus, true);
            }
            return default;
        }

        private static object dd(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Same shape as db: it returns the info window model as the object holding PinStatus, and
        /// it expects e to be non-null.
        /// </summary>
        private static object de(PelvoLin.Core.ViewModels.MapViewModel e) => e.InfoWindowViewModel;

        /// <summary>
        /// Reader for the info window's Image string, with the same two-step null rule as Title.
        /// </summary>
        private static (string, bool) df(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    return (((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Image, true);
            }
            return default;
        }

        private static void dg(PelvoLin.Core.ViewModels.MapViewModel e, string p)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    ((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Image = p;
            }
        }

        private static object dh(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static object di(PelvoLin.Core.ViewModels.MapViewModel e) => e.InfoWindowViewModel;

        private static (string, bool) dj(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    return (((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Description, true);
            }
            return default;
        }

        private static void dk(PelvoLin.Core.ViewModels.MapViewModel e, string p)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    ((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Description = p;
            }
        }

        private static object dl(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static object dm(PelvoLin.Core.ViewModels.MapViewModel e) => e.InfoWindowViewModel;

        /// <summary>
        /// RefreshCurrentInfoWindowDetails lives on the view model itself, not on the info window
        /// model, so it needs only one null check.
        /// </summary>
        private static (MvvmCross.Commands.IMvxCommand, bool) dn(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.RefreshCurrentInfoWindowDetails, true);
            return default;
        }

        private static void dp(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.RefreshCurrentInfoWindowDetails = p;
        }

        private static object dq(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Returns the Facilities sequence from the info window model, passing through the same two
        /// null checks before reading.
        /// </summary>
        private static (System.Collections.Generic.IEnumerable<PelvoLin.Core.ViewModels.Common.CommonNameIconItemViewModel>, bool) dr(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    return (((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Facilities, true);
            }
            return default;
        }

        private static void ds(PelvoLin.Core.ViewModels.MapViewModel e, System.Collections.Generic.IEnumerable<PelvoLin.Core.ViewModels.Common.CommonNameIconItemViewModel> p)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    ((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Facilities = p;
            }
        }

        private static object dt(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static object du(PelvoLin.Core.ViewModels.MapViewModel e) => e.InfoWindowViewModel;

        /// <summary>
        /// Reader for the info window's Location string. A null view model or info window model
        /// gives (null, false).
        /// </summary>
        private static (string, bool) dv(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    return (((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Location, true);
            }
            return default;
        }

        private static void dw(PelvoLin.Core.ViewModels.MapViewModel e, string p)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    ((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Location = p;
            }
        }

        private static object dx(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static object dy(PelvoLin.Core.ViewModels.MapViewModel e) => e.InfoWindowViewModel;

        /// <summary>
        /// Reader for the GoOpenGoogleMaps command, which sits directly on the view model.
        /// </summary>
        private static (MvvmCross.Commands.IMvxCommand, bool) dz(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.GoOpenGoogleMaps, true);
            return default;
        }

        private static void ea(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.GoOpenGoogleMaps = p;
        }

        private static object eb(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static (MvvmCross.Commands.IMvxCommand, bool) ec(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.GoOpenDetails, true);
            return default;
        }

        private static void ed(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.GoOpenDetails = p;
        }

        private static object ee(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Reader for the info window's Note. Its writer eg applies the same two-step null guard
        /// before assigning.
        /// </summary>
        private static (string, bool) ef(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    return (((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Note, true);
            }
            return default;
        }

        private static void eg(PelvoLin.Core.ViewModels.MapViewModel e, string p)
        {
            object x = e;
            if(e != null)
            {
                x = ((PelvoLin.Core.ViewModels.MapViewModel)x).InfoWindowViewModel;
                if(x != null)
                    ((PelvoLin.Core.ViewModels.Map.PinInfoWindowViewModel)x).Note = p;
            }
        }

        private static object eh(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        private static object ei(PelvoLin.Core.ViewModels.MapViewModel e) => e.InfoWindowViewModel;

        /// <summary>
        /// Reader for ShowFilters, a view-model flag separate from HasSelectedFilters above, with
        /// its own writer ek.
        /// </summary>
        private static (bool, bool) ej(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.ShowFilters, true);
            return default;
        }

        private static void ek(PelvoLin.Core.ViewModels.MapViewModel e, bool p)
        {
            var x = e;
            if(e != null)
                x.ShowFilters = p;
        }

        private static object el(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Reader for CloseWithoutSave. A null view model yields (null, false).
        /// </summary>
        private static (MvvmCross.Commands.IMvxCommand, bool) em(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.CloseWithoutSave, true);
            return default;
        }

        private static void en(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.CloseWithoutSave = p;
        }

        private static object eo(PelvoLin.Core.ViewModels.MapViewModel e) => e;

        /// <summary>
        /// Reader for ClearAll. Its writer eq assigns only when the view model exists.
        /// </summary>
        private static (MvvmCross.Commands.IMvxCommand, bool) ep(PelvoLin.Core.ViewModels.MapViewModel e)
        {
            var x = e;
            if(e != null)
                return (x.ClearAll, true);
            return default;
        }

        private static void eq(PelvoLin.Core.ViewModels.MapViewModel e, MvvmCross.Commands.IMvxCommand p)
        {
            var x = e;
            if(e != null)
                x.ClearAll = p;
        }

        /// <summary>
        /// Returns the view model as the object that the ClearAll reader and writer act on.
        /// </summary>
        private static object er(PelvoLin.Core.ViewModels.MapViewModel e) => e;
    }
}
