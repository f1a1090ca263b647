// Stand-in for ObleNor's remote JSON service, which can't be reached here. It answers the routes
// of ObleNor.Config.Settings from the JSON files in Data/ (es/, en/: texts per language; the rest
// has none) and answers the way the old SOAP/ASMX-style service did: the JSON text serialised once
// more as a JSON string, and a single item as a one-item array. See README.md.
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
if (string.IsNullOrEmpty(builder.Configuration["urls"]))
    builder.WebHost.UseUrls("http://127.0.0.1:5088");
var app = builder.Build();

var data = Path.Combine(AppContext.BaseDirectory, "Data");
// HTML stays as it is (no \u003C): the app strips the tags from the JSON text itself.
var options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
string[] listFields = ["ID", "Nombre", "Apellidos", "Seccion", "Boceto", "Descripcion"];

string Lang(string? idioma) => string.Equals(idioma, "en", StringComparison.OrdinalIgnoreCase) ? "en" : "es";
JsonNode Load(string name, string lang = "") => JsonNode.Parse(File.ReadAllText(Path.Combine(data, lang, name + ".json")))!;
IEnumerable<JsonNode> Disenadores(string lang) => Load("disenadores", lang).AsArray().Select(d => d!);
JsonNode? ById(JsonNode list, long id) => list.AsArray().FirstOrDefault(n => (long)n!["ID"]! == id);
JsonArray Items(IEnumerable<JsonNode> ds) => new(ds.Select(d => (JsonNode?)new JsonObject(
    listFields.Where(f => d[f] is not null).Select(f => KeyValuePair.Create(f, d[f]?.DeepClone())))).ToArray());

IResult Wrap(JsonNode node) =>
    Results.Text(JsonSerializer.Serialize(node.ToJsonString(options), options), "application/json", Encoding.UTF8);
IResult One(JsonNode? node) => node is null ? Results.NotFound() : Wrap(new JsonArray(node.DeepClone()));

app.MapGet("api/anuncios", (string? idioma) => Wrap(Load("anuncios", Lang(idioma))));
app.MapGet("api/calendario", (string? idioma) =>
{
    var lang = Lang(idioma);
    var eventos = Load("calendario", lang);
    var ds = Disenadores(lang).ToDictionary(d => (long)d["ID"]!);
    // Each appointment with a designer carries that designer's name.
    foreach (var cita in eventos.AsArray().SelectMany(e => e!["Citas"]!.AsArray()))
        if (cita!["DisenadorID"] is JsonValue v && ds.TryGetValue((long)v, out var d))
        {
            cita["Nombre"] = d["Nombre"]!.DeepClone();
            cita["Apellidos"] = d["Apellidos"]!.DeepClone();
        }
    return Wrap(eventos);
});
app.MapGet("api/disenadores", (string? idioma) => Wrap(Items(Disenadores(Lang(idioma)))));
// No language is sent with the section: the Spanish data answers.
app.MapGet("api/disenadores/seccion", (string? nombre) => Wrap(Items(Disenadores("es")
    .Where(d => string.Equals((string?)d["Seccion"], nombre, StringComparison.OrdinalIgnoreCase)))));
app.MapGet("api/disenadores/{id:long}", (long id, string? idioma) =>
{
    var d = ById(Load("disenadores", Lang(idioma)), id);
    if (d is not null) d["Citas"] ??= new JsonArray();
    return One(d);
});
app.MapGet("api/coleccion/{identificador}", (string identificador) =>
    Wrap(Load("colecciones")[identificador] ?? new JsonArray()));
app.MapGet("api/edicionesanteriores", () => Wrap(Load("edicionesanteriores")));
app.MapGet("api/streetstyle", () => Wrap(Load("streetstyle")));
app.MapGet("api/informacion", (string? idioma) => One(Load("informacion", Lang(idioma))));
app.MapGet("api/noticias", (string? idioma) => Wrap(Load("noticias", Lang(idioma))));
app.MapGet("api/noticias/{id:long}", (long id, string? idioma) => One(ById(Load("noticias", Lang(idioma)), id)));
// Every image address answers the one blank placeholder.
app.MapGet("img/{name}", (string name) => Results.File(Path.Combine(data, "blank.png"), "image/png"));

app.Run();
