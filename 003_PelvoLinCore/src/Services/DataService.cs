/*
 * Wraps each backend call made through the network service into a DataProcessingResult that
 * carries a success flag, an optional payload and the server's error message. Login, Register,
 * GetUserDetails and the token refresh also update the stored identity, which later calls such as
 * ContactUs and the token provider read back. GetAppContent writes fetched texts to persistence,
 * and GetShopPins and GetParkingSensors rebuild local database pin tables from server data.
 * InitializeTokenProvider must run first so the network service can get the access token and pass
 * unauthorized responses back here. The class's only mutable state is one task source, shared
 * across those unauthorized responses so that they wait on a single refresh.
 */
using PelvoLin.Api;
using PelvoLin.Api.Dto.Auth;
using PelvoLin.Api.Dto.DissabilityInformation;
using PelvoLin.Api.Dto.Facilities;
using PelvoLin.Api.Dto.Map;
using PelvoLin.Api.Dto.NicosiaMunicipality;
using PelvoLin.Api.Dto.User;
using PelvoLin.Core.Assets;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Data.Models.LocalDbModels;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Helpers;
using PelvoLin.Core.Persistence;
using PelvoLin.Core.Services.Interfaces;
using Newtonsoft.Json;
using NeoSmart.AsyncLock;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services
{
    /// <summary>
    /// Most methods follow one shape: call _network.ProcessApi with a lambda over the API client,
    /// count a non-null Data as success, and copy ErrorMessage through unchanged. The methods that
    /// differ from this are noted where they differ.
    /// </summary>
    public class DataService : IDataService
    {
        private readonly INetworkService _network;
        private readonly IMappingService _mapping;
        private readonly ICultureService _culture;
        private readonly IPersistenceService _persistence;
        private readonly ILocalDbService _localDb;
        private readonly IIdentityService _identity;
        private readonly IPreferencesService _preferences;

        /// <summary>
        /// Holds the pending outcome of an unauthorized-response resolution that is already
        /// running. It is null when none is running, so concurrent callers can await the same
        /// result instead of each starting their own token refresh.
        /// </summary>
        private TaskCompletionSource<bool> _unAuthorizedRequestResolvingTaskSource;
        /// <summary>
        /// Guards creation of the task source, so exactly one caller becomes the one that performs
        /// the refresh.
        /// </summary>
        private readonly AsyncLock _unAuthorizedRequestResolvingLock = new AsyncLock();


        public DataService(INetworkService network, IMappingService mapping, ICultureService culture, IPersistenceService persistence, IIdentityService identity, IPreferencesService preferences, ILocalDbService localDb)
        {
            _network = network;
            _mapping = mapping;
            _culture = culture;
            _persistence = persistence;
            _identity = identity;
            _localDb = localDb;
            _preferences = preferences;
        }

        /// <summary>
        /// Sends the e-mail and password, or a social login key. Any non-blank socialMedia value
        /// marks the stored identity as social.
        /// </summary>
        public async Task<DataProcessingResult<bool>> Login(string email, string password, string socialMedia = "", string key = "")
        {
            var result = await _network.ProcessApi(x => x.Login(new UserLoginDto { Email = email, Password = password, SocialMedia = socialMedia, SocialKey = key }));
            bool succeeded = false;
            // The identity is replaced only when the API returned token data. On failure the
            // current identity stays as it was.
            if (result?.Data is not null)
            {
                var identityModel = new Identity
                {
                    IsSocialMedia = !string.IsNullOrWhiteSpace(socialMedia),
                    Token = result?.Data.AccessToken,
                    RefreshToken = result?.Data.RefreshToken,
                    SelectedLanguage = _culture.GetCurrentCulture()
                };

                _identity.SetIdentity(identityModel);
                // Success also needs an empty error message. A response that carries both data and
                // an error therefore counts as failed, even though the identity was already stored
                // above.
                succeeded = result?.Data is not null && string.IsNullOrWhiteSpace(result?.ErrorMessage);
            }
            // Result is never set here, so callers must read Succeeded instead.
            return new DataProcessingResult<bool>
            {
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Follows the same flow as Login, but calls the register endpoint. confirmPassword is
        /// passed to the server as given, and the two passwords are not compared locally.
        /// </summary>
        public async Task<DataProcessingResult<bool>> Register(string name, string surname, string email, string password, string confirmPassword, string socialMedia = "")
        {
            var result = await _network.ProcessApi(x =>
            {
                return x.Register(new Api.Dto.Auth.RegisterUserDto(name, surname, email, password, confirmPassword, socialMedia));
            });

            bool succeeded = false;
            if (result?.Data is not null)
            {
                var identityModel = new Identity
                {
                    IsSocialMedia = !string.IsNullOrWhiteSpace(socialMedia) && socialMedia != "normal",
                    Token = result?.Data.AccessToken,
                    RefreshToken = result?.Data.RefreshToken,
                    SelectedLanguage = _culture.GetCurrentCulture()
                };

                // As in Login: the social flag (an e-mail sign-up is sent as "normal") and the language.
                _identity.SetIdentity(identityModel);
                succeeded = result?.Data is not null && string.IsNullOrWhiteSpace(result?.ErrorMessage);
            }
            return new DataProcessingResult<bool>
            {
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Success is judged only by the absence of an error message. Data is ignored and Result is
        /// left unset.
        /// </summary>
        public async Task<DataProcessingResult<string>> ForgotPassword(string email)
        {
            var result = await _network.ProcessApi(x => x.ForgotPassword(email));
            bool succeeded = string.IsNullOrWhiteSpace(result.ErrorMessage);
            return new DataProcessingResult<string>
            {
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Uses the same success rule as ForgotPassword. The stored identity is not changed by this
        /// method.
        /// </summary>
        public async Task<DataProcessingResult<string>> DeleteUser()
        {
            var result = await _network.ProcessApi(x => x.DeleteUser());
            bool succeeded = string.IsNullOrWhiteSpace(result.ErrorMessage);
            return new DataProcessingResult<string>
            {
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Maps the server's status string to RegistrationStatus. For example, "REGISTERED" becomes
        /// RegisteredAsSocialMedia and "EXISTS" becomes ExistingSimpleRegistration.
        /// </summary>
        public async Task<DataProcessingResult<RegistrationStatus>> UserEmailExist(string email, string socialMedia = null, string socialKey = null)
        {
            var result = await _network.ProcessApi(x => x.UserEmailExist(new Api.Dto.Auth.UserEmailExistDto { Email = email, SocialKey = socialKey, SocialMedia = socialMedia }));
            bool succeeded = false;
            // The value stays NotRegistered both on failure and for any string other than the
            // three handled ones, so check Succeeded to tell these cases apart.
            RegistrationStatus emailExists = RegistrationStatus.NotRegistered;

            if (result?.Data is not null)
            {
                // Any non-null Data counts as success, even a status string that the switch does
                // not recognise.
                succeeded = true;
                switch (result.Data)
                {
                    case "NONE":
                        emailExists = RegistrationStatus.NotRegistered;
                        break;

                    case "REGISTERED":
                        emailExists = RegistrationStatus.RegisteredAsSocialMedia;
                        break;

                    case "EXISTS":
                        emailExists = RegistrationStatus.ExistingSimpleRegistration;
                        break;
                }
            }

            return new DataProcessingResult<RegistrationStatus>
            {
                Result = emailExists,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Lookup calls like this one return the list unchanged. Succeeded is true whenever Data is
        /// not null, so an empty list still succeeds.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<FacilityDto>>> GetFacilities()
        {
            var result = await _network.ProcessApi(x => x.Facilities());
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<FacilityDto>>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern as GetFacilities.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<CountryDto>>> GetCountries()
        {
            var result = await _network.ProcessApi(x => x.Countries());
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<CountryDto>>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern as GetFacilities.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<CityDto>>> GetCities()
        {
            var result = await _network.ProcessApi(x => x.Cities());
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<CityDto>>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern as GetFacilities.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<DisabilityDto>>> GetDisabilities()
        {
            var result = await _network.ProcessApi(x => x.Disabilities());
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<DisabilityDto>>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Besides returning the details, copies name, surname and e-mail into the stored identity.
        /// ContactUs later reads those fields from there.
        /// </summary>
        public async Task<DataProcessingResult<UserDetailsDto>> GetUserDetails()
        {
            var result = await _network.ProcessApi(x => x.GetUserDetails());
            bool succeeded = result?.Data is not null;
            if (succeeded)
            {
                // Changes the current Identity object in place and hands it back to SetIdentity,
                // so token, refresh token and language are kept.
                var identityModel = _identity.Identity;
                identityModel.Name = result.Data.Name;
                identityModel.Surname = result.Data.Surname;
                identityModel.Email = result.Data.Email;
                // Disability information counts as complete only when both Disabilities and
                // Country come back non-null. For example, disabilities present with no country
                // leaves the flag false.
                identityModel.HasCompletedDisabilityInformation = result.Data.Disabilities is not null && result.Data.Country is not null;
                _identity.SetIdentity(identityModel);
            }
            return new DataProcessingResult<UserDetailsDto>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Sender fields come from the stored identity, not from parameters. Login creates an
        /// identity without a name or e-mail, so these fields are empty until GetUserDetails has
        /// filled them.
        /// </summary>
        public async Task<DataProcessingResult<bool>> ContactUs(string subject, string message)
        {
            var dto = new ContactUsDto
            {
                Subject = subject,
                Message = message,
                Name = _identity.Identity.Name,
                Surname = _identity.Identity.Surname,
                Email = _identity.Identity.Email
            };
            var result = await _network.ProcessApi(x => x.ContactUs(dto));
            bool succeeded = result?.Data is not null;
            // Result mirrors Succeeded, and the response payload itself is discarded.
            return new DataProcessingResult<bool>
            {
                Result = succeeded,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Disability ids travel as one comma-separated string: ids 3, 5 and 8 become "3,5,8", and
        /// an empty sequence becomes an empty string. HasCompletedDisabilityInformation is not
        /// recomputed here; a later GetUserDetails call does that.
        /// </summary>
        public async Task<DataProcessingResult<string>> UpdateUserDetails(int? cityId, int countryId, DateTime dob, IEnumerable<int> disabilities)
        {
            var result = await _network.ProcessApi(x => x.UpdateUserDetails(new UpdateUserDetailsDto
            {
                CityId = cityId,
                CountryId = countryId,
                DateOfBirth = dob,
                Disabilities = string.Join(",", disabilities.Select(c => c.ToString()))
            }));

            var succeeded = result?.Data is not null;
            return new DataProcessingResult<string>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Follows the pass-through pattern. The confirmation is sent to the server, which decides
        /// whether the two new passwords match.
        /// </summary>
        public async Task<DataProcessingResult<string>> ChangePassword(string currentPassword, string newPassword, string confirmPasswrd)
        {
            var result = await _network.ProcessApi(x => x.ChangePassword(new ChangePasswordDto
            {
                CurrentPassword = currentPassword,
                NewPassword = newPassword,
                ConfirmPassword = confirmPasswrd
            }));

            var succeeded = result?.Data is not null;
            return new DataProcessingResult<string>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Fetches the about-us, terms and data-processing texts in both the El and En variants and
        /// saves them as one AppContent under PersistenceKeys.AppContent. The bool result only
        /// tells whether that save happened.
        /// </summary>
        public async Task<DataProcessingResult<bool>> GetAppContent()
        {
            var result = await _network.ProcessApi(x => x.GetAppContent());

            bool hasAppContent = result?.Data is not null;
            if (hasAppContent)
            {
                // ShopPinsLastUpdated is read from result.ShopLastUpdated, which sits beside Data
                // rather than inside it. It stores the server's pin update time together with the
                // texts.
                var appContent = new AppContent()
                {
                    AboutUsEl = result?.Data.AboutUsEl,
                    AboutUsEn = result?.Data.AboutUsEn,
                    TermsAndconditionsEl = result?.Data.TermsAndConditionsEl,
                    TermsAndconditionsEn = result?.Data.TermsAndConditionsEn,
                    ShopPinsLastUpdated = result.ShopLastUpdated.UpdatedAt,
                    DataProcessingEl = result?.Data.DataProcessingEl,
                    DataProcessingEn = result?.Data.DataProcessingEn
                };
                _persistence.SerializeAndSetValue(PersistenceKeys.AppContent, appContent);
            }
            return new DataProcessingResult<bool>
            {
                Result = hasAppContent,
                Succeeded = hasAppContent,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Downloads all pins using an empty filter and rebuilds the two local pin tables from
        /// them. Pins without BuyWayShop go to ShopPinEntity; pins with it go to
        /// BuywayShopPinEntity. includeOffline is not read.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<ShopPinDto>>> GetShopPins(bool includeOffline)
        {
            var result = await _network.ProcessApi(x => x.GetPins(new Api.Dto.Filter.FilterDto
            {
            }));

            bool succeded = result?.Data is not null;
            if (succeded)
            {
                // Both tables are cleared before inserting, so the local copy matches the server
                // list exactly. This only runs on success, so a failed request keeps the previous
                // pins.
                await _localDb.DeleteAllAsync<ShopPinEntity>();
                await _localDb.DeleteAllAsync<BuywayShopPinEntity>();
                // Id is derived from the tag by ShopEntityHelper.GetIdFromTag, while ShopId keeps
                // the full tag. Facilities is flattened to a comma-separated string, or to an
                // empty string when it is null or empty; for example [1, 4] becomes "1,4".
                await _localDb.InsertAllAsync(result.Data.Where(x => !x.BuyWayShop).Select(x => new ShopPinEntity()
                {
                    Id = ShopEntityHelper.GetIdFromTag(x.Id),
                    ShopId = x.Id,
                    AddressEl = x.AddressEl,
                    AddressEn = x.AddressEn,
                    CategoryId = x.CategoryId,
                    ShopTitleEl = x.ShopTitleEl,
                    ShopTitleEn = x.ShopTitleEn,
                    Facilities = x.Facilities?.Count() > 0 ? string.Join(",", x.Facilities?.Select(c => c.ToString())) : string.Empty,
                    Latitude = x.Latitude,
                    Longitude = x.Longitude,
                    PinImage = x.PinImage,
                    CategoryImage = x.CategoryImage,
                    UpdateAt = x.UpdatedAt,
                    IsBuyway = x.BuyWayShop
                }));
                // Uses the same field mapping as the block above, but writes into the separate
                // table for BuyWayShop pins.
                await _localDb.InsertAllAsync(result.Data.Where(x => x.BuyWayShop).Select(x => new BuywayShopPinEntity()
                {
                    Id = ShopEntityHelper.GetIdFromTag(x.Id),
                        ShopId = x.Id,
                        AddressEl = x.AddressEl,
                        AddressEn = x.AddressEn,
                        CategoryId = x.CategoryId,
                        ShopTitleEl = x.ShopTitleEl,
                        ShopTitleEn = x.ShopTitleEn,
                        Facilities = x.Facilities?.Count() > 0 ? string.Join(",", x.Facilities?.Select(c => c.ToString())) : string.Empty,
                        Latitude = x.Latitude,
                        Longitude = x.Longitude,
                        PinImage = x.PinImage,
                        CategoryImage = x.CategoryImage,
                        UpdateAt = x.UpdatedAt,
                        IsBuyway = x.BuyWayShop
                }));
            }
            // The local last-updated preference is stamped with the device's local time on every
            // call, whether or not the request succeeded.
            _preferences.SetLocalShopPinsLastUpdated(DateTime.Now);
            return new DataProcessingResult<IEnumerable<ShopPinDto>>
            {
                Result = result.Data,
                Succeeded = succeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// The tag carries both the pin type and the id. The id part goes into the request, and
        /// BuyWayShop is "BuyWay" only for BuyWay pins and null for every other type.
        /// </summary>
        public async Task<DataProcessingResult<ShopShortDetails>> GetShopShortDetails(string id)
        {
            var pinType = ShopEntityHelper.GetTypeFromTag(id);

            var result = await _network.ProcessApi(x => x.GetShopShortDetails(
                new Api.Dto.Map.GetShopDetailsDto
                {
                    Id = ShopEntityHelper.GetIdFromTag(id),
                    BuyWayShop = pinType == PinTypeEnum.BuyWay ? "BuyWay" : null
                })
            );
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<ShopShortDetails>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same tag handling as GetShopShortDetails, sent to the full-details endpoint instead.
        /// </summary>
        public async Task<DataProcessingResult<Api.Dto.Shop.ShopDto>> GetShopFullDetails(string id)
        {
            var pinType = ShopEntityHelper.GetTypeFromTag(id);

            var result = await _network.ProcessApi(x => x.GetShopFullDetails(
                new Api.Dto.Map.GetShopDetailsDto
                {
                    Id = ShopEntityHelper.GetIdFromTag(id),
                    BuyWayShop = pinType == PinTypeEnum.BuyWay ? "BuyWay" : null
                })
            );
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<Api.Dto.Shop.ShopDto>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Success here requires a non-blank string in Data, which is stricter than the non-null
        /// check used by the other calls.
        /// </summary>
        public async Task<DataProcessingResult<string>> ReportShop(int shopId, string shopName, string title, string message)
        {
            var result = await _network.ProcessApi(x => x.ReportShop(new Api.Dto.Shop.ReportProblemDto
            {
                ShopId = shopId,
                ShopName = shopName,
                Title = title,
                Message = message
            }));
            bool succeeded = !string.IsNullOrWhiteSpace(result?.Data);
            return new DataProcessingResult<string>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern as GetFacilities.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<Api.Dto.Category.CategoryDto>>> GetShopCategories()
        {
            var result = await _network.ProcessApi(x => x.GetShopCategories());
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<Api.Dto.Category.CategoryDto>>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern as GetFacilities.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<Api.Dto.Teldadex.PartnerCategoryDto>>> GetTeldadexCategories()
        {
            var result = await _network.ProcessApi(x => x.GetTeldadexCategories());
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<Api.Dto.Teldadex.PartnerCategoryDto>>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// A null id list becomes an empty string; otherwise the ids are comma-joined. A null entry
        /// inside a list gives an empty segment, because a nullable int without a value prints as
        /// empty; for example [2, null, 5] gives "2,,5".
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<Api.Dto.Teldadex.PartnerShortDetailsDto>>> GetTeldadexPartnersShortDetails(IEnumerable<int?> categoryIds, IEnumerable<int?> cityIds, string keyword)
        {
            var _categories = categoryIds is null ? string.Empty : string.Join(",", categoryIds?.Select(x => x.ToString()));
            var _cities = cityIds is null ? string.Empty : string.Join(",", cityIds?.Select(x => x.ToString()));

            var result = await _network.ProcessApi(x => x.GetTeldadexPartnersShortDetails(new Api.Dto.Filter.PartnerFilterDto
            {
                Categories = _categories,
                City = _cities,
                Search = keyword
            }));
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<Api.Dto.Teldadex.PartnerShortDetailsDto>>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern, keyed by the numeric partner id.
        /// </summary>
        public async Task<DataProcessingResult<Api.Dto.Teldadex.PartnerDetailsDto>> GetTeldadexPartnerDetails(int id)
        {
            var result = await _network.ProcessApi(x => x.GetTeldadexPartnerDetails(id));
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<Api.Dto.Teldadex.PartnerDetailsDto>
            {
                Result = result.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern as GetFacilities.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<Api.Dto.AbleCard.ParticipatingVendorDto>>> GetAbleCardVendors()
        {
            var result = await _network.ProcessApi(x => x.GetAbleCardVendors());
            bool succeded = result?.Data is not null;
            return new DataProcessingResult<IEnumerable<Api.Dto.AbleCard.ParticipatingVendorDto>>
            {
                Result = result.Data,
                Succeeded = succeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Sends the document exactly as the base64 string it was given. Result mirrors Succeeded,
        /// and the response payload is dropped.
        /// </summary>
        public async Task<DataProcessingResult<bool>> RequestAbleCard(string base64)
        {
            var result = await _network.ProcessApi(x => x.RequestAbleCard(new Api.Dto.AbleCard.RequestAbleCardDto
            {
                Document = base64
            }));
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<bool>
            {
                Result = succeeded,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Same pass-through pattern; Result is read with a null check on the response.
        /// </summary>
        public async Task<DataProcessingResult<Api.Dto.AbleCard.AbleCardDto>> GetUserAbleCard()
        {
            var result = await _network.ProcessApi(x => x.GetUserAbleCard());
            bool succeeded = result?.Data is not null;
            return new DataProcessingResult<Api.Dto.AbleCard.AbleCardDto>
            {
                Result = result?.Data,
                Succeeded = succeeded,
                ErrorMessage = result?.ErrorMessage
            };
        }

        /// <summary>
        /// Registers the two callbacks the network service needs. Until this runs, this class
        /// supplies no token for requests and does not handle unauthorized responses.
        /// </summary>
        public void InitializeTokenProvider()
        {
            _network.SetTokenProvider(ProvideUserToken);
            _network.SetOnUnAuthorizedResolver(ResolveUnAuthorizedRequest);
        }

        /// <summary>
        /// Returns an empty string rather than null when no identity or token is stored.
        /// </summary>
        private async Task<string> ProvideUserToken()
        {
            return _identity.Identity?.Token ?? string.Empty;
        }

        /// <summary>
        /// Folds concurrent unauthorized responses into one refresh. The first caller creates the
        /// task source and refreshes; later callers await the same task and get its outcome. The
        /// url argument is not read.
        /// </summary>
        private async Task<bool> ResolveUnAuthorizedRequest(string url)
        {
            // Fast path that skips the lock when a resolution is already in progress.
            var existingTask = _unAuthorizedRequestResolvingTaskSource;
            if (existingTask != null)
            {
                return await existingTask.Task;
            }

            TaskCompletionSource<bool> existingTaskSource = null;

            // Checks again under the lock, because another caller may have created the source
            // between the fast-path read and this point.
            using (await _unAuthorizedRequestResolvingLock.LockAsync())
            {
                if (_unAuthorizedRequestResolvingTaskSource is null)
                {
                    _unAuthorizedRequestResolvingTaskSource = new TaskCompletionSource<bool>();
                }
                else
                {
                    existingTaskSource = _unAuthorizedRequestResolvingTaskSource;
                }
            }

            // Callers that lost the race wait for the winner's result instead of starting their
            // own refresh.
            if (existingTaskSource != null)
            {
                return await existingTaskSource.Task;
            }

            // Without a refresh token there is nothing to try, so every waiter is released with
            // false.
            if (!string.IsNullOrEmpty(_identity.Identity?.RefreshToken))
            {
                var refreshed = await EnsureTokenRefreshed();
                if (refreshed)
                {
                    // The source is completed before the field is cleared. This lets waiters
                    // resume with true, and clearing the field lets the next unauthorized response
                    // start a fresh refresh.
                    _unAuthorizedRequestResolvingTaskSource.SetResult(true);
                    _unAuthorizedRequestResolvingTaskSource = null;
                    return true;
                }
            }

            // Reached when there is no refresh token or the refresh did not succeed.
            _unAuthorizedRequestResolvingTaskSource.SetResult(false);
            _unAuthorizedRequestResolvingTaskSource = null;
            return false;
        }

        /// <summary>
        /// Exchanges the stored refresh token for a new access and refresh token pair and stores
        /// both. Any exception is caught and reported as false.
        /// </summary>
        private async Task<bool> EnsureTokenRefreshed()
        {
            var refreshToken = _identity.Identity?.RefreshToken;
            if (!string.IsNullOrWhiteSpace(refreshToken))
            {
                var requestDto = new RefreshTokenDto { RefreshToken = refreshToken };

                try
                {
                    var data = await _network.ProcessApi(api => api.RequestTokenRefresh(requestDto));

                    if (data is not null)
                    {
                        // The existing identity object is updated in place, so other fields such
                        // as name, e-mail and language survive the refresh.
                        var identity = _identity.Identity;
                        identity.Token = data.Data.AccessToken;
                        identity.RefreshToken = data.Data.RefreshToken;
                        _identity.SetIdentity(identity);
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }

            return false;
        }


        /// <summary>
        /// Reads posts through ProcessWpApi. A language of "el" selects GetAllPostsEl and any other
        /// value selects GetAllPosts; offset is passed through to either one.
        /// </summary>
        public async Task<DataProcessingResult<List<CommonWpPostItem>>> GetAllPosts(string language, int offset)
        {
            IEnumerable<CommonWpPostItem> formatedPostList;

            IEnumerable<Api.Dto.WpPostDto> postsDtos;

            if (language == "el")
            {
                postsDtos = await _network.ProcessWpApi((x) => x.GetAllPostsEl(offset));
            }
            else
            {
                postsDtos = await _network.ProcessWpApi((x) => x.GetAllPosts(offset));
            }

            // Each post becomes a CommonWpPostItem with its date, title, rendered HTML content and
            // the file of the first embedded featured media. The media file is null when any link
            // in that chain is missing.
            formatedPostList = postsDtos.Select(x => new CommonWpPostItem
            {
                DateTimeAdded = x.Date.DateTime,
                Title = Encoding.UTF8.GetString(Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(x.Title.Rendered))),
                FeaturedImageUri = x?.Embed?.WpFeaturedmedia?.FirstOrDefault()?.MediaDetails?.File,
                HTMLContent = x.Content.Rendered
            });

            // Only Result is filled; Succeeded and ErrorMessage keep their default values.
            return new DataProcessingResult<List<CommonWpPostItem>>()
            {
                Result = formatedPostList.ToList()
            };
        }

        /// <summary>
        /// Reads the returned content into a byte array and returns it as Result. Succeeded is not
        /// set.
        /// </summary>
        public async Task<DataProcessingResult<byte[]>> GetFeatureImage(string image)
        {
            var uri = await _network.ProcessWpApi(x => x.GetFeatureImage(image));

            var test = await uri.ReadAsByteArrayAsync();

            return new DataProcessingResult<byte[]>()
            {
                Result = test
            };
        }

        /// <summary>
        /// Loads parking sensors through ProcessNicosiaApi, using the English call only when the
        /// culture is exactly "en-gb" and the El call otherwise. It then replaces the locally
        /// stored sensor parkings with pins built from the response. includeOffline is not read.
        /// </summary>
        public async Task<DataProcessingResult<IEnumerable<ShopPinEntity>>> GetParkingSensors(bool includeOffline)
        {
            var result = await _network.ProcessNicosiaApi<ParkingSensorsDto>(x => _culture.GetCurrentCulture() == "en-gb" ? x.GetAllAMEAParkingSensors() : x.GetAllAMEAParkingSensorsEl());

            bool success = false;

            if (!result.error)
            {
                success = true;

                List<ShopPinEntity> NicosiaParkingSpots = new List<ShopPinEntity>();
                // Old sensor parkings are deleted only after the request succeeded, so a failed
                // call leaves the last stored snapshot in place.
                await _localDb.DeleteAllNicosiaParkings();

                foreach (var parking in result.Data)
                {
                    // The pin image follows IsFree: GreenPin for a free spot and RedPin otherwise.
                    string pin = parking.IsFree ? Base64Images.GreenPin : Base64Images.RedPin;

                    // The sensor id is shifted by 20000 into Id, and ShopId is "sp-" followed by
                    // that value; sensor 7 gives Id 20007 and ShopId "sp-20007". Coordinates are
                    // written with the invariant culture, so the decimal separator is always a
                    // dot.
                    ShopPinEntity newParking = new ShopPinEntity()
                    {
                        Id = 20000 + parking.ID,
                        ShopId = "sp-" + (20000 + parking.ID).ToString(),
                        IsSensorParking = true,
                        AddressEl = "",
                        AddressEn = "",
                        CategoryId = 1,
                        ShopTitleEl = parking.ParkingLotName,
                        ShopTitleEn = parking.ParkingLotName,
                        Facilities = "2",
                        Latitude = parking.Lat.ToString(CultureInfo.InvariantCulture),
                        Longitude = parking.Lng.ToString(CultureInfo.InvariantCulture),
                        PinImage = pin,
                        IsFree = parking.IsFree,
                        CategoryImage = Base64Images.ParkingImage,
                        UpdateAt = DateTime.Now
                    };

                    NicosiaParkingSpots.Add(newParking);
                }

                // All new parkings are inserted in one call after the loop, and the same list is
                // returned as Result.
                await _localDb.InsertAllAsync(NicosiaParkingSpots);

                return new DataProcessingResult<IEnumerable<ShopPinEntity>>()
                {
                    Succeeded = success,
                    Result = NicosiaParkingSpots
                };
            }
            else
            {
                // On failure there is no Result and no error message, and the local parkings stay
                // untouched.
                return new DataProcessingResult<IEnumerable<ShopPinEntity>>()
                {
                    Succeeded = success
                };
            }
        }


        /// <summary>
        /// Expects the shifted Id produced by GetParkingSensors. For 20007 it asks the API for
        /// sensor 7 and updates the stored pin found under "sp-20007".
        /// </summary>
        public async Task<DataProcessingResult<ShopPinEntity>> GetCurrentParkingDetailsById(int id)
        {
            var result = await _network.ProcessNicosiaApi<ParkingSensorsDto>(x => x.GetCurrentParkingDetailsById(id - 20000));

            bool success = false;

            if (!result.error)
            {
                success = true;
                var existingParking = await _localDb.GetShopPinEntity("sp-" + id.ToString());
                if (existingParking is not null)
                {
                    // If sensor 7 is missing from the response, IsFree is set to false rather than
                    // being left unchanged.
                    existingParking.IsFree = result.Data?.FirstOrDefault(x => x.ID == id - 20000)?.IsFree ?? false;
                    await _localDb.UpdateAsync(existingParking);

                    return new DataProcessingResult<ShopPinEntity>()
                    {
                        Succeeded = success,
                        Result = existingParking
                    };
                }
            }
            {
                // Reached when the request failed or no stored pin matched the id. Both cases
                // report Succeeded as false with no Result.
                return new DataProcessingResult<ShopPinEntity>()
                {
                    Succeeded = false
                };
            }
        }
    }
}
