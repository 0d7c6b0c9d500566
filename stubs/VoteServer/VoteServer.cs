// Stand-in for the vote server: listens on a loopback WebSocket address, prints each request that it
// receives and keeps it for its caller. It answers nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public record Request(string type, string data);

public class VoteServer
{
    public readonly string address;
    readonly List<Request> requests = new List<Request>();
    readonly HttpListener listener = new HttpListener();

    public VoteServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add($"http://localhost:{port}/");
        listener.Start();
        address = $"ws://localhost:{port}/";
        _ = Accept();
    }

    async Task Accept()
    {
        while (true)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            _ = Receive((await context.AcceptWebSocketAsync(null)).WebSocket);
        }
    }

    async Task Receive(WebSocket webSocket)
    {
        byte[] buffer = new byte[4096];
        MemoryStream message = new MemoryStream();
        while (true)
        {
            WebSocketReceiveResult result = await webSocket.ReceiveAsync(buffer, CancellationToken.None);
            if (result.MessageType == WebSocketMessageType.Close)
                return;
            message.Write(buffer, 0, result.Count);
            if (!result.EndOfMessage)
                continue;
            Request request = JsonSerializer.Deserialize<Request>(message.ToArray());
            message.SetLength(0);
            Console.WriteLine($"vote server received {request.type} {request.data}");
            lock (requests)
                requests.Add(request);
        }
    }

    /// <summary>
    /// The requests received so far, once there are at least count of them or after five seconds.
    /// </summary>
    public List<Request> WaitFor(int count)
    {
        SpinWait.SpinUntil(() => { lock (requests) return requests.Count >= count; }, 5000);
        lock (requests)
            return new List<Request>(requests);
    }
}
