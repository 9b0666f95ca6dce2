// Stand-in for IIS, part 1 of the host program in stubs/WebHost (IIS is not rebuilt here): it
// serves the site folder on 127.0.0.1:PORT through Mono's own ASP.NET runtime. HttpListener takes
// each request, the Worker in the site's application domain runs it, and the reply's bytes go
// back untouched.
//
//     mono stubs/WebHost/bin/Debug/net48/LoanCalculator.WebHost.exe [siteDir=site] [port=8080]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web.Hosting;

namespace LoanCalculator.WebHost
{
    /// <summary>
    /// 站点宿主（IIS 替身）
    /// </summary>
    public sealed class Host : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Worker _worker;

        /// <summary>
        /// 站点根地址，如 http://127.0.0.1:8080/
        /// </summary>
        public string Url { get; }

        public Host(string siteDir, int port)
        {
            _worker = (Worker)ApplicationHost.CreateApplicationHost(typeof(Worker), "/", Path.GetFullPath(siteDir));
            Url = string.Format("http://127.0.0.1:{0}/", port);
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // Stop() ends the wait for the next request with an exception.
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var body = new MemoryStream();
                context.Request.InputStream.CopyTo(body);
                string[][] headers = context.Request.Headers.AllKeys
                    .Select(name => new[] { name, context.Request.Headers[name] }).ToArray();
                Reply reply = _worker.Process(context.Request.HttpMethod, context.Request.RawUrl, headers, body.ToArray());

                response.StatusCode = reply.Status;
                response.StatusDescription = reply.StatusText;
                foreach (var header in reply.Headers)
                {
                    // HttpListener sets the length and framing itself.
                    if (header[0] == "Content-Type")
                        response.ContentType = header[1];
                    else if (header[0] != "Content-Length" && header[0] != "Transfer-Encoding" && header[0] != "Connection")
                        response.AddHeader(header[0], header[1]);
                }
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                response.StatusCode = 500;
            }
            response.Close();
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
            AppDomain.Unload(_worker.Domain);
        }
    }

    /// <summary>
    /// 宿主程序入口
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string siteDir = args.Length > 0 ? args[0] : "site";
            int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            var host = new Host(siteDir, port);
            Console.WriteLine("Serving {0} at {1} (Ctrl+C stops)", Path.GetFullPath(siteDir), host.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
