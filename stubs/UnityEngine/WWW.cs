// Stand-in for Unity's WWW (UnityEngine); not Unity. A real HTTP GET only through the proxy that the
// environment setting WWW_PROXY names; without it every request fails at once, as with no network.
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        readonly Task<byte[]> request;

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("WWW_PROXY");
            request = string.IsNullOrEmpty(proxy) ? Task.FromException<byte[]>(new Exception("no network")) : Get(proxy, url);
        }

        static async Task<byte[]> Get(string proxy, string url)
        {
            using HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true });
            using HttpResponseMessage response = await client.GetAsync(url);
            if (!response.IsSuccessStatusCode) throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
            return await response.Content.ReadAsByteArrayAsync();
        }

        public bool isDone { get { return request.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
        public byte[] bytes { get { return request.IsCompletedSuccessfully ? request.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        // A new texture sized from a PNG or JPEG header; anything else gets Unity's 8x8 placeholder.
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                    return new Texture2D(b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
                for (int i = 2; b.Length > 2 && b[0] == 0xFF && b[1] == 0xD8 && i + 8 < b.Length && b[i] == 0xFF; i += 2 + (b[i + 2] << 8 | b[i + 3]))
                    if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xCF && b[i + 1] != 0xC4 && b[i + 1] != 0xC8 && b[i + 1] != 0xCC)
                        return new Texture2D(b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
                return new Texture2D(8, 8);
            }
        }
    }
}
