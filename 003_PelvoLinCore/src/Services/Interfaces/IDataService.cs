/*
 * The app's data operations, each answering with a DataProcessingResult<T> rather than the raw API
 * envelope. Most mirror one IApi route but take plain arguments in place of DTOs; ReportShop's
 * four values, for example, match the four fields of ReportProblemDto. Some results are shaped
 * differently: Login and Register report a bool instead of tokens, and UserEmailExist reports a
 * RegistrationStatus. GetFeatureImage returns bytes instead of HttpContent, and the parking calls
 * return ShopPinEntity, the local database's pin type.
 */
using PelvoLin.Api.Dto.AbleCard;
using PelvoLin.Api.Dto.Category;
using PelvoLin.Api.Dto.DissabilityInformation;
using PelvoLin.Api.Dto.Facilities;
using PelvoLin.Api.Dto.Map;
using PelvoLin.Api.Dto.Shop;
using PelvoLin.Api.Dto.Teldadex;
using PelvoLin.Api.Dto.User;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface IDataService
    {
        /// <summary>
        /// socialMedia and key default to empty strings, not null.
        /// </summary>
        Task<DataProcessingResult<bool>> Login(string email, string password, string socialMedia = "", string key = "");
        Task<DataProcessingResult<bool>> Register(string name, string surname, string email, string password, string confirmPassword, string socialMedia = "");
        Task<DataProcessingResult<string>> ForgotPassword(string email);
        Task<DataProcessingResult<string>> DeleteUser();
        Task<DataProcessingResult<RegistrationStatus>> UserEmailExist(string email, string socialMedia = null, string socialKey = null);
        Task<DataProcessingResult<IEnumerable<FacilityDto>>> GetFacilities();
        Task<DataProcessingResult<IEnumerable<CountryDto>>> GetCountries();
        Task<DataProcessingResult<IEnumerable<CityDto>>> GetCities();
        Task<DataProcessingResult<IEnumerable<DisabilityDto>>> GetDisabilities();
        Task<DataProcessingResult<UserDetailsDto>> GetUserDetails();
        Task<DataProcessingResult<bool>> ContactUs(string subject, string message);
        /// <summary>
        /// cityId is the only optional value. Disabilities go in here as ints, while UserDetailsDto
        /// returns them as one comma-separated string.
        /// </summary>
        Task<DataProcessingResult<string>> UpdateUserDetails(int? cityId, int countryId, DateTime dob, IEnumerable<int> disabilities);
        Task<DataProcessingResult<string>> ChangePassword(string currentPassword, string newPassword, string confirmPasswrd);
        Task<DataProcessingResult<bool>> GetAppContent();
        Task<DataProcessingResult<IEnumerable<ShopPinDto>>> GetShopPins(bool includeOffline);
        Task<DataProcessingResult<ShopShortDetails>> GetShopShortDetails(string id);
        Task<DataProcessingResult<ShopDto>> GetShopFullDetails(string id);
        Task<DataProcessingResult<string>> ReportShop(int shopId, string shopName, string title, string message);
        Task<DataProcessingResult<IEnumerable<CategoryDto>>> GetShopCategories();
        Task<DataProcessingResult<IEnumerable<PartnerCategoryDto>>> GetTeldadexCategories();
        /// <summary>
        /// Takes nullable id lists and a keyword, whereas PartnerFilterDto carries categories and
        /// city as comma-separated strings.
        /// </summary>
        Task<DataProcessingResult<IEnumerable<PartnerShortDetailsDto>>> GetTeldadexPartnersShortDetails(IEnumerable<int?> categoryIds, IEnumerable<int?> cityIds, string keyword);
        Task<DataProcessingResult<PartnerDetailsDto>> GetTeldadexPartnerDetails(int id);
        Task<DataProcessingResult<IEnumerable<ParticipatingVendorDto>>> GetAbleCardVendors();
        Task<DataProcessingResult<bool>> RequestAbleCard(string base64);
        /// <summary>
        /// The only synchronous member.
        /// </summary>
        void InitializeTokenProvider();
        /// <summary>
        /// Takes the language as an argument, where IApi has two routes, GetAllPosts and
        /// GetAllPostsEl; offset is the same post offset.
        /// </summary>
        Task<DataProcessingResult<List<CommonWpPostItem>>> GetAllPosts(string language, int offset);
        Task<DataProcessingResult<byte[]>> GetFeatureImage(string image);
        /// <summary>
        /// Takes includeOffline like GetShopPins, but returns ShopPinEntity rather than ShopPinDto.
        /// </summary>
        Task<DataProcessingResult<IEnumerable<ShopPinEntity>>> GetParkingSensors(bool includeOffline);
        Task<DataProcessingResult<ShopPinEntity>> GetCurrentParkingDetailsById(int id);
    }
}
