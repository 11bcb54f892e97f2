// Stand-in for the studio's promo service, an HTTP server: PromoService PORT.
// The game reaches it through http_proxy=http://127.0.0.1:PORT, whatever host its URLs name.
using System.Net;
using System.Text;
using System.Web;

public static class PromoService
{
    public static Dictionary<string, int> downloads = new();

    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]));
        Thread.Sleep(-1);
    }

    // Answers the promo list, one more download of a package, or a file of its folder (the icons).
    public static void Start(int port)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://+:{port}/");
        listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath;
                var package = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd())["packagename"];
                var file = AppContext.BaseDirectory + Path.GetFileName(path);
                var body = new byte[0];
                if (path == "/prank_adservice/getalladsnew.php") body = File.ReadAllBytes(AppContext.BaseDirectory + "apps.json");
                else if (path == "/prank_adservice/updatedownloadcount.php")
                    body = Encoding.UTF8.GetBytes($"{{\"packagename\":\"{package}\",\"count\":{downloads[package] = downloads.GetValueOrDefault(package) + 1}}}");
                else if (File.Exists(file)) body = File.ReadAllBytes(file);
                else context.Response.StatusCode = 404;
                context.Response.Close(body, false);
            }
        });
    }
}
