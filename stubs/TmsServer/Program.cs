/*
 * Stands in for the transport management web service, which can't be reached from here. It
 * answers only what the app calls, POST /ntms-v1/webapi/auth/token, checking the login against
 * the drivers in drivers.json beside it: 200 with the driver's ids and a token made for this
 * login, else 401 with no body. It listens where --urls says.
 */
using System.Security.Cryptography;
using System.Text.Json;

var drivers = JsonSerializer.Deserialize<Driver[]>(
    File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "drivers.json")), JsonSerializerOptions.Web)!;

var app = WebApplication.Create(args);

app.MapPost("/ntms-v1/webapi/auth/token", async (HttpRequest request) =>
{
    Login? login = null;
    try
    {
        login = await request.ReadFromJsonAsync<Login>();
    }
    catch (Exception e) when (e is JsonException || e is InvalidOperationException)
    {
        // a body that is no JSON login is refused below like a wrong password
    }
    var driver = drivers.FirstOrDefault(d => d.LoginId == login?.LoginId && d.Password == login?.Password);
    if (driver == null)
    {
        return Results.Unauthorized();
    }
    var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
    return Results.Ok(new { driver.OrganisationIds, driver.UserGuid, AccessToken = token });
});

app.Run();

record Login(string? LoginId, string? Password);

record Driver(string LoginId, string Password, string[] OrganisationIds, string UserGuid);
