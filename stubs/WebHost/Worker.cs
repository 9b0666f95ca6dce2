// Stand-in for IIS, part 2 of the host program in stubs/WebHost: the object that lives in the
// site's application domain and runs each request through Mono's ASP.NET runtime. The response
// is collected as raw bytes, so a workbook download passes through untouched.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace LoanCalculator.WebHost
{
    /// <summary>
    /// 站点应用程序域内的请求执行者（IIS 替身）
    /// </summary>
    public class Worker : MarshalByRefObject
    {
        // The listener keeps this object for as long as it serves, so its lease never ends.
        public override object InitializeLifetimeService()
        {
            return null;
        }

        /// <summary>
        /// 执行一次请求，返回状态、响应头和原样的响应字节
        /// </summary>
        public Reply Process(string verb, string rawUrl, string[][] headers, byte[] body)
        {
            var request = new Request(verb, rawUrl, headers, body);
            HttpRuntime.ProcessRequest(request);
            // The runtime may finish the request on another thread; EndOfRequest marks the end.
            request.Done.WaitOne();
            request.Reply.Body = request.Output.ToArray();
            return request.Reply;
        }

        /// <summary>
        /// 站点所在的应用程序域
        /// </summary>
        public AppDomain Domain
        {
            get { return AppDomain.CurrentDomain; }
        }
    }

    /// <summary>
    /// 一次请求的应答
    /// </summary>
    [Serializable]
    public class Reply
    {
        public int Status = 200;
        public string StatusText = "OK";
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    /// <summary>
    /// 一次请求（HttpListener 转来的数据）
    /// </summary>
    internal class Request : SimpleWorkerRequest
    {
        private readonly string _verb;
        private readonly string[][] _headers;
        private readonly byte[] _body;
        public readonly Reply Reply = new Reply();
        public readonly MemoryStream Output = new MemoryStream();
        public readonly ManualResetEvent Done = new ManualResetEvent(false);

        // The page is the path below the site root; anything after the page (WS.asmx/Hello) is
        // split off as path info by SimpleWorkerRequest.
        public Request(string verb, string rawUrl, string[][] headers, byte[] body)
            : base(rawUrl.Split('?')[0].TrimStart('/'), rawUrl.Contains("?") ? rawUrl.Substring(rawUrl.IndexOf('?') + 1) : "", TextWriter.Null)
        {
            _verb = verb;
            _headers = headers;
            _body = body;
        }

        public override string GetHttpVerbName()
        {
            return _verb;
        }

        public override string GetKnownRequestHeader(int index)
        {
            return GetUnknownRequestHeader(GetKnownRequestHeaderName(index));
        }

        public override string GetUnknownRequestHeader(string name)
        {
            var header = _headers.FirstOrDefault(h => string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase));
            return header == null ? null : header[1];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return _headers.Where(h => GetKnownRequestHeaderIndex(h[0]) < 0).ToArray();
        }

        public override byte[] GetPreloadedEntityBody()
        {
            return _body;
        }

        public override bool IsEntireEntityBodyIsPreloaded()
        {
            return true;
        }

        public override int GetTotalEntityBodyLength()
        {
            return _body.Length;
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            Reply.Status = statusCode;
            Reply.StatusText = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            Reply.Headers.Add(new[] { GetKnownResponseHeaderName(index), value });
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            Reply.Headers.Add(new[] { name, value });
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            Output.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            byte[] bytes = File.ReadAllBytes(filename);
            Output.Write(bytes, (int)offset, length < 0 ? bytes.Length - (int)offset : (int)length);
        }

        public override void FlushResponse(bool finalFlush)
        {
        }

        public override void EndOfRequest()
        {
            Done.Set();
        }
    }
}
