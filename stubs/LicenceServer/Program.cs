// Stand-in for the vendor's licence and sign-in server, which is not rebuilt here.
// It refuses every request ("expred") and prints what it was asked.
// dotnet run --project stubs/LicenceServer [http://127.0.0.1:8090/]
using System.Net;
using System.Text;

string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
HttpListener listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("licence stand-in on " + prefix);
while (true)
{
    HttpListenerContext context = listener.GetContext();
    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
    Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
    byte[] answer = Encoding.UTF8.GetBytes("{\"status\":0,\"message\":\"expred\",\"timestamp\":\"" + DateTime.Now.ToString("s") + "\",\"data\":null}");
    context.Response.ContentType = "application/json";
    context.Response.OutputStream.Write(answer);
    context.Response.Close();
}
