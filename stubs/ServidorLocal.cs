// Part of the stand-ins, not of the program: the HTTP listener that the two server stand-ins
// (stubs/Hacienda, stubs/SatCfdi) share, linked into each project. It listens on 127.0.0.1, on the
// port it is given, hands every request to the stand-in, and answers 500 with the message when
// handling it throws.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Stubs
{
    public abstract class ServidorLocal : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        protected ServidorLocal(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            Task.Run(escuchar);
        }

        public void Dispose()
        {
            listener.Close();
        }

        protected abstract void atender(HttpListenerContext context);

        protected static void responder(HttpListenerContext context, int status, string contentType, string texto)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(texto);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private async Task escuchar()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    atender(context);
                }
                catch (Exception e)
                {
                    responder(context, 500, "text/plain", e.Message);
                }
            }
        }
    }
}
