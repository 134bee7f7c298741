/*
 * Declares every HTTP route as a Refit method. The attribute gives the verb and path, [Body]
 * arguments are serialized as the request body, and other arguments fill route placeholders or
 * become query parameters. Main API calls return CommonResponseModel<T> envelopes and app content
 * returns its own envelope, while the WordPress and parking calls return bare DTOs or raw content.
 * Refit builds the client from these declarations, so a route change needs only its attribute.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PelvoLin.Api.Dto;
using PelvoLin.Api.Dto.AbleCard;
using PelvoLin.Api.Dto.AppContent;
using PelvoLin.Api.Dto.Auth;
using PelvoLin.Api.Dto.Category;
using PelvoLin.Api.Dto.DissabilityInformation;
using PelvoLin.Api.Dto.Facilities;
using PelvoLin.Api.Dto.Filter;
using PelvoLin.Api.Dto.Map;
using PelvoLin.Api.Dto.NicosiaMunicipality;
using PelvoLin.Api.Dto.Shared;
using PelvoLin.Api.Dto.Shop;
using PelvoLin.Api.Dto.Teldadex;
using PelvoLin.Api.Dto.User;
using Refit;

namespace PelvoLin.Api
{
    /// <summary>
    /// One interface for the three services: the main API, the WordPress site (posts and their
    /// images) and the Nicosia parking sensors. Each client calls only its own routes.
    /// Calls marked with the Authorization header carry the signed-in user's token.
    /// </summary>
    public interface IApi
    {
        [Post("/auth/login")]
        Task<CommonResponseModel<DataTokenDto>> Login([Body] UserLoginDto login);

        [Delete("/user")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<string>> DeleteUser();

        /// <summary>
        /// email has no [Body] and matches no route placeholder, so Refit sends it as a query
        /// parameter (?email=...) on a POST with no body.
        /// </summary>
        [Post("/auth/forgot-password")]
        Task<CommonResponseModel<string>> ForgotPassword(string email);

        [Post("/auth/register")]
        Task<CommonResponseModel<DataTokenDto>> Register([Body] RegisterUserDto data);

        /// <summary>
        /// Sends no bearer header; the refresh token travels in the body instead.
        /// </summary>
        [Post("/auth/refresh")]
        Task<CommonResponseModel<DataTokenDto>> RequestTokenRefresh([Body] RefreshTokenDto data);

        /// <summary>
        /// The answer is a bare string, while IDataService.UserEmailExist reports a
        /// RegistrationStatus.
        /// </summary>
        [Post("/auth/email-exists")]
        Task<CommonResponseModel<string>> UserEmailExist([Body] UserEmailExistDto data);

        [Get("/facilities")]
        Task<CommonResponseModel<IEnumerable<FacilityDto>>> Facilities();

        [Get("/countries")]
        Task<CommonResponseModel<IEnumerable<CountryDto>>> Countries();

        [Get("/cities")]
        Task<CommonResponseModel<IEnumerable<CityDto>>> Cities();

        [Get("/disabilities")]
        Task<CommonResponseModel<IEnumerable<DisabilityDto>>> Disabilities();

        [Get("/user")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<UserDetailsDto>> GetUserDetails();

        [Post("/user/contact-us")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<string>> ContactUs([Body] ContactUsDto data);

        [Put("/user")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<string>> UpdateUserDetails([Body] UpdateUserDetailsDto data);

        [Post("/user/change-password")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<string>> ChangePassword([Body] ChangePasswordDto data);

        /// <summary>
        /// Unlike the other main API calls, this one is wrapped in AppConentResponseModel, which
        /// also carries the shop pin updated last.
        /// </summary>
        [Get("/app-content")]
        Task<AppConentResponseModel<AppContentDto>> GetAppContent();

        /// <summary>
        /// These filtered reads use POST with a FilterDto body, and GetPins below takes the same
        /// body type.
        /// </summary>
        [Post("/shops")]
        Task<CommonResponseModel<ShopDto>> GetShops([Body] FilterDto data);

        [Get("/shops/categories")]
        Task<CommonResponseModel<IEnumerable<CategoryDto>>> GetShopCategories();

        [Post("/shops/report")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<string>> ReportShop([Body] ReportProblemDto data);

        [Post("/shops/pins")]
        Task<CommonResponseModel<IEnumerable<ShopPinDto>>> GetPins([Body] FilterDto data);

        /// <summary>
        /// Short and full details share the GetShopDetailsDto body. The full details come back as
        /// ShopDto, the same type that GetShops returns.
        /// </summary>
        [Post("/shops/short-details")]
        Task<CommonResponseModel<ShopShortDetails>> GetShopShortDetails([Body] GetShopDetailsDto data);

        [Post("/shops/details")]
        Task<CommonResponseModel<ShopDto>> GetShopFullDetails([Body] GetShopDetailsDto data);

        [Get("/teldadex/categories")]
        Task<CommonResponseModel<IEnumerable<PartnerCategoryDto>>> GetTeldadexCategories();

        [Post("/teldadex/partners")]
        Task<CommonResponseModel<IEnumerable<PartnerShortDetailsDto>>> GetTeldadexPartnersShortDetails([Body] PartnerFilterDto filter);

        /// <summary>
        /// {id} is filled from the int argument: 42 gives /teldadex/partners/42.
        /// </summary>
        [Get("/teldadex/partners/{id}")]
        Task<CommonResponseModel<PartnerDetailsDto>> GetTeldadexPartnerDetails(int id);

        [Get("/ablecard/vendors")]
        Task<CommonResponseModel<IEnumerable<ParticipatingVendorDto>>> GetAbleCardVendors();

        [Post("/ablecard/request")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<string>> RequestAbleCard([Body] RequestAbleCardDto data);

        [Get("/ablecard")]
        [Headers("Authorization: Bearer")]
        Task<CommonResponseModel<AbleCardDto>> GetUserAbleCard();

        /// <summary>
        /// The ** prefix leaves slashes in FileName unescaped, so "a/b/c.png" requests
        /// /wp-content/uploads/a/b/c.png. The raw HttpContent is returned without any JSON parsing.
        /// </summary>
        [Get("/wp-content/uploads/{**FileName}")]
        Task<HttpContent> GetFeatureImage(string FileName);

        /// <summary>
        /// Offset is appended as the offset query parameter next to the fixed
        /// _embed=1&amp;per_page=10. Pages of ten therefore start at offsets 0, 10, 20 and so on.
        /// </summary>
        [Get("/wp-json/wp/v2/posts?_embed=1&per_page=10")]
        Task<IEnumerable<WpPostDto>> GetAllPosts([AliasAs("offset")] int Offset);

        /// <summary>
        /// Same call as GetAllPosts, under the /el path prefix.
        /// </summary>
        [Get("/el/wp-json/wp/v2/posts?_embed=1&per_page=10")]
        Task<IEnumerable<WpPostDto>> GetAllPostsEl([AliasAs("offset")] int Offset);

        /// <summary>
        /// The language is fixed in each route, so there is one method per language. These calls
        /// return ParkingSensorsDto without any envelope.
        /// </summary>
        [Get("/parkings/amea?lang=en")]
        Task<ParkingSensorsDto> GetAllAMEAParkingSensors();

        [Get("/parkings/amea?lang=el")]
        Task<ParkingSensorsDto> GetAllAMEAParkingSensorsEl();

        /// <summary>
        /// One parking by id, returned as the same ParkingSensorsDto type as the full lists.
        /// </summary>
        [Get("/parkings/{parkingId}")]
        Task<ParkingSensorsDto> GetCurrentParkingDetailsById(int parkingId);
    }
}
