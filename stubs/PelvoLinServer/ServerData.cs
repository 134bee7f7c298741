// Stand-in for the backends' databases: the seed data (seed.json) and what the run adds (users, tokens, reports, messages, AbleCard requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using PelvoLin.Api.Dto.AbleCard;
using PelvoLin.Api.Dto.AppContent;
using PelvoLin.Api.Dto.Category;
using PelvoLin.Api.Dto.DissabilityInformation;
using PelvoLin.Api.Dto.Facilities;
using PelvoLin.Api.Dto.NicosiaMunicipality;
using PelvoLin.Api.Dto.Shop;
using PelvoLin.Api.Dto.Teldadex;
using PelvoLin.Api.Dto.User;

namespace PelvoLinServer
{
    /// <summary>
    /// A shop as seed.json holds it: the app's full shop record plus the time it last changed
    /// (the pins and the app content carry it). Category, city and facilities name only an id there.
    /// </summary>
    public class SeedShop : ShopDto
    {
        [JsonPropertyName("updated_at")]
        public DateTime UpdatedAt { get; set; }
    }

    public class SeedPost
    {
        public long Id { get; set; }
        public DateTimeOffset Date { get; set; }
        public string TitleEn { get; set; }
        public string TitleEl { get; set; }
        public string ContentEn { get; set; }
        public string ContentEl { get; set; }
        /// <summary>Feature image path under /wp-content/uploads/.</summary>
        public string Image { get; set; }
    }

    /// <summary>A parking sensor with its Greek names besides the English ones.</summary>
    public class SeedSensor : ParkingSensorsObject
    {
        public string NameEl { get; set; }
        public string ParkingLotNameEl { get; set; }
    }

    public class User
    {
        public string Name { get; set; }
        public string Surname { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        /// <summary>"google", "facebook" or "apple" for a social account; null for a password account.</summary>
        public string SocialMedia { get; set; }
        public string SocialKey { get; set; }
        public int CountryId { get; set; }
        public int? CityId { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string Disabilities { get; set; }
        /// <summary>null (never applied), "pending" or "approved".</summary>
        public string AbleCard { get; set; }
        public string AbleCardDocument { get; set; }
    }

    public class SeedData
    {
        public string PlaceholderPng { get; set; }
        public AppContentDto AppContent { get; set; }
        public List<CategoryDto> Categories { get; set; }
        public List<FacilityDto> Facilities { get; set; }
        public List<CountryDto> Countries { get; set; }
        public List<CityDto> Cities { get; set; }
        public List<DisabilityDto> Disabilities { get; set; }
        public List<SeedShop> Shops { get; set; }
        public List<PartnerCategoryDto> PartnerCategories { get; set; }
        public List<PartnerDetailsDto> Partners { get; set; }
        public List<ParticipatingVendorDto> Vendors { get; set; }
        public List<SeedPost> Posts { get; set; }
        public List<SeedSensor> Sensors { get; set; }
        public List<User> Users { get; set; }
    }

    /// <summary>
    /// Everything one server run knows. Handlers lock this object around every read and write.
    /// Registered as a singleton, so a test can read app.Services.GetService&lt;ServerData&gt;().
    /// </summary>
    public class ServerData
    {
        public SeedData Seed { get; }
        public byte[] PlaceholderPngBytes { get; }
        public int TokenSeconds { get; }
        public Dictionary<string, User> Users { get; } = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        public List<string> Reports { get; } = new List<string>();
        public List<string> ContactMessages { get; } = new List<string>();
        public List<string> AbleCardRequests { get; } = new List<string>();
        public List<string> ForgotPasswordRequests { get; } = new List<string>();

        private readonly Dictionary<string, (string Email, DateTime Expires)> _accessTokens = new Dictionary<string, (string, DateTime)>();
        private readonly Dictionary<string, string> _refreshTokens = new Dictionary<string, string>();

        public ServerData(int tokenSeconds)
        {
            TokenSeconds = tokenSeconds;
            using (var stream = typeof(ServerData).Assembly.GetManifestResourceStream("seed.json"))
            {
                Seed = JsonSerializer.Deserialize<SeedData>(stream, new JsonSerializerOptions(JsonSerializerDefaults.Web));
            }
            PlaceholderPngBytes = Convert.FromBase64String(Seed.PlaceholderPng);
            foreach (var user in Seed.Users)
            {
                Users[user.Email] = user;
            }
            FillSeed();
        }

        /// <summary>
        /// Turns the seed's id references into full objects, gives every image the seed leaves out the
        /// blank placeholder, and every time table all seven days (a missing day is closed).
        /// </summary>
        private void FillSeed()
        {
            string png = Seed.PlaceholderPng;
            Seed.Categories.ForEach(x => x.CategoryImage ??= png);
            Seed.Facilities.ForEach(x => x.FacilityImage ??= png);
            Seed.Disabilities.ForEach(x => x.Logo ??= png);
            Seed.PartnerCategories.ForEach(x => x.Image ??= png);
            Seed.Vendors.ForEach(x => x.VendorPhoto ??= png);
            foreach (var shop in Seed.Shops)
            {
                shop.Category = Seed.Categories.First(c => c.Id == shop.Category.Id);
                shop.City = shop.City == null ? null : Seed.Cities.First(c => c.Id == shop.City.Id);
                shop.Facilities = (shop.Facilities ?? new List<FacilityDto>()).Select(f => Seed.Facilities.First(x => x.Id == f.Id)).ToList();
                shop.Gallery = (shop.Gallery ?? new List<GalleryDto>()).Select(g => { g.GalleryPhoto ??= png; return g; }).ToList();
                shop.ShopImage ??= png;
                shop.Pinimage ??= png;
                shop.TimeTable = FullWeek(shop.TimeTable);
            }
            foreach (var partner in Seed.Partners)
            {
                partner.Category = Seed.PartnerCategories.First(c => c.Id == partner.Category.Id);
                partner.City = Seed.Cities.First(c => c.Id == partner.City.Id);
                partner.Gallery = (partner.Gallery ?? new List<GalleryDto>()).Select(g => { g.GalleryPhoto ??= png; return g; }).ToList();
                partner.Image ??= png;
                partner.TimeTable = FullWeek(partner.TimeTable);
            }
        }

        private static TimeTableDto FullWeek(TimeTableDto t)
        {
            t ??= new TimeTableDto();
            return new TimeTableDto
            {
                Monday = t.Monday ?? new DatesDto(),
                Tuesday = t.Tuesday ?? new DatesDto(),
                Wednesday = t.Wednesday ?? new DatesDto(),
                Thursday = t.Thursday ?? new DatesDto(),
                Friday = t.Friday ?? new DatesDto(),
                Saturday = t.Saturday ?? new DatesDto(),
                Sunday = t.Sunday ?? new DatesDto()
            };
        }

        /// <summary>Issues a new access token (lives TokenSeconds) and refresh token (lives until used) for the user.</summary>
        public (string Access, string Refresh) IssueTokens(string email)
        {
            string access = NewToken();
            string refresh = NewToken();
            _accessTokens[access] = (email, DateTime.UtcNow.AddSeconds(TokenSeconds));
            _refreshTokens[refresh] = email;
            return (access, refresh);
        }

        /// <summary>The user of a known, unexpired access token; null otherwise.</summary>
        public User UserForAccessToken(string token)
        {
            if (token != null && _accessTokens.TryGetValue(token, out var entry) && entry.Expires > DateTime.UtcNow && Users.TryGetValue(entry.Email, out var user))
            {
                return user;
            }
            return null;
        }

        /// <summary>Uses up a refresh token: the e-mail of its user, or null when it is unknown or already used.</summary>
        public string UseRefreshToken(string token)
        {
            if (token == null || !_refreshTokens.Remove(token, out var email) || !Users.ContainsKey(email))
            {
                return null;
            }
            return email;
        }

        public void DeleteUser(string email)
        {
            Users.Remove(email);
            foreach (var key in _accessTokens.Where(x => x.Value.Email == email).Select(x => x.Key).ToList())
            {
                _accessTokens.Remove(key);
            }
            foreach (var key in _refreshTokens.Where(x => x.Value == email).Select(x => x.Key).ToList())
            {
                _refreshTokens.Remove(key);
            }
        }

        private static string NewToken()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        }
    }
}
