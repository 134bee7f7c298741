// Stand-in for the app's three backends (the main API, the WordPress news site and the Nicosia parking-sensor API):
// the routes IApi's Refit attributes name, served on 127.0.0.1 under /api, / and /nicosia.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using PelvoLin.Api.Dto;
using PelvoLin.Api.Dto.AbleCard;
using PelvoLin.Api.Dto.AppContent;
using PelvoLin.Api.Dto.Auth;
using PelvoLin.Api.Dto.Filter;
using PelvoLin.Api.Dto.Map;
using PelvoLin.Api.Dto.NicosiaMunicipality;
using PelvoLin.Api.Dto.Shared;
using PelvoLin.Api.Dto.Shop;
using PelvoLin.Api.Dto.Teldadex;
using PelvoLin.Api.Dto.User;

namespace PelvoLinServer
{
    public static class Server
    {
        private static readonly string[] SocialProviders = { "google", "facebook", "apple" };

        /// <summary>The Nicosia service sends its keys as the DTO names them (PascalCase, "error" lower-case).</summary>
        private static readonly JsonSerializerOptions NicosiaJson = new JsonSerializerOptions();

        /// <summary>
        /// Starts the server on 127.0.0.1:port (0 picks a free port) and returns it started; app.Urls holds
        /// the bound URL. Access tokens live PELVOLIN_TOKEN_SECONDS seconds (default 3600).
        /// </summary>
        public static WebApplication Start(int port)
        {
            int tokenSeconds = int.TryParse(Environment.GetEnvironmentVariable("PELVOLIN_TOKEN_SECONDS"), out int s) && s > 0 ? s : 3600;
            var data = new ServerData(tokenSeconds);

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ApplicationName = typeof(Server).Assembly.GetName().Name,
                ContentRootPath = AppContext.BaseDirectory
            });
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
            builder.Services.AddSingleton(data);
            var app = builder.Build();

            MapMainApi(app.MapGroup("/api"), data);
            MapWordPress(app, data);
            MapNicosia(app.MapGroup("/nicosia"), data);

            app.Start();
            Console.WriteLine("[server] listening on " + app.Urls.First() + " (access tokens live " + tokenSeconds + " s)");
            return app;
        }

        private static IResult Ok<T>(T value)
        {
            return Results.Ok(new CommonResponseModel<T> { Data = value });
        }

        private static IResult Fail<T>(string message)
        {
            return Results.Ok(new CommonResponseModel<T> { ErrorMessage = message });
        }

        /// <summary>The user whose unexpired access token is in "Authorization: Bearer ..."; null otherwise.</summary>
        private static User Caller(HttpContext ctx, ServerData data)
        {
            string header = ctx.Request.Headers.Authorization.ToString();
            return header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? data.UserForAccessToken(header.Substring(7).Trim()) : null;
        }

        private static DataTokenDto Tokens(ServerData data, string email)
        {
            var pair = data.IssueTokens(email);
            return new DataTokenDto { AccessToken = pair.Access, RefreshToken = pair.Refresh, TokenType = "Bearer", ExpiresIn = data.TokenSeconds };
        }

        /// <summary>"1,2," gives 1 and 2: blanks and non-numbers are dropped.</summary>
        private static List<int> Ids(string csv)
        {
            return (csv ?? "").Split(',').Select(x => int.TryParse(x.Trim(), out int i) ? i : 0).Where(i => i > 0).ToList();
        }

        private static bool Has(string text, string search)
        {
            return text != null && text.Contains(search, StringComparison.OrdinalIgnoreCase);
        }

        private static IEnumerable<SeedShop> FilterShops(ServerData data, FilterDto filter)
        {
            var categories = Ids(filter?.Categories);
            var facilities = Ids(filter?.Facilities);
            string search = filter?.Search?.Trim();
            return data.Seed.Shops.Where(x =>
                (categories.Count == 0 || categories.Contains(x.Category.Id)) &&
                (facilities.Count == 0 || x.Facilities.Any(f => facilities.Contains(f.Id))) &&
                (string.IsNullOrEmpty(search) || Has(x.ShopTitle_En, search) || Has(x.ShopTitle_El, search) || Has(x.AddressEn, search) || Has(x.AddressEl, search)));
        }

        private static SeedShop FindShop(ServerData data, GetShopDetailsDto query)
        {
            bool buyWay = !string.IsNullOrWhiteSpace(query?.BuyWayShop);
            return data.Seed.Shops.FirstOrDefault(x => x.Id == query?.Id && x.BuyWayShop == buyWay);
        }

        /// <summary>Pin ids are tags: "bw-" for BuyWay shops, "ab-" for the others, then the shop id.</summary>
        private static ShopPinDto Pin(SeedShop shop)
        {
            return new ShopPinDto
            {
                Id = (shop.BuyWayShop ? "bw-" : "ab-") + shop.Id,
                CategoryImage = shop.Category.CategoryImage,
                Latitude = shop.Latitute,
                Longitude = shop.Longitude,
                PinImage = shop.Pinimage,
                ShopTitleEn = shop.ShopTitle_En,
                ShopTitleEl = shop.ShopTitle_El,
                AddressEn = shop.AddressEn,
                AddressEl = shop.AddressEl,
                CategoryId = shop.Category.Id,
                Facilities = shop.Facilities.Select(f => f.Id).ToList(),
                UpdatedAt = shop.UpdatedAt,
                BuyWayShop = shop.BuyWayShop
            };
        }

        private static void MapMainApi(RouteGroupBuilder api, ServerData data)
        {
            api.MapPost("/auth/register", (RegisterUserDto dto) =>
            {
                lock (data)
                {
                    string social = SocialProviders.Contains(dto.SocialMedia?.ToLowerInvariant()) ? dto.SocialMedia.ToLowerInvariant() : null;
                    if (string.IsNullOrWhiteSpace(dto.Email) || !dto.Email.Contains('@'))
                    {
                        return Fail<DataTokenDto>("Please enter a valid e-mail address.");
                    }
                    if (data.Users.ContainsKey(dto.Email.Trim()))
                    {
                        return Fail<DataTokenDto>("This e-mail is already registered.");
                    }
                    if (string.IsNullOrEmpty(dto.Password) || dto.Password != dto.ConfirmPassword)
                    {
                        return Fail<DataTokenDto>("The passwords do not match.");
                    }
                    // A social sign-up puts the provider's user id into the password fields; it is the key for later logins.
                    var user = new User { Name = dto.Name, Surname = dto.Surname, Email = dto.Email.Trim(), Password = dto.Password, SocialMedia = social, SocialKey = social == null ? null : dto.Password };
                    data.Users[user.Email] = user;
                    Console.WriteLine("[server] registered " + user.Email + (social == null ? "" : " with " + social));
                    return Ok(Tokens(data, user.Email));
                }
            });

            api.MapPost("/auth/login", (UserLoginDto dto) =>
            {
                lock (data)
                {
                    data.Users.TryGetValue(dto.Email?.Trim() ?? "", out var user);
                    bool ok;
                    if (!string.IsNullOrWhiteSpace(dto.SocialMedia))
                    {
                        ok = user?.SocialMedia != null && string.Equals(user.SocialMedia, dto.SocialMedia, StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(dto.SocialKey) && user.SocialKey == dto.SocialKey;
                    }
                    else
                    {
                        ok = user != null && user.SocialMedia == null && user.Password == dto.Password;
                    }
                    return ok ? Ok(Tokens(data, user.Email)) : Fail<DataTokenDto>("Wrong e-mail or password.");
                }
            });

            // An unknown or used refresh token gets an error envelope, not a 401: the app's 401 handler would wait on itself.
            api.MapPost("/auth/refresh", (RefreshTokenDto dto) =>
            {
                lock (data)
                {
                    string email = data.UseRefreshToken(dto.RefreshToken);
                    return email == null ? Fail<DataTokenDto>("The session has expired. Please sign in again.") : Ok(Tokens(data, email));
                }
            });

            api.MapPost("/auth/email-exists", (UserEmailExistDto dto) =>
            {
                lock (data)
                {
                    if (!data.Users.TryGetValue(dto.Email?.Trim() ?? "", out var user))
                    {
                        return Ok("NONE");
                    }
                    return Ok(user.SocialMedia != null ? "REGISTERED" : "EXISTS");
                }
            });

            api.MapPost("/auth/forgot-password", (string email) =>
            {
                lock (data)
                {
                    if (string.IsNullOrWhiteSpace(email) || !data.Users.ContainsKey(email.Trim()))
                    {
                        return Fail<string>("There is no account with this e-mail.");
                    }
                    data.ForgotPasswordRequests.Add(email.Trim());
                    Console.WriteLine("[server] forgot password: reset link for " + email.Trim());
                    return Ok("A reset link has been sent to " + email.Trim() + ".");
                }
            });

            api.MapGet("/user", (HttpContext ctx) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    return Ok(new UserDetailsDto
                    {
                        Name = user.Name,
                        Surname = user.Surname,
                        Email = user.Email,
                        Disabilities = user.Disabilities,
                        Country = data.Seed.Countries.FirstOrDefault(c => c.Id == user.CountryId),
                        Role = user.AbleCard == "approved" ? "Subscriber" : "User",
                        Approved = user.AbleCard
                    });
                }
            });

            api.MapPut("/user", (HttpContext ctx, UpdateUserDetailsDto dto) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    if (!data.Seed.Countries.Any(c => c.Id == dto.CountryId))
                    {
                        return Fail<string>("Please select a country.");
                    }
                    if (dto.CityId > 0 && !data.Seed.Cities.Any(c => c.Id == dto.CityId))
                    {
                        return Fail<string>("Please select a city.");
                    }
                    user.CountryId = dto.CountryId;
                    user.CityId = dto.CityId > 0 ? dto.CityId : null;
                    user.DateOfBirth = dto.DateOfBirth;
                    user.Disabilities = dto.Disabilities ?? "";
                    return Ok("Your details have been saved.");
                }
            });

            api.MapDelete("/user", (HttpContext ctx) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    data.DeleteUser(user.Email);
                    Console.WriteLine("[server] deleted account " + user.Email);
                    return Ok("Your account has been deleted.");
                }
            });

            api.MapPost("/user/contact-us", (HttpContext ctx, ContactUsDto dto) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    if (string.IsNullOrWhiteSpace(dto.Subject) || string.IsNullOrWhiteSpace(dto.Message))
                    {
                        return Fail<string>("Subject and message are required.");
                    }
                    string line = "contact-us from " + (dto.Email ?? user.Email) + ": " + dto.Subject + ": " + dto.Message;
                    data.ContactMessages.Add(line);
                    Console.WriteLine("[server] " + line);
                    return Ok("Thank you, your message has been sent.");
                }
            });

            api.MapPost("/user/change-password", (HttpContext ctx, ChangePasswordDto dto) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    if (user.Password != dto.CurrentPassword)
                    {
                        return Fail<string>("The current password is wrong.");
                    }
                    if (string.IsNullOrEmpty(dto.NewPassword) || dto.NewPassword != dto.ConfirmPassword)
                    {
                        return Fail<string>("The new passwords do not match.");
                    }
                    user.Password = dto.NewPassword;
                    return Ok("Your password has been changed.");
                }
            });

            api.MapGet("/facilities", () => Ok(data.Seed.Facilities));
            api.MapGet("/countries", () => Ok(data.Seed.Countries));
            api.MapGet("/cities", () => Ok(data.Seed.Cities));
            api.MapGet("/disabilities", () => Ok(data.Seed.Disabilities));

            api.MapGet("/app-content", () => Results.Ok(new AppConentResponseModel<AppContentDto>
            {
                Data = data.Seed.AppContent,
                ShopLastUpdated = Pin(data.Seed.Shops.OrderByDescending(x => x.UpdatedAt).First())
            }));

            // IApi types this call as one ShopDto: it answers the first shop that matches the filter.
            api.MapPost("/shops", (FilterDto filter) =>
            {
                ShopDto shop = FilterShops(data, filter).FirstOrDefault();
                return shop == null ? Fail<ShopDto>("No shop matches the filter.") : Ok(shop);
            });

            api.MapGet("/shops/categories", () => Ok(data.Seed.Categories));

            api.MapPost("/shops/pins", (FilterDto filter) => Ok(FilterShops(data, filter).Select(Pin).ToList()));

            api.MapPost("/shops/short-details", (GetShopDetailsDto query) =>
            {
                var shop = FindShop(data, query);
                if (shop == null)
                {
                    return Fail<ShopShortDetails>("Shop not found.");
                }
                return Ok(new ShopShortDetails
                {
                    Id = shop.Id,
                    ShopTitleEn = shop.ShopTitle_En,
                    ShopTitleEl = shop.ShopTitle_El,
                    ShopCategoryEn = shop.Category.ShopCategoryNameEn,
                    ShopCategoryEl = shop.Category.ShopCategoryNameEl,
                    Notes = shop.Notes,
                    AddressEn = shop.AddressEn,
                    AddressEl = shop.AddressEl,
                    Latitude = shop.Latitute,
                    Longitude = shop.Longitude,
                    ShopImage = shop.ShopImage,
                    Facilities = shop.Facilities
                });
            });

            api.MapPost("/shops/details", (GetShopDetailsDto query) =>
            {
                ShopDto shop = FindShop(data, query);
                return shop == null ? Fail<ShopDto>("Shop not found.") : Ok(shop);
            });

            api.MapPost("/shops/report", (HttpContext ctx, ReportProblemDto dto) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    if (string.IsNullOrWhiteSpace(dto.Message))
                    {
                        return Fail<string>("Please describe the problem.");
                    }
                    string line = "report shop " + dto.ShopId + " (" + dto.ShopName + ") from " + user.Email + ": " + dto.Title + ": " + dto.Message;
                    data.Reports.Add(line);
                    Console.WriteLine("[server] " + line);
                    return Ok("Thank you, your report has been received.");
                }
            });

            api.MapGet("/teldadex/categories", () => Ok(data.Seed.PartnerCategories));

            api.MapPost("/teldadex/partners", (PartnerFilterDto filter) =>
            {
                var categories = Ids(filter?.Categories);
                var cities = Ids(filter?.City);
                string search = filter?.Search?.Trim();
                return Ok(data.Seed.Partners
                    .Where(x => (categories.Count == 0 || categories.Contains(x.Category.Id)) && (cities.Count == 0 || cities.Contains(x.City.Id)) &&
                        (string.IsNullOrEmpty(search) || Has(x.PartnerTitleEn, search) || Has(x.PartnerTitleEl, search) || Has(x.DescriptionEn, search) || Has(x.DescriptionEl, search)))
                    .Select(x => new PartnerShortDetailsDto
                    {
                        Id = x.Id,
                        CategoryImage = x.Category.Image,
                        PartnerNameEn = x.PartnerTitleEn,
                        PartnerNameEl = x.PartnerTitleEl,
                        DescriptionEn = x.DescriptionEn,
                        DescriptionEl = x.DescriptionEl,
                        CategoryName = x.Category.NameEn,
                        PartnerImage = x.Image
                    }).ToList());
            });

            api.MapGet("/teldadex/partners/{id}", (int id) =>
            {
                var partner = data.Seed.Partners.FirstOrDefault(x => x.Id == id);
                return partner == null ? Fail<PartnerDetailsDto>("Partner not found.") : Ok(partner);
            });

            api.MapGet("/ablecard/vendors", () => Ok(data.Seed.Vendors));

            api.MapPost("/ablecard/request", (HttpContext ctx, RequestAbleCardDto dto) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    if (user.AbleCard != null)
                    {
                        return Fail<string>(user.AbleCard == "approved" ? "You already hold an AbleCard." : "Your application is already being reviewed.");
                    }
                    byte[] document;
                    try
                    {
                        document = Convert.FromBase64String(dto.Document ?? "");
                    }
                    catch (FormatException)
                    {
                        document = new byte[0];
                    }
                    if (document.Length == 0)
                    {
                        return Fail<string>("Please attach a document.");
                    }
                    user.AbleCard = "pending";
                    user.AbleCardDocument = dto.Document;
                    string line = "AbleCard request from " + user.Email + " (" + user.Name + " " + user.Surname + "), document of " + document.Length + " bytes";
                    data.AbleCardRequests.Add(line);
                    Console.WriteLine("[server] " + line);
                    return Ok("Your application has been received.");
                }
            });

            api.MapGet("/ablecard", (HttpContext ctx) =>
            {
                lock (data)
                {
                    var user = Caller(ctx, data);
                    if (user == null)
                    {
                        return Results.Unauthorized();
                    }
                    if (user.AbleCard != "approved")
                    {
                        return Fail<AbleCardDto>(user.AbleCard == "pending" ? "Your application is being reviewed." : "You have no AbleCard.");
                    }
                    return Ok(new AbleCardDto());
                }
            });
        }

        /// <summary>
        /// Posts newest first, per_page (default 10) from offset; "_embedded" only when _embed is asked for,
        /// as WordPress does. The Greek site lives under /el.
        /// </summary>
        private static void MapWordPress(WebApplication app, ServerData data)
        {
            IResult Posts(HttpContext ctx, bool el, int offset)
            {
                // WordPress answers a per_page outside 1 to 100 with a 400 error; this stub clamps
                // values over 100 to 100 and treats zero, negatives or non-numbers as the default
                // 10.
                int perPage = int.TryParse(ctx.Request.Query["per_page"], out int n) && n > 0 ? Math.Min(n, 100) : 10;
                bool embed = ctx.Request.Query.ContainsKey("_embed");
                string site = ctx.Request.Scheme + "://" + ctx.Request.Host + (el ? "/el" : "");
                return Results.Ok(data.Seed.Posts.OrderByDescending(p => p.Date).Skip(Math.Max(offset, 0)).Take(perPage).Select(p => new WpPostDto
                {
                    Id = p.Id,
                    Date = p.Date,
                    Slug = "news-" + p.Id,
                    Link = new Uri(site + "/?p=" + p.Id),
                    Title = new GuidClass { Rendered = el ? p.TitleEl : p.TitleEn },
                    Content = new Content { Rendered = el ? p.ContentEl : p.ContentEn },
                    Embed = embed ? new Embedded { WpFeaturedmedia = new[] { new WpFeaturedmedia { MediaDetails = new MediaDetails { Width = 1, Height = 1, File = p.Image } } } } : null
                }).ToList());
            }

            app.MapGet("/wp-json/wp/v2/posts", (HttpContext ctx, int? offset) => Posts(ctx, false, offset ?? 0));
            app.MapGet("/el/wp-json/wp/v2/posts", (HttpContext ctx, int? offset) => Posts(ctx, true, offset ?? 0));
            app.MapGet("/wp-content/uploads/{**file}", (string file) =>
                data.Seed.Posts.Any(p => p.Image == file) ? Results.Bytes(data.PlaceholderPngBytes, "image/png") : Results.NotFound());
        }

        /// <summary>
        /// Every request needs an x-api-key header (any value), else 401. Sensor state rule: each
        /// GET /parkings/{id} is a new reading in which that bay changes state (free becomes occupied
        /// and back), so a refresh always shows a change; the list shows the current states.
        /// </summary>
        private static void MapNicosia(RouteGroupBuilder nicosia, ServerData data)
        {
            nicosia.AddEndpointFilter(async (ctx, next) =>
                string.IsNullOrWhiteSpace(ctx.HttpContext.Request.Headers["x-api-key"]) ? Results.Unauthorized() : await next(ctx));

            nicosia.MapGet("/parkings/amea", (string lang) =>
            {
                lock (data)
                {
                    bool el = lang == "el";
                    return Results.Json(new ParkingSensorsDto { Data = data.Seed.Sensors.Select(x => Sensor(x, el)).ToList() }, NicosiaJson);
                }
            });

            nicosia.MapGet("/parkings/{parkingId:int}", (int parkingId) =>
            {
                lock (data)
                {
                    var sensor = data.Seed.Sensors.FirstOrDefault(x => x.ID == parkingId);
                    if (sensor == null)
                    {
                        return Results.Json(new ParkingSensorsDto { Data = new List<ParkingSensorsObject>(), error = true }, NicosiaJson);
                    }
                    sensor.IsFree = !sensor.IsFree;
                    sensor.StatusChangedDate = DateTime.UtcNow;
                    return Results.Json(new ParkingSensorsDto { Data = new List<ParkingSensorsObject> { Sensor(sensor, false) } }, NicosiaJson);
                }
            });
        }

        private static ParkingSensorsObject Sensor(SeedSensor s, bool el)
        {
            return new ParkingSensorsObject
            {
                ID = s.ID,
                Ref = s.Ref,
                Name = el ? s.NameEl : s.Name,
                Type = s.Type,
                IsFree = s.IsFree,
                IsLocated = true,
                BatteryStatus = s.BatteryStatus,
                StatusChangedDate = s.StatusChangedDate,
                CityID = s.CityID,
                CityName = el ? "Λευκωσία" : "Nicosia",
                ParkingLotID = s.ParkingLotID,
                ParkingLotName = el ? s.ParkingLotNameEl : s.ParkingLotName,
                Lat = s.Lat,
                Lng = s.Lng,
                InViolationTime = -1
            };
        }
    }
}
