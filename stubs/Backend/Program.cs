// Stand-in for the product's backend (Api, Apim enrollment/EFTS gateway, channeling API), for running and testing here.
// It answers the routes the programs call, keeps what it is sent and answers from that; nothing is canned.
// The licence routes always refuse, and every payment/charge status answers unpaid.
// Start: dotnet run --project stubs/Backend -- --urls http://localhost:5080
// Base addresses (settings file "Url"): Api = http://127.0.0.1:5080, Apim = http://localhost:5080 (paths enrollment, efts,
// mycard), ChannelingApi = http://127.0.0.1:5080/channeling, Appointment = http://127.0.0.1:5080/appointment,
// background removal (RemoveBackgroundSettings "Url") = http://127.0.0.1:5080 (RemoveBackground.cs).
// Seeding: PUT /stub/{collection}/{key} with a JSON body (users, technicians, stationSettings, prices, applicants,
// appointments, preenrollments, surveyReasons, apostille, capabilities, lists); PUT /stub/validationFiles/{type}/{file}
// with the file's bytes;
// GET /stub/{collection} lists what was sent (charges, clientCharges, printCards, surveyResults, codes, ...).
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using CyvaTro.Backend.Stub;
using CyvaTro.Contracts.Enums;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Typed;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var stub = new BackendStub(new Store(), app.Configuration);
stub.Map(app);
app.Run();

namespace CyvaTro.Backend.Stub
{
    public class BackendStub(Store store, IConfiguration configuration)
    {
        public Store Store { get; } = store;

        private readonly string _apimKey = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));

        public void Map(IEndpointRouteBuilder app)
        {
            foreach (var user in (configuration["Stub:Users"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = user.Split(':');
                Store.Put("users", parts[0], new JsonObject { ["password"] = parts.ElementAtOrDefault(1) ?? "", ["enrollmentLogin"] = true });
            }

            MapSeeding(app.MapGroup("/stub"));
            MapApi(app.MapGroup("/api"));
            app.MapPost("/Authenticate", Authenticate);
            MapEnrollment(app.MapGroup("/enrollment"));
            app.MapPost("/efts", UploadScheduling);
            MapChanneling(app.MapGroup("/channeling"));
            app.MapPost("/v1.0/removebg", RemoveBackground.Handle);
        }

        private void MapSeeding(RouteGroupBuilder stub)
        {
            stub.MapPut("/validationFiles/{type}/{file}", async (string type, string file, HttpRequest request) =>
            {
                Store.PutBlob("validationFiles/" + type, file, await ReadBytes(request));
                return Results.NoContent();
            });
            stub.MapPut("/{collection}/{key}", async (string collection, string key, HttpRequest request) =>
            {
                Store.Put(collection, key, await ReadJson(request));
                return Results.NoContent();
            });
            stub.MapGet("/{collection}", (string collection) => Results.Json(Store.All(collection)));
            stub.MapGet("/{collection}/{key}", (string collection, string key) =>
                Store.Get(collection, key) is { } node ? Results.Json(node) : Results.NotFound());
        }

        private void MapApi(RouteGroupBuilder api)
        {
            api.MapGet("/main", () => Results.Ok());
            api.MapPost("/Authorization", Login);
            api.MapGet("/authorization/keys", () => Results.Text(_apimKey));

            // the licence server always refuses
            api.MapGet("/license/{serial}", () => Results.StatusCode(StatusCodes.Status403Forbidden));

            api.MapGet("/station/{serial}", (string serial) => Found(Store.Get("stations", serial)));
            api.MapGet("/station/capabilities/{id}", (string id) => Results.Json(Store.Get("capabilities", id) ?? new JsonArray()));

            api.MapPost("/efts", async (HttpRequest request) =>
            {
                var (efts, error) = await ReadEfts(request);
                if (efts is null) return Results.Json(new[] { error });
                Store.PutBlob("efts", Tcn(efts), efts);
                return Results.Json(Array.Empty<string>());
            });
            api.MapGet("/efts/{tcn}", (string tcn) => Store.GetBlob("efts", tcn) is { } data ? Results.Bytes(data, "application/octet-stream") : Results.NotFound());

            api.MapPost("/charge/{tcn}/{chargeCode}/{quantity:int}", (string tcn, string chargeCode, int quantity) =>
            {
                Store.Add("charges", new JsonObject { ["tcn"] = tcn, ["chargeCode"] = chargeCode, ["quantity"] = quantity, ["paid"] = false });
                return Results.Ok();
            });
            api.MapPost("/clientCharge/{chargeCode}", async (string chargeCode, HttpRequest request) =>
            {
                var charge = (JsonObject)(await ReadJson(request))!;
                charge["chargeCode"] = chargeCode;
                charge["paid"] = false;
                Store.Add("clientCharges", charge);
                return Results.Ok();
            });
            api.MapGet("/clientPrice/{chargeCode}/{location}", (string chargeCode, string location) => Found(Store.Get("prices", chargeCode + ":" + location)));
            api.MapPost("/printcard", async (HttpRequest request) => { Store.Add("printCards", await ReadJson(request)); return Results.Ok(); });
            api.MapGet("/apostille/hague", () => Results.Json(Store.Get("apostille", "hague") ?? new JsonObject()));

            api.MapGet("/applicant/page/{page:int}", (int page, string? query, string? sortOrder) =>
            {
                var rows = Store.All("applicants").Values.OfType<JsonObject>()
                    .Where(x => string.IsNullOrEmpty(query) || (x["lastName"]?.ToString() ?? "").Contains(query, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(x => x[sortOrder ?? "lastName"]?.ToString())
                    .ToList();
                const int pageSize = 10;
                return Results.Json(new
                {
                    pageNumber = page,
                    pageCount = (rows.Count + pageSize - 1) / pageSize,
                    totalCount = rows.Count,
                    items = rows.Skip((page - 1) * pageSize).Take(pageSize).Select(x => x.DeepClone())
                });
            });
            api.MapGet("/applicant/{key}", (string key) => Found(Store.Get("applicants", key)));

            api.MapPost("/technicianlogin/code/email/{email}", (string email) => IssueCode("email", email));
            api.MapPost("/technicianlogin/code/{phone}", (string phone) => IssueCode("phone", phone));
            api.MapPost("/technicianlogin/login/{code}", (string code) =>
            {
                if (Store.Get("codes", code) is not JsonObject issued) return Results.BadRequest("The code is not valid");
                Store.Remove("codes", code);
                var userName = issued["user"]!.ToString();
                Store.Put("logins", code, userName);
                var token = NewToken(userName);
                var signature = Store.Get("signatures", userName);
                return Results.Json(new { userName, token, hasSignature = signature is not null, signatureData = signature?.DeepClone() });
            });
            api.MapPost("/technicianlogin/register/signature/{code}", async (string code, HttpRequest request) =>
            {
                if ((Store.Get("logins", code) ?? Store.Get("tokens", request.Headers.Authorization.ToString().Replace("Bearer ", ""))) is not { } user)
                    return Results.Unauthorized();
                Store.Put("signatures", user.ToString(), await ReadJson(request));
                return Results.Ok();
            });
            api.MapGet("/technicianlogin/signature/{tokenOrUserName}", (string tokenOrUserName) =>
            {
                if ((Store.Get("logins", tokenOrUserName) ?? Store.Get("tokens", tokenOrUserName)) is { } user)
                    return Results.Json(Store.Get("signatures", user.ToString()) is not null);
                return Found(Store.Get("signatures", tokenOrUserName));
            });

            api.MapGet("/preenrollment/name/{code}", (string code) =>
                Store.Get("preenrollments", code) is JsonObject p ? Results.Text($"{p["firstName"]} {p["lastName"]}".Trim()) : Results.NotFound());
            api.MapGet("/preenrollment/barcodeDateOfBirth/{code}/{monthDay}", (string code, string monthDay) =>
                Store.Get("preenrollments", code) is JsonObject p && MonthDay(p) == monthDay ? Results.Json(p) : Results.NotFound());
            api.MapGet("/barcodePreEnrollment/{barcode}", (string barcode) => Found(Store.Get("preenrollments", barcode)));
            api.MapGet("/barcodePreEnrollment/{lastName}/{dateOfBirth}", (string lastName, string dateOfBirth) =>
                Found(Store.All("preenrollments").Values.OfType<JsonObject>().FirstOrDefault(p =>
                    string.Equals(p["lastName"]?.ToString(), lastName, StringComparison.OrdinalIgnoreCase) &&
                    (p["dateOfBirth"]?.ToString() ?? "").StartsWith(dateOfBirth, StringComparison.Ordinal))));

            api.MapPost("/enrollment/kiosk/{userName}", async (string userName, HttpRequest request) =>
            {
                var (efts, error) = await ReadEfts(request);
                if (efts is null) return Results.BadRequest(new[] { error });
                var tcn = Tcn(efts);
                Store.PutBlob("efts", tcn, efts);
                var charges = Store.All("charges").Values.OfType<JsonObject>().Where(x => x["tcn"]?.ToString() == tcn).Select(x => x.DeepClone()).ToArray();
                // payment is never taken here: everything stays unpaid
                return Results.Json(new { tcn, userName, paid = false, isPaid = false, charges });
            });
        }

        private void MapEnrollment(RouteGroupBuilder enrollment)
        {
            // the licence server always refuses
            enrollment.MapGet("/License/{stationId}/fenlaza/{hardwareId}", () => Results.StatusCode(StatusCodes.Status403Forbidden));

            enrollment.MapPost("/kiosk/station", async (HttpRequest request) =>
            {
                var station = (JsonObject)(await ReadJson(request))!;
                var key = (station["location"] ?? station["stationId"])?.ToString() ?? "";
                Store.Put("stations", key, station);
                return Results.Ok();
            });
            enrollment.MapGet("/kiosk/station/settings/{location}", (string location) => Found(Store.Get("stationSettings", location)));
            enrollment.MapPost("/kiosk/station/printer/{location}", async (string location, HttpRequest request) =>
            {
                var settings = Store.Get("stationSettings", location) as JsonObject ?? new JsonObject();
                settings["printerName"] = (await ReadJson(request))?.DeepClone();
                Store.Put("stationSettings", location, settings);
                return Results.Ok();
            });

            enrollment.MapGet("/validationFiles/{type}", (string type) =>
                Results.Json(Store.BlobKeys("validationFiles/" + type).Select(file => new
                {
                    fileName = file,
                    hash = Convert.ToHexString(MD5.HashData(Store.GetBlob("validationFiles/" + type, file)!)).ToLowerInvariant()
                })));
            enrollment.MapGet("/validationFiles/{type}/{file}", (string type, string file) =>
                Store.GetBlob("validationFiles/" + type, file) is { } data ? Results.Json(data) : Results.NotFound());

            enrollment.MapGet("/PreEnrollment/{barcode}", (string barcode) => Found(Store.Get("preenrollments", barcode)));
            enrollment.MapGet("/kiosk/name/{appointmentId}", (string appointmentId) =>
                Store.Get("appointments", appointmentId) is JsonObject a ? Results.Text($"{a["firstName"]} {a["lastName"]}".Trim()) : Results.NotFound());
            enrollment.MapGet("/kiosk/{appointmentId}/{monthDay}/{location}", (string appointmentId, string monthDay, string location) =>
                Store.Get("appointments", appointmentId) is JsonObject a && MonthDay(a) == monthDay ? Results.Json(a) : Results.NotFound());
            enrollment.MapPost("/kiosk", async (HttpRequest request) =>
            {
                var submit = await ReadJson(request);
                Store.Add("kioskSubmissions", submit);
                var errors = submit?["eftsFile"] is null ? new[] { "The submission has no EFTS file" } : Array.Empty<string>();
                return Results.Json(errors);
            });
            enrollment.MapPost("/kiosk/{appointmentId}/event", async (string appointmentId, HttpRequest request) =>
            {
                var appointmentEvent = (JsonObject)(await ReadJson(request))!;
                appointmentEvent["appointmentId"] = appointmentId;
                Store.Add("appointmentEvents", appointmentEvent);
                return Results.Ok();
            });
            enrollment.MapGet("/Appointment/SurveyReason/List", () => Results.Json(Store.All("surveyReasons").Values));
            enrollment.MapGet("/{entity}/List", (string entity) => Results.Json(Store.Get("lists", entity) ?? new JsonObject()));
            enrollment.MapPost("/Appointment/SurveyResult", async (HttpRequest request) => { Store.Add("surveyResults", await ReadJson(request)); return Results.Ok(); });
            enrollment.MapGet("/kiosk/shipping/{appointmentId}", (string appointmentId) => Results.Json(Store.Get("shipping", appointmentId) ?? new JsonArray()));
            enrollment.MapPost("/kiosk/shipping", async (HttpRequest request) => { Store.Add("shippingUpdates", await ReadJson(request)); return Results.Ok(); });
            enrollment.MapPost("/kiosk/shipping/{appointmentId}/{copies:int}", (string appointmentId, int copies) =>
            {
                Store.Put("cardCopies", appointmentId, copies);
                return Results.Ok();
            });
        }

        private void MapChanneling(RouteGroupBuilder channeling)
        {
            channeling.MapPost("/api/v1/efts/{client}", async (string client, HttpRequest request) =>
            {
                var (efts, error) = await ReadEfts(request);
                if (efts is null) return Results.Json(new { statusCode = 400, message = error, errors = new[] { error } }, statusCode: 400);
                var enrollmentId = Guid.NewGuid();
                var tcn = Tcn(efts);
                var file = new EftsFile(efts);
                Store.PutBlob("channelingEfts", enrollmentId.ToString(), efts);
                Store.Put("channelingEnrollments", enrollmentId.ToString(), new JsonObject
                {
                    ["enrollmentId"] = enrollmentId, ["referenceId"] = tcn, ["client"] = client,
                    ["dateTime"] = DateTime.UtcNow, ["status"] = (int)EnrollmentStatus.Enrolled,
                    ["submissions"] = new JsonArray(new JsonObject { ["dateTime"] = DateTime.UtcNow, ["submissionId"] = Guid.NewGuid(), ["enrollmentId"] = enrollmentId, ["tcn"] = tcn,
                        ["tot"] = file[RecordType.Transaction, FieldNumbers.T1_TOT, 0, 0], ["tcr"] = file[RecordType.Transaction, FieldNumbers.T1_TCR, 0, 0], ["ori"] = file[RecordType.Transaction, FieldNumbers.T1_ORI, 0, 0],
                        ["dai"] = file[RecordType.Transaction, FieldNumbers.T1_DAI, 0, 0], ["oca"] = file[RecordType.Demographics, FieldNumbers.T2_OCA, 0, 0] })
                });
                return Results.Json(new { statusCode = 200, message = enrollmentId.ToString(), errors = Array.Empty<string>() });
            });
            channeling.MapGet("/efts/{enrollmentId}", (string enrollmentId) =>
                Store.GetBlob("channelingEfts", enrollmentId) is { } data ? Results.Bytes(data, "application/octet-stream") : Results.NotFound());
            channeling.MapPost("/api/v1/enrollment/page", async (HttpRequest request) =>
            {
                var page = await ReadJson(request);
                int index = page?["index"]?.GetValue<int>() ?? 0, count = page?["count"]?.GetValue<int>() ?? 10;
                var search = page?["search"]?.ToString();
                var rows = Store.All("channelingEnrollments").Values.OfType<JsonObject>()
                    .Where(x => string.IsNullOrEmpty(search) || (x["referenceId"]?.ToString() ?? "").Contains(search, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(x => x["dateTime"]?.GetValue<DateTime>()).ToList();
                return Results.Json(new { totalEntities = rows.Count, currentIndex = index, entities = rows.Skip(index).Take(count).Select(x => x.DeepClone()) });
            });
            channeling.MapPost("/api/v1/enrollment/syncstatus/{enrollmentId}", (string enrollmentId) =>
            {
                if (Store.Get("channelingEnrollments", enrollmentId) is not JsonObject enrollment) return Results.NotFound();
                if (enrollment["status"]!.GetValue<int>() != (int)EnrollmentStatus.ReadyToView) return Results.NoContent();
                return Results.Ok();
            });
            channeling.MapPost("/api/v1/enrollment/status", async (HttpRequest request) =>
            {
                var references = (await ReadJson(request))?.AsArray().Select(x => x!.ToString()).ToHashSet() ?? [];
                return Results.Json(Store.All("channelingEnrollments").Values.OfType<JsonObject>()
                    .Where(x => references.Contains(x["referenceId"]!.ToString()))
                    .ToDictionary(x => x["referenceId"]!.ToString(), x => (EnrollmentStatus)x["status"]!.GetValue<int>()));
            });
            channeling.MapGet("/api/v1/enrollment/{enrollmentId}/submissions", (string enrollmentId) =>
                Store.Get("channelingEnrollments", enrollmentId) is JsonObject e ? Results.Json(e["submissions"]) : Results.NotFound());
        }

        private async Task<IResult> Login(HttpRequest request)
        {
            var body = await ReadJson(request);
            return CheckUser(body?["userName"]?.ToString(), body?["password"]?.ToString(), out var failure) is { } userName
                ? Results.Json(new Dictionary<string, object> { ["id"] = userName, ["auth_token"] = NewToken(userName), ["refresh_token"] = NewToken(userName), ["expires_in"] = 3600 })
                : failure!;
        }

        private async Task<IResult> Authenticate(HttpRequest request)
        {
            var form = await request.ReadFormAsync();
            if (form["grant_type"] != "password") return Results.BadRequest();
            return CheckUser(form["username"], form["password"], out var failure) is { } userName
                ? Results.Json(new Dictionary<string, object> { ["access_token"] = NewToken(userName), ["token_type"] = "bearer", ["expires_in"] = 3600 })
                : failure!;
        }

        /// <summary>
        /// A known user with the right password passes; a wrong password is a 400; a user without enrollment login a 403.
        /// </summary>
        private string? CheckUser(string? userName, string? password, out IResult? failure)
        {
            failure = null;
            if (userName is null || Store.Get("users", userName) is not JsonObject user || user["password"]?.ToString() != password)
            {
                failure = Results.BadRequest("The user name or password is invalid");
                return null;
            }
            if (user["enrollmentLogin"]?.GetValue<bool>() == false)
            {
                failure = Results.StatusCode(StatusCodes.Status403Forbidden);
                return null;
            }
            return userName;
        }

        private string NewToken(string userName)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
            Store.Put("tokens", token, userName);
            return token;
        }

        /// <summary>
        /// A code for the seeded technician with this phone or e-mail; anyone else is refused with a 404.
        /// </summary>
        private IResult IssueCode(string field, string value)
        {
            var user = Store.All("technicians").FirstOrDefault(x => string.Equals(x.Value?[field]?.ToString(), value, StringComparison.OrdinalIgnoreCase)).Key;
            if (user is null) return Results.NotFound($"No technician has the {field} {value}");
            var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            Store.Put("codes", code, new JsonObject { ["user"] = user, ["issued"] = DateTime.UtcNow });
            return Results.Ok();
        }

        private async Task<IResult> UploadScheduling(HttpRequest request)
        {
            var (efts, error) = await ReadEfts(request);
            if (efts is null) return Results.Json(new { statusCode = 400, message = error, errors = new[] { error } }, statusCode: 400);
            Store.PutBlob("efts", Tcn(efts), efts);
            return Results.Json(new { statusCode = 202, message = Tcn(efts), errors = Array.Empty<string>() }, statusCode: 202);
        }

        private static string MonthDay(JsonObject person) =>
            DateTime.TryParse(person["dateOfBirth"]?.ToString(), out var dob) ? dob.ToString("MMdd") : "";

        private static IResult Found(JsonNode? node) => node is null ? Results.NotFound() : Results.Json(node);

        private static string Tcn(byte[] efts) => new EftsFile(efts)[RecordType.Transaction, FieldNumbers.T1_TCN, 0, 0];

        /// <summary>
        /// The request's EFTS file, or why it cannot be read (it must parse and carry a TCN).
        /// </summary>
        private static async Task<(byte[]? Efts, string Error)> ReadEfts(HttpRequest request)
        {
            var data = await ReadBytes(request);
            try
            {
                return string.IsNullOrEmpty(Tcn(data)) ? (null, "The EFTS file has no TCN (1.009)") : (data, "");
            }
            catch (Exception ex)
            {
                return (null, "The EFTS file could not be read: " + ex.Message);
            }
        }

        private static async Task<byte[]> ReadBytes(HttpRequest request)
        {
            using var memory = new MemoryStream();
            await request.Body.CopyToAsync(memory);
            return memory.ToArray();
        }

        private static async Task<JsonNode?> ReadJson(HttpRequest request)
        {
            using var reader = new StreamReader(request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text, Store.NodeOptions);
        }
    }
}
