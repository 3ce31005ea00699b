namespace Eco.Plugins.Networking
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Linq;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading.Tasks;
    using Eco.Shared.Localization;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// A game client's connection to the game port: one JSON object per line, UTF-8, each way. The client's calls
    /// <c>{"id","method","args"}</c> run one at a time through <see cref="Client.ReceiveRPC"/> and are answered
    /// <c>{"id","result"}</c> or <c>{"id","error"}</c>; the server's calls to the client go as <c>{"method","args"}</c>.
    /// </summary>
    public class ClientConnection
    {
        readonly TcpClient tcp;
        readonly StreamWriter writer;

        public ClientConnection(TcpClient tcp)
        {
            this.tcp = tcp;
            this.writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            this.Client = NetworkServer.Obj.Connect(this);
        }

        public Client Client { get; }

        /// <summary>Handles the client's calls until the connection closes, then disconnects the client.</summary>
        public async Task ServeAsync()
        {
            try
            {
                var reader = new StreamReader(this.tcp.GetStream(), new UTF8Encoding(false));
                string line;
                while (this.Client.Connected && (line = await reader.ReadLineAsync()) != null) await this.HandleAsync(line);
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { }
            finally
            {
                this.Client.Disconnect(Localizer.DoStr("Connection closed."));
            }
        }

        async Task HandleAsync(string line)
        {
            var reply = new JObject();
            try
            {
                var call = JObject.Parse(line);
                reply["id"] = call["id"];
                var args = call["args"] is JArray array ? array.Cast<object>().ToArray() : new object[0];
                var result = this.Client.ReceiveRPC((string)call["method"], args);
                if (result is Task task) { await task; result = null; }
                reply["result"] = ToJson(result);
            }
            catch (Exception e)
            {
                reply["error"] = e.Message;
            }
            this.Write(reply);
        }

        /// <summary>Sends the client a call of the server.</summary>
        public void Send(string method, object[] args) => this.Write(new JObject { ["method"] = method, ["args"] = ToJson(args) });

        public void Close() => this.tcp.Close();

        void Write(JObject message)
        {
            lock (this.writer)
            {
                try { this.writer.WriteLine(message.ToString(Formatting.None)); }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException) { }
            }
        }

        /// <summary>Numbers, texts and lists as they are; any other value as its text.</summary>
        static JToken ToJson(object value) =>
            value == null || value is string || value is decimal || value.GetType().IsPrimitive ? new JValue(value)
            : value is IEnumerable list ? new JArray(list.Cast<object>().Select(ToJson))
            : new JValue(value.ToString());
    }
}
