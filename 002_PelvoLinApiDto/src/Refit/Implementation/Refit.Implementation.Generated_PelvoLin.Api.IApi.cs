#pragma warning disable
namespace Refit.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;

    using global::System.Threading.Tasks;
    using global::PelvoLin.Api;
    using global::PelvoLin.Api.Dto.Shared;
    using global::PelvoLin.Api.Dto.Auth;
    using global::PelvoLin.Api.Dto.User;
    using global::PelvoLin.Api.Dto.Facilities;
    using global::PelvoLin.Api.Dto.DissabilityInformation;
    using global::PelvoLin.Api.Dto.AppContent;
    using global::PelvoLin.Api.Dto.Shop;
    using global::PelvoLin.Api.Dto.Filter;
    using global::PelvoLin.Api.Dto.Category;
    using global::PelvoLin.Api.Dto.Map;
    using global::PelvoLin.Api.Dto.Teldadex;
    using global::PelvoLin.Api.Dto.AbleCard;

    /// <inheritdoc />
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::PelvoLin.ApiRefitInternalGenerated.Preserve]
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal static class GeneratedPelvoLin_Api
    {
        /// <inheritdoc />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::PelvoLin.ApiRefitInternalGenerated.Preserve]
        [global::System.Reflection.Obfuscation(Exclude = true)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private class PelvoLinApiIApi
            : IApi
        {
            /// <summary>
            /// Passed as the first argument to every request function; whatever base address,
            /// default headers and handlers this client carries shape every request, since no
            /// method here adds anything of its own.
            /// </summary>
            public HttpClient Client { get; }
            /// <summary>
            /// Resolves an interface method, identified by its name plus its exact parameter types,
            /// into a callable that performs the HTTP exchange; it is readonly, so every call for
            /// the object's lifetime uses the same builder.
            /// </summary>
            readonly IRequestBuilder requestBuilder;

            /// <summary>
            /// Stores both dependencies without checking them; a null client or builder is not
            /// caught here and only shows up once a method first uses it.
            /// </summary>
            public PelvoLinApiIApi(HttpClient client, IRequestBuilder requestBuilder)
            {
                // The client is kept as handed in and never replaced, so its configuration is
                // shared by all calls on this object.
                Client = client;
                this.requestBuilder = requestBuilder;
            }

            /// <summary>
            /// Example: Login(dto) builds arguments {dto} and types {UserLoginDto}; the builder
            /// uses the pair ("Login", [UserLoginDto]) to find the interface's Login and its route,
            /// and the function it returns is run with (Client, {dto}).
            /// </summary>
            public Task<CommonResponseModel<DataTokenDto>> Login(UserLoginDto login)
            {
                // Each value's position in this array must match the parameter's position in the
                // Type array and on the interface method, because the builder binds arguments to
                // parameters by index.
                var arguments = new object[] { login };
                // The builder's function returns an untyped object, so this cast is what gives the
                // caller its Task<CommonResponseModel<DataTokenDto>>; if the cast and the
                // interface's declared return type ever disagreed, the call would throw
                // InvalidCastException instead of sending a request.
                return (Task<CommonResponseModel<DataTokenDto>>)requestBuilder.BuildRestResultFuncForMethod("Login", new Type[] { typeof(global::PelvoLin.Api.Dto.User.UserLoginDto) })(Client, arguments);
            }

            /// <summary>
            /// No arguments are sent, so the request can only be shaped by the interface's route
            /// metadata and by the client itself.
            /// </summary>
            public Task<CommonResponseModel<string>> DeleteUser()
            {
                var arguments = new object[] { };
                // The empty Type array selects the DeleteUser overload that takes no parameters;
                // an overload with parameters would not match this lookup.
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("DeleteUser", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The email string goes into the arguments array unchanged; any encoding into the
            /// route, query or body is decided by the builder from the interface's attributes.
            /// </summary>
            public Task<CommonResponseModel<string>> ForgotPassword(string email)
            {
                var arguments = new object[] { email };
                // typeof(System.String) must match the interface parameter exactly; changing the
                // parameter's type on the interface without changing this entry makes the lookup
                // miss.
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ForgotPassword", new Type[] { typeof(global::System.String) })(Client, arguments);
            }

            /// <summary>
            /// Returns the same DataTokenDto envelope as Login, so callers can treat the result of
            /// a successful registration the same way they treat a login result.
            /// </summary>
            public Task<CommonResponseModel<DataTokenDto>> Register(RegisterUserDto data)
            {
                var arguments = new object[] { data };
                // The type is written fully qualified because DTOs come from many imported
                // namespaces; the full name keeps the lookup pinned to the Auth RegisterUserDto
                // even if another namespace declares a type with the same short name.
                return (Task<CommonResponseModel<DataTokenDto>>)requestBuilder.BuildRestResultFuncForMethod("Register", new Type[] { typeof(global::PelvoLin.Api.Dto.Auth.RegisterUserDto) })(Client, arguments);
            }

            /// <summary>
            /// Takes a RefreshTokenDto and yields a new DataTokenDto; the request goes through the
            /// same shared client as every other call, so any headers set on it are sent here too.
            /// </summary>
            public Task<CommonResponseModel<DataTokenDto>> RequestTokenRefresh(RefreshTokenDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<DataTokenDto>>)requestBuilder.BuildRestResultFuncForMethod("RequestTokenRefresh", new Type[] { typeof(global::PelvoLin.Api.Dto.Auth.RefreshTokenDto) })(Client, arguments);
            }

            /// <summary>
            /// The answer comes back as a string inside the common envelope; interpreting it is
            /// left to the caller.
            /// </summary>
            public Task<CommonResponseModel<string>> UserEmailExist(UserEmailExistDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("UserEmailExist", new Type[] { typeof(global::PelvoLin.Api.Dto.Auth.UserEmailExistDto) })(Client, arguments);
            }

            /// <summary>
            /// The payload is a sequence inside the envelope; the concrete collection behind the
            /// IEnumerable is chosen by the deserializer, not here.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<FacilityDto>>> Facilities()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<FacilityDto>>>)requestBuilder.BuildRestResultFuncForMethod("Facilities", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Same zero-argument shape as Facilities; only the name string and the element type in
            /// the cast differ.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<CountryDto>>> Countries()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<CountryDto>>>)requestBuilder.BuildRestResultFuncForMethod("Countries", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The name "Cities" is the only lookup key, since the parameter list is empty like
            /// that of several sibling methods.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<CityDto>>> Cities()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<CityDto>>>)requestBuilder.BuildRestResultFuncForMethod("Cities", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// With no parameters, nothing distinguishes this lookup from Countries or Cities
            /// except the name string, so that string must match the interface method exactly.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<DisabilityDto>>> Disabilities()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<DisabilityDto>>>)requestBuilder.BuildRestResultFuncForMethod("Disabilities", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Takes no user identifier; which user's details come back depends only on what the
            /// request carries from the client and the interface metadata.
            /// </summary>
            public Task<CommonResponseModel<UserDetailsDto>> GetUserDetails()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<UserDetailsDto>>)requestBuilder.BuildRestResultFuncForMethod("GetUserDetails", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The ContactUsDto is passed as the single argument; the builder decides from the
            /// interface whether it is serialized into the body.
            /// </summary>
            public Task<CommonResponseModel<string>> ContactUs(ContactUsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ContactUs", new Type[] { typeof(global::PelvoLin.Api.Dto.User.ContactUsDto) })(Client, arguments);
            }

            /// <summary>
            /// Returns only a string in the envelope, not the updated details; a caller that needs
            /// fresh data must call GetUserDetails afterwards.
            /// </summary>
            public Task<CommonResponseModel<string>> UpdateUserDetails(UpdateUserDetailsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("UpdateUserDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.User.UpdateUserDetailsDto) })(Client, arguments);
            }

            /// <summary>
            /// Same single-DTO, string-result shape as UpdateUserDetails; the lookup key
            /// ("ChangePassword", [ChangePasswordDto]) keeps the two apart.
            /// </summary>
            public Task<CommonResponseModel<string>> ChangePassword(ChangePasswordDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ChangePassword", new Type[] { typeof(global::PelvoLin.Api.Dto.User.ChangePasswordDto) })(Client, arguments);
            }

            /// <summary>
            /// This call uses the AppConentResponseModel envelope rather than CommonResponseModel,
            /// spelled as it stands; the cast must name that envelope or it throws.
            /// </summary>
            public Task<AppConentResponseModel<AppContentDto>> GetAppContent()
            {
                var arguments = new object[] { };
                // Empty arguments and types, like the other parameterless lookups; the envelope in
                // the cast is the only structural difference.
                return (Task<AppConentResponseModel<AppContentDto>>)requestBuilder.BuildRestResultFuncForMethod("GetAppContent", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Takes a FilterDto but yields a single ShopDto inside the envelope, not a list, so
            /// the cast must keep the non-sequence type.
            /// </summary>
            public Task<CommonResponseModel<ShopDto>> GetShops(FilterDto data)
            {
                var arguments = new object[] { data };
                // GetPins uses the same FilterDto parameter type, so the name string is the only
                // thing separating the two lookups; a copied line with the wrong name would send
                // the other request.
                return (Task<CommonResponseModel<ShopDto>>)requestBuilder.BuildRestResultFuncForMethod("GetShops", new Type[] { typeof(global::PelvoLin.Api.Dto.Filter.FilterDto) })(Client, arguments);
            }

            /// <summary>
            /// The categories come back as a sequence of CategoryDto; no filter argument is passed.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<CategoryDto>>> GetShopCategories()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<CategoryDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetShopCategories", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The ReportProblemDto comes from the Shop DTO namespace, and the typeof entry names
            /// it fully so the lookup matches that type.
            /// </summary>
            public Task<CommonResponseModel<string>> ReportShop(ReportProblemDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ReportShop", new Type[] { typeof(global::PelvoLin.Api.Dto.Shop.ReportProblemDto) })(Client, arguments);
            }

            /// <summary>
            /// Same FilterDto input as GetShops, but the result is a sequence of ShopPinDto; the
            /// cast must match this element type.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<ShopPinDto>>> GetPins(FilterDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<IEnumerable<ShopPinDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetPins", new Type[] { typeof(global::PelvoLin.Api.Dto.Filter.FilterDto) })(Client, arguments);
            }

            /// <summary>
            /// Takes a GetShopDetailsDto from the Map namespace and yields ShopShortDetails;
            /// GetShopFullDetails takes the same parameter type, so again the name string is the
            /// only differing key.
            /// </summary>
            public Task<CommonResponseModel<ShopShortDetails>> GetShopShortDetails(GetShopDetailsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<ShopShortDetails>>)requestBuilder.BuildRestResultFuncForMethod("GetShopShortDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.Map.GetShopDetailsDto) })(Client, arguments);
            }

            /// <summary>
            /// Example: GetShopFullDetails(d) and GetShopShortDetails(d) both build arguments {d}
            /// and types {GetShopDetailsDto}; only "GetShopFullDetails" versus
            /// "GetShopShortDetails" picks the endpoint, and only the cast decides ShopDto versus
            /// ShopShortDetails.
            /// </summary>
            public Task<CommonResponseModel<ShopDto>> GetShopFullDetails(GetShopDetailsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<ShopDto>>)requestBuilder.BuildRestResultFuncForMethod("GetShopFullDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.Map.GetShopDetailsDto) })(Client, arguments);
            }

            /// <summary>
            /// Zero-argument lookup returning PartnerCategoryDto items inside the common envelope.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<PartnerCategoryDto>>> GetTeldadexCategories()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<PartnerCategoryDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetTeldadexCategories", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The parameter is named filter rather than data, but only its position and type
            /// matter to the builder, not the local name here.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<PartnerShortDetailsDto>>> GetTeldadexPartnersShortDetails(PartnerFilterDto filter)
            {
                var arguments = new object[] { filter };
                return (Task<CommonResponseModel<IEnumerable<PartnerShortDetailsDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetTeldadexPartnersShortDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.Filter.PartnerFilterDto) })(Client, arguments);
            }

            /// <summary>
            /// Example: GetTeldadexPartnerDetails(42) boxes 42 into the object array, and
            /// typeof(System.Int32) matches the interface's int parameter, so the builder sees
            /// ("GetTeldadexPartnerDetails", [Int32]) with arguments {42}.
            /// </summary>
            public Task<CommonResponseModel<PartnerDetailsDto>> GetTeldadexPartnerDetails(int id)
            {
                var arguments = new object[] { id };
                return (Task<CommonResponseModel<PartnerDetailsDto>>)requestBuilder.BuildRestResultFuncForMethod("GetTeldadexPartnerDetails", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }

            /// <summary>
            /// Returns the vendor list as ParticipatingVendorDto items; no argument narrows it.
            /// </summary>
            public Task<CommonResponseModel<IEnumerable<ParticipatingVendorDto>>> GetAbleCardVendors()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<ParticipatingVendorDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetAbleCardVendors", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Sends a RequestAbleCardDto and gets back only a string in the envelope; the card
            /// itself is read with GetUserAbleCard.
            /// </summary>
            public Task<CommonResponseModel<string>> RequestAbleCard(RequestAbleCardDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("RequestAbleCard", new Type[] { typeof(global::PelvoLin.Api.Dto.AbleCard.RequestAbleCardDto) })(Client, arguments);
            }

            /// <summary>
            /// Takes no arguments and yields a single AbleCardDto, not a sequence, inside the
            /// envelope.
            /// </summary>
            public Task<CommonResponseModel<AbleCardDto>> GetUserAbleCard()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<AbleCardDto>>)requestBuilder.BuildRestResultFuncForMethod("GetUserAbleCard", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Returns raw HttpContent instead of a deserialized model, so reading the bytes and
            /// disposing the content are left to the caller.
            /// </summary>
            public Task<global::System.Net.Http.HttpContent> GetFeatureImage(string FileName)
            {
                var arguments = new object[] { FileName };
                // The file name is the only argument; whether it is placed into the route or the
                // query is decided by the interface's attributes, which the builder reads.
                return (Task<global::System.Net.Http.HttpContent>)requestBuilder.BuildRestResultFuncForMethod("GetFeatureImage", new Type[] { typeof(global::System.String) })(Client, arguments);
            }

            /// <summary>
            /// Returns a bare sequence of WpPostDto with no CommonResponseModel envelope, so
            /// callers get no status wrapper here. Example: GetAllPosts(20) sends arguments {20}
            /// with types {Int32}.
            /// </summary>
            public Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>> GetAllPosts(int Offset)
            {
                var arguments = new object[] { Offset };
                return (Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>>)requestBuilder.BuildRestResultFuncForMethod("GetAllPosts", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }

            /// <summary>
            /// Same parameter and result shape as GetAllPosts; the distinct name is what sends it
            /// to a different interface method.
            /// </summary>
            public Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>> GetAllPostsEl(int Offset)
            {
                var arguments = new object[] { Offset };
                return (Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>>)requestBuilder.BuildRestResultFuncForMethod("GetAllPostsEl", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }

            /// <summary>
            /// Yields a ParkingSensorsDto directly, without the common envelope, from a
            /// zero-argument lookup.
            /// </summary>
            public Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto> GetAllAMEAParkingSensors()
            {
                var arguments = new object[] { };
                return (Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto>)requestBuilder.BuildRestResultFuncForMethod("GetAllAMEAParkingSensors", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Identical shape to GetAllAMEAParkingSensors; only the name string selects the other
            /// interface method.
            /// </summary>
            public Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto> GetAllAMEAParkingSensorsEl()
            {
                var arguments = new object[] { };
                return (Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto>)requestBuilder.BuildRestResultFuncForMethod("GetAllAMEAParkingSensorsEl", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The int parkingId is boxed into the arguments array and matched by
            /// typeof(System.Int32); the result is one ParkingSensorsDto, the same type the
            /// list-style calls above return.
            /// </summary>
            public Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto> GetCurrentParkingDetailsById(int parkingId)
            {
                var arguments = new object[] { parkingId };
                return (Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto>)requestBuilder.BuildRestResultFuncForMethod("GetCurrentParkingDetailsById", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }

            /// <summary>
            /// Explicit IApi implementation: calls through an IApi reference run this body rather
            /// than the public Login above, so any change to one body has to be mirrored in the
            /// other to keep both call paths sending the same request.
            /// </summary>
            Task<CommonResponseModel<DataTokenDto>> global::PelvoLin.Api.IApi.Login(UserLoginDto login)
            {
                var arguments = new object[] { login };
                // Uses the same ("Login", [UserLoginDto]) key as the public method, so both
                // resolve to the same interface method and route.
                return (Task<CommonResponseModel<DataTokenDto>>)requestBuilder.BuildRestResultFuncForMethod("Login", new Type[] { typeof(global::PelvoLin.Api.Dto.User.UserLoginDto) })(Client, arguments);
            }

            /// <summary>
            /// Interface-typed DeleteUser calls land here; both arrays are empty, exactly as in the
            /// public version.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.DeleteUser()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("DeleteUser", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The email is placed in the array as is, matching the public ForgotPassword.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.ForgotPassword(string email)
            {
                var arguments = new object[] { email };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ForgotPassword", new Type[] { typeof(global::System.String) })(Client, arguments);
            }

            /// <summary>
            /// The lookup key and the cast must stay identical to the public Register for the two
            /// entry points to behave the same.
            /// </summary>
            Task<CommonResponseModel<DataTokenDto>> global::PelvoLin.Api.IApi.Register(RegisterUserDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<DataTokenDto>>)requestBuilder.BuildRestResultFuncForMethod("Register", new Type[] { typeof(global::PelvoLin.Api.Dto.Auth.RegisterUserDto) })(Client, arguments);
            }

            /// <summary>
            /// Interface-typed token refresh calls run this body.
            /// </summary>
            Task<CommonResponseModel<DataTokenDto>> global::PelvoLin.Api.IApi.RequestTokenRefresh(RefreshTokenDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<DataTokenDto>>)requestBuilder.BuildRestResultFuncForMethod("RequestTokenRefresh", new Type[] { typeof(global::PelvoLin.Api.Dto.Auth.RefreshTokenDto) })(Client, arguments);
            }

            /// <summary>
            /// Same string-in-envelope result as the public UserEmailExist.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.UserEmailExist(UserEmailExistDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("UserEmailExist", new Type[] { typeof(global::PelvoLin.Api.Dto.Auth.UserEmailExistDto) })(Client, arguments);
            }

            /// <summary>
            /// Interface-typed Facilities calls run this zero-argument lookup.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<FacilityDto>>> global::PelvoLin.Api.IApi.Facilities()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<FacilityDto>>>)requestBuilder.BuildRestResultFuncForMethod("Facilities", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Mirrors the public Countries: empty arrays, sequence result.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<CountryDto>>> global::PelvoLin.Api.IApi.Countries()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<CountryDto>>>)requestBuilder.BuildRestResultFuncForMethod("Countries", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Mirrors the public Cities; the name string alone selects the method.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<CityDto>>> global::PelvoLin.Api.IApi.Cities()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<CityDto>>>)requestBuilder.BuildRestResultFuncForMethod("Cities", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Mirrors the public Disabilities; the cast fixes the element type to DisabilityDto.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<DisabilityDto>>> global::PelvoLin.Api.IApi.Disabilities()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<DisabilityDto>>>)requestBuilder.BuildRestResultFuncForMethod("Disabilities", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Interface-typed GetUserDetails calls run here with no arguments.
            /// </summary>
            Task<CommonResponseModel<UserDetailsDto>> global::PelvoLin.Api.IApi.GetUserDetails()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<UserDetailsDto>>)requestBuilder.BuildRestResultFuncForMethod("GetUserDetails", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The ContactUsDto is the single positional argument, as in the public version.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.ContactUs(ContactUsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ContactUs", new Type[] { typeof(global::PelvoLin.Api.Dto.User.ContactUsDto) })(Client, arguments);
            }

            /// <summary>
            /// Same key ("UpdateUserDetails", [UpdateUserDetailsDto]) as the public method.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.UpdateUserDetails(UpdateUserDetailsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("UpdateUserDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.User.UpdateUserDetailsDto) })(Client, arguments);
            }

            /// <summary>
            /// Same key ("ChangePassword", [ChangePasswordDto]) as the public method.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.ChangePassword(ChangePasswordDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ChangePassword", new Type[] { typeof(global::PelvoLin.Api.Dto.User.ChangePasswordDto) })(Client, arguments);
            }

            /// <summary>
            /// The cast must name AppConentResponseModel here too; using CommonResponseModel would
            /// throw at call time.
            /// </summary>
            Task<AppConentResponseModel<AppContentDto>> global::PelvoLin.Api.IApi.GetAppContent()
            {
                var arguments = new object[] { };
                return (Task<AppConentResponseModel<AppContentDto>>)requestBuilder.BuildRestResultFuncForMethod("GetAppContent", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Single ShopDto result for a FilterDto input, matching the public GetShops.
            /// </summary>
            Task<CommonResponseModel<ShopDto>> global::PelvoLin.Api.IApi.GetShops(FilterDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<ShopDto>>)requestBuilder.BuildRestResultFuncForMethod("GetShops", new Type[] { typeof(global::PelvoLin.Api.Dto.Filter.FilterDto) })(Client, arguments);
            }

            /// <summary>
            /// Zero-argument lookup for shop categories, as in the public version.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<CategoryDto>>> global::PelvoLin.Api.IApi.GetShopCategories()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<CategoryDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetShopCategories", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Interface-typed ReportShop calls send the ReportProblemDto through this body.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.ReportShop(ReportProblemDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("ReportShop", new Type[] { typeof(global::PelvoLin.Api.Dto.Shop.ReportProblemDto) })(Client, arguments);
            }

            /// <summary>
            /// Shares the FilterDto parameter type with GetShops, so this name string must stay
            /// "GetPins" for the lookup to pick the right method.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<ShopPinDto>>> global::PelvoLin.Api.IApi.GetPins(FilterDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<IEnumerable<ShopPinDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetPins", new Type[] { typeof(global::PelvoLin.Api.Dto.Filter.FilterDto) })(Client, arguments);
            }

            /// <summary>
            /// Shares GetShopDetailsDto with GetShopFullDetails; the name string and the
            /// ShopShortDetails cast are what set it apart.
            /// </summary>
            Task<CommonResponseModel<ShopShortDetails>> global::PelvoLin.Api.IApi.GetShopShortDetails(GetShopDetailsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<ShopShortDetails>>)requestBuilder.BuildRestResultFuncForMethod("GetShopShortDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.Map.GetShopDetailsDto) })(Client, arguments);
            }

            /// <summary>
            /// The full-details counterpart; its cast to ShopDto must match the interface's return
            /// type.
            /// </summary>
            Task<CommonResponseModel<ShopDto>> global::PelvoLin.Api.IApi.GetShopFullDetails(GetShopDetailsDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<ShopDto>>)requestBuilder.BuildRestResultFuncForMethod("GetShopFullDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.Map.GetShopDetailsDto) })(Client, arguments);
            }

            /// <summary>
            /// Zero-argument lookup for partner categories, mirroring the public method.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<PartnerCategoryDto>>> global::PelvoLin.Api.IApi.GetTeldadexCategories()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<PartnerCategoryDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetTeldadexCategories", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// The PartnerFilterDto is passed in position zero, matching the single Type entry.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<PartnerShortDetailsDto>>> global::PelvoLin.Api.IApi.GetTeldadexPartnersShortDetails(PartnerFilterDto filter)
            {
                var arguments = new object[] { filter };
                return (Task<CommonResponseModel<IEnumerable<PartnerShortDetailsDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetTeldadexPartnersShortDetails", new Type[] { typeof(global::PelvoLin.Api.Dto.Filter.PartnerFilterDto) })(Client, arguments);
            }

            /// <summary>
            /// The int id is boxed into the object array; the Int32 type entry keeps the overload
            /// match exact.
            /// </summary>
            Task<CommonResponseModel<PartnerDetailsDto>> global::PelvoLin.Api.IApi.GetTeldadexPartnerDetails(int id)
            {
                var arguments = new object[] { id };
                return (Task<CommonResponseModel<PartnerDetailsDto>>)requestBuilder.BuildRestResultFuncForMethod("GetTeldadexPartnerDetails", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }

            /// <summary>
            /// Mirrors the public GetAbleCardVendors with empty arrays.
            /// </summary>
            Task<CommonResponseModel<IEnumerable<ParticipatingVendorDto>>> global::PelvoLin.Api.IApi.GetAbleCardVendors()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<IEnumerable<ParticipatingVendorDto>>>)requestBuilder.BuildRestResultFuncForMethod("GetAbleCardVendors", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Same single-DTO, string-result lookup as the public RequestAbleCard.
            /// </summary>
            Task<CommonResponseModel<string>> global::PelvoLin.Api.IApi.RequestAbleCard(RequestAbleCardDto data)
            {
                var arguments = new object[] { data };
                return (Task<CommonResponseModel<string>>)requestBuilder.BuildRestResultFuncForMethod("RequestAbleCard", new Type[] { typeof(global::PelvoLin.Api.Dto.AbleCard.RequestAbleCardDto) })(Client, arguments);
            }

            /// <summary>
            /// Interface-typed GetUserAbleCard calls resolve to the same no-argument method.
            /// </summary>
            Task<CommonResponseModel<AbleCardDto>> global::PelvoLin.Api.IApi.GetUserAbleCard()
            {
                var arguments = new object[] { };
                return (Task<CommonResponseModel<AbleCardDto>>)requestBuilder.BuildRestResultFuncForMethod("GetUserAbleCard", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Returns raw HttpContent here as well; the caller owns reading and disposing it.
            /// </summary>
            Task<global::System.Net.Http.HttpContent> global::PelvoLin.Api.IApi.GetFeatureImage(string FileName)
            {
                var arguments = new object[] { FileName };
                return (Task<global::System.Net.Http.HttpContent>)requestBuilder.BuildRestResultFuncForMethod("GetFeatureImage", new Type[] { typeof(global::System.String) })(Client, arguments);
            }

            /// <summary>
            /// Bare sequence result with no envelope; the Offset is boxed as in the public version.
            /// </summary>
            Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>> global::PelvoLin.Api.IApi.GetAllPosts(int Offset)
            {
                var arguments = new object[] { Offset };
                return (Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>>)requestBuilder.BuildRestResultFuncForMethod("GetAllPosts", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }

            /// <summary>
            /// Same Int32 key shape as GetAllPosts; only the name string differs.
            /// </summary>
            Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>> global::PelvoLin.Api.IApi.GetAllPostsEl(int Offset)
            {
                var arguments = new object[] { Offset };
                return (Task<IEnumerable<global::PelvoLin.Api.Dto.WpPostDto>>)requestBuilder.BuildRestResultFuncForMethod("GetAllPostsEl", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }

            /// <summary>
            /// Returns ParkingSensorsDto directly, matching the public method's unwrapped result.
            /// </summary>
            Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto> global::PelvoLin.Api.IApi.GetAllAMEAParkingSensors()
            {
                var arguments = new object[] { };
                return (Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto>)requestBuilder.BuildRestResultFuncForMethod("GetAllAMEAParkingSensors", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Mirrors GetAllAMEAParkingSensorsEl; the name string selects the interface method.
            /// </summary>
            Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto> global::PelvoLin.Api.IApi.GetAllAMEAParkingSensorsEl()
            {
                var arguments = new object[] { };
                return (Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto>)requestBuilder.BuildRestResultFuncForMethod("GetAllAMEAParkingSensorsEl", new Type[] { })(Client, arguments);
            }

            /// <summary>
            /// Interface-typed parking lookups by id run here; parkingId is boxed and matched
            /// against Int32 exactly as in the public version.
            /// </summary>
            Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto> global::PelvoLin.Api.IApi.GetCurrentParkingDetailsById(int parkingId)
            {
                var arguments = new object[] { parkingId };
                return (Task<global::PelvoLin.Api.Dto.NicosiaMunicipality.ParkingSensorsDto>)requestBuilder.BuildRestResultFuncForMethod("GetCurrentParkingDetailsById", new Type[] { typeof(global::System.Int32) })(Client, arguments);
            }
        }
    }
}
#pragma warning restore
